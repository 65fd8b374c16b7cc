// Stand-in for Jet linked tables (made through ADOX in Jet), part of stubs/OleDb: a link name in one
// database file stands for a table of another file. Every connection to that database attaches the
// linked file (SQLite ATTACH) when a command runs and reads the link name as [alias].[table].
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public static class OleDbLinks
    {
        sealed class Link { public string File, Table; }

        static readonly object sync = new object();
        // database file -> link name -> linked table
        static readonly Dictionary<string, Dictionary<string, Link>> links = new Dictionary<string, Dictionary<string, Link>>(StringComparer.Ordinal);
        static readonly Dictionary<string, string> aliases = new Dictionary<string, string>(StringComparer.Ordinal);

        static string Key(string path) { return Path.GetFullPath(path); }

        public static void Add(string database, string linkName, string linkedFile, string table)
        {
            lock (sync) {
                Dictionary<string, Link> db;
                if (!links.TryGetValue(Key(database), out db)) links[Key(database)] = db = new Dictionary<string, Link>(StringComparer.OrdinalIgnoreCase);
                db[linkName] = new Link { File = Key(linkedFile), Table = table };
                if (!aliases.ContainsKey(Key(linkedFile))) aliases[Key(linkedFile)] = "lnk" + aliases.Count;
            }
        }

        public static void Remove(string database, string linkName)
        {
            lock (sync) {
                Dictionary<string, Link> db;
                if (links.TryGetValue(Key(database), out db)) db.Remove(linkName);
            }
        }

        /// <summary>Jet's connect string of a link (";DATABASE=" and the linked file); "" for a local table.</summary>
        public static string Connect(string database, string linkName)
        {
            lock (sync) {
                Dictionary<string, Link> db;
                Link link;
                return links.TryGetValue(Key(database), out db) && db.TryGetValue(linkName, out link) ? ";DATABASE=" + link.File : "";
            }
        }

        /// <summary>The link names of the database.</summary>
        internal static List<string> Names(string database)
        {
            lock (sync) {
                Dictionary<string, Link> db;
                return links.TryGetValue(Key(database), out db) ? new List<string>(db.Keys) : new List<string>();
            }
        }

        /// <summary>
        /// Attaches the files the database's links need to the connection, detaches those no link
        /// uses any more, and writes each link name in the SQL as [alias].[table].
        /// </summary>
        internal static string Apply(OleDbConnection connection, string sql)
        {
            var wanted = new Dictionary<string, string>();   // alias -> file
            var names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            lock (sync) {
                Dictionary<string, Link> db;
                if (links.TryGetValue(Key(connection.DataSource), out db))
                    foreach (var l in db) {
                        wanted[aliases[l.Value.File]] = l.Value.File;
                        names[l.Key] = "[" + aliases[l.Value.File] + "].[" + l.Value.Table + "]";
                    }
            }
            foreach (string alias in new List<string>(connection.Attached)) {
                if (wanted.ContainsKey(alias)) continue;
                Run(connection, "DETACH DATABASE [" + alias + "]", null);
                connection.Attached.Remove(alias);
            }
            foreach (var a in wanted) {
                if (connection.Attached.Contains(a.Key)) continue;
                Run(connection, "ATTACH DATABASE ? AS [" + a.Key + "]", a.Value);
                connection.Attached.Add(a.Key);
            }
            if (names.Count == 0) return sql;
            string pattern = @"\[?\b(" + string.Join("|", new List<string>(names.Keys).ConvertAll(Regex.Escape)) + @")\b\]?";
            return Regex.Replace(sql, pattern, m => names[m.Groups[1].Value], RegexOptions.IgnoreCase);
        }

        static void Run(OleDbConnection connection, string sql, string file)
        {
            using (var cmd = new SqliteCommand(sql, connection.Inner)) {
                if (file != null) cmd.Parameters.Add(new SqliteParameter { Value = file });
                cmd.ExecuteNonQuery();
            }
        }
    }
}
