namespace Datos.WTNT.Util
{
    /// <summary>
    /// Helpers over the database file. The SQLite file here has no linked tables.
    /// </summary>
    public static class WTADOExtensions
    {
        /// <summary>
        /// The connect string of a linked table; "" for a local table.
        /// </summary>
        public static string GetTableLink(this string mdbPath, string table)
        {
            return "";
        }
    }
}
