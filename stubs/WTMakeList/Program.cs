// Stand-in for WTMakeList.exe (not in this repository), which the Alphacam add-in starts as
//   WTMakeList.exe "<exchange>/OBRETIX-Alphacam-List.tls" [/dbpath:"<tool database>"]
// It reads the tool list (format in the add-in's TLSFile.cs) and prints it. Exit code 0 only when the
// file is well formed: root ToolList with an Ident, at least one Tool, each with a whole-number ID (a
// tool Nr) and an OperatingTime that is a number of minutes >= 0. It then adds the list to the tool
// database (default: WTData.mdb in the current folder, an SQLite file here) as the tool list with that
// Ident (ToolLists), replacing the tools of a list with the same Ident (ToolList: ToolNr, Pos,
// OperatingTime). Without a database file the list is only checked, and it says so.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Mono.Data.Sqlite;

static class Program
{
    static int Main(string[] args)
    {
        try
        {
            XElement root = XDocument.Load(args[0]).Root;
            string ident = (string)root.Attribute("Ident");
            var tools = root.Elements("Tool").Select(t => (id: int.Parse((string)t.Attribute("ID"), NumberStyles.Integer, CultureInfo.InvariantCulture),
                time: double.Parse((string)t.Attribute("OperatingTime"), NumberStyles.Float, CultureInfo.InvariantCulture))).ToList();
            if (root.Name != "ToolList" || string.IsNullOrEmpty(ident) || tools.Count == 0 || tools.Any(t => t.time < 0))
            {
                throw new FormatException("not a well-formed tool list");
            }
            Console.WriteLine($"Tool list {ident}: " + string.Join(", ", tools.Select(t => $"{t.id} ({t.time.ToString(CultureInfo.InvariantCulture)} min)")));

            string db = args.Skip(1).Where(a => a.StartsWith("/dbpath:", StringComparison.OrdinalIgnoreCase)).Select(a => a.Substring(8).Trim('"')).FirstOrDefault()
                ?? Path.GetFullPath("WTData.mdb");
            if (!File.Exists(db))
            {
                Console.WriteLine($"No tool database {db}: the list is not stored.");
                return 0;
            }
            using (var connection = new SqliteConnection("Data Source=" + db))
            {
                connection.Open();
                using (SqliteTransaction transaction = connection.BeginTransaction())
                {
                    object nr = Command(connection, "SELECT Nr FROM ToolLists WHERE Ident=@Ident", ("@Ident", ident)).ExecuteScalar();
                    if (nr == null)
                    {
                        Command(connection, "INSERT INTO ToolLists (Ident, Descript) VALUES (@Ident, @Ident)", ("@Ident", ident)).ExecuteNonQuery();
                        nr = Command(connection, "SELECT Nr FROM ToolLists WHERE Ident=@Ident", ("@Ident", ident)).ExecuteScalar();
                    }
                    Command(connection, "DELETE FROM ToolList WHERE ToolListNr=@List", ("@List", nr)).ExecuteNonQuery();
                    for (int i = 0; i < tools.Count; i++)
                    {
                        Command(connection, "INSERT INTO ToolList (ToolListNr, ToolNr, Pos, OperatingTime) VALUES (@List, @Tool, @Pos, @Time)",
                            ("@List", nr), ("@Tool", tools[i].id), ("@Pos", i + 1), ("@Time", tools[i].time)).ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
            Console.WriteLine($"Stored as tool list {ident} in {db}.");
            return 0;
        }
        catch (Exception e) when (!(e is OutOfMemoryException))
        {
            Console.Error.WriteLine($"WTMakeList: {(args.Length > 0 ? args[0] : "no file given")}: {e.Message}");
            return 1;
        }
    }

    static SqliteCommand Command(SqliteConnection connection, string sql, params (string name, object value)[] parameters)
    {
        var command = new SqliteCommand(sql, connection);
        foreach (var p in parameters)
        {
            command.Parameters.AddWithValue(p.name, p.value);
        }
        return command;
    }
}
