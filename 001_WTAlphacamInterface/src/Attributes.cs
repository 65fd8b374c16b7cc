namespace WTAlphacamInterface
{
    /// <summary>Names of the attributes the add-in sets on tools and paths.</summary>
    internal static class Attributes
    {
        // The revolve axis of a tool's profile path (start and end point)
        internal const string GeoAxisX1 = "GeoAxisX1";
        internal const string GeoAxisY1 = "GeoAxisY1";
        internal const string GeoAxisZ1 = "GeoAxisZ1";
        internal const string GeoAxisX2 = "GeoAxisX2";
        internal const string GeoAxisY2 = "GeoAxisY2";
        internal const string GeoAxisZ2 = "GeoAxisZ2";
        // 1: the tool is simulated with its profile
        internal const string ToolSimProfile = "ToolSimProfile";
        // The tool-management ID of an imported tool, which PutTools reads back, and the add-in's version
        internal const string LanriNorID = "LanriNorID";
        internal const string LanriNorVersion = "LanriNorVersion";
    }
}
