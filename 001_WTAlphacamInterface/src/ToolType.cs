/*
 * Tool type codes read from the ToolTypeID field; Ignore (0) skips the import, and the other
 * values pick the Alphacam tool kind.
 */
namespace WTAlphacamInterface
{
    public enum ToolType : int
    {
        Ignore = 0,
        UserDefined = 101,
        Drill = 111,
        FlatEnd = 121,
        TaperFlatEnd = 122,
        BallEnd = 131,
        LollipopBallEnd = 132,
        BullEnd = 141
    }
}
