/*
 * Profile element kinds; Arc implicitly takes 2, following Line = 1.
 */
namespace WTAlphacamInterface
{
    public enum ElementType : int
    {
        Line = 1,
        Arc
    }
}
