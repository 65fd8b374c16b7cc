/*
 * Integer codes distinguishing the tool body (0) from its holder (1).
 */
namespace WTAlphacamInterface
{
    public enum ToolPart : int
    {
        Tool = 0,
        Holder = 1
    }
}
