/*
 * Selects how GetToolsCommand builds tools; Alternative implicitly takes 1.
 */
namespace WTAlphacamInterface
{
    public enum ImportMode : int
    {
        Standard = 0,
        Alternative
    }
}
