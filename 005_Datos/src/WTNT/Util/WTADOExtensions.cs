namespace Datos.WTNT.Util
{
    /// <summary>
    /// Helpers over the database file; its linked tables are those of the OleDb stand-in (OleDbLinks).
    /// </summary>
    public static class WTADOExtensions
    {
        /// <summary>
        /// The connect string of a linked table; "" for a local table.
        /// </summary>
        public static string GetTableLink(this string mdbPath, string table)
        {
            return System.Data.OleDb.OleDbLinks.Connect(mdbPath, table);
        }

        /// <summary>
        /// Creates an empty database file.
        /// </summary>
        public static void CreateMdb(string path)
        {
            Mono.Data.Sqlite.SqliteConnection.CreateFile(path);
        }
    }
}
