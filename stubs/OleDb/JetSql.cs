// Stand-in for System.Data.OleDb / Jet: turns the Jet SQL the code issues into SQLite SQL (outside
// string literals only) and registers the Jet functions SQLite lacks. Part of stubs/OleDb.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        static readonly Regex DeleteTarget = new Regex(@"\G\s+(?:\*|\[[^\]]*\]\.\*|\w+\.\*)(?=\s+FROM\b)", RegexOptions.IgnoreCase);
        static readonly Regex TopN = new Regex(@"\G\s+(\d+)", RegexOptions.IgnoreCase);
        static readonly Regex EndsSelect = new Regex(@"\b(SELECT|DISTINCT)\s*$", RegexOptions.IgnoreCase);
        static readonly Regex EndsLike = new Regex(@"\bLIKE\s*$", RegexOptions.IgnoreCase);
        static readonly Regex CharClass = new Regex(@"\[(.)\]");
        static readonly Regex StartsSelect = new Regex(@"^\s*SELECT\b", RegexOptions.IgnoreCase);
        static readonly Dictionary<string, string> Functions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
            { "Left", "jet_left" }, { "Right", "jet_right" }, { "Mid", "substr" }, { "Len", "length" }, { "IsNull", "jet_isnull" } };

        /// <summary>SQLite text for the Jet text; count is the number of positional placeholders (? and @name).</summary>
        public static string Translate(string sql, out int count)
        {
            count = 0;
            return Tr(sql, ref count);
        }

        static string Tr(string sql, ref int count)
        {
            var o = new StringBuilder(sql.Length + 16);
            var limits = new Stack<string>();   // pending " LIMIT n" of the SELECT at each parenthesis depth
            limits.Push(null);
            int i = 0, len = sql.Length;
            while (i < len) {
                char c = sql[i];
                if (c == '\'' || c == '"') {
                    int j = i + 1;
                    while (j < len && (sql[j] != c || (j + 1 < len && sql[j + 1] == c && ++j > 0))) j++;
                    string body = sql.Substring(i + 1, Math.Min(j, len) - i - 1);
                    if (c == '"') body = body.Replace("\"\"", "\"").Replace("'", "''");
                    if (body.IndexOf('[') >= 0 && EndsLike.IsMatch(o.ToString()))   // LIKE 'a[%]b': Jet's one-character class
                        o.Append("'" + CharClass.Replace(body.Replace("\\", "\\\\"), "\\$1") + "' ESCAPE '\\'");
                    else
                        o.Append('\'').Append(body).Append('\'');
                    i = j + 1;
                } else if (c == '[') {
                    int j = sql.IndexOf(']', i);
                    if (j < 0) j = len - 1;
                    string inner = sql.Substring(i + 1, j - i - 1);
                    i = j + 1;
                    if (StartsSelect.IsMatch(inner)) {          // [SELECT ...]. AS x derived table
                        o.Append('(').Append(Tr(inner, ref count)).Append(')');
                        if (i < len && sql[i] == '.') i++;
                    } else {
                        o.Append('[').Append(inner).Append(']');
                    }
                } else if (c == '?' || c == '@') {
                    i++;
                    if (c == '@') while (i < len && IsWord(sql[i])) i++;
                    o.Append('?');
                    count++;
                } else if (c == '!') {
                    o.Append('.'); i++;
                } else if (c == '&') {
                    o.Append("||"); i++;
                } else if (c == '(') {
                    limits.Push(null); o.Append(c); i++;
                } else if (c == ')' || c == ';') {
                    if (c == ';' || limits.Count > 1) {
                        string limit = c == ';' ? limits.Peek() : limits.Pop();
                        if (limit != null) o.Append(limit);
                        if (c == ';') { limits.Pop(); limits.Push(null); }
                    }
                    o.Append(c); i++;
                } else if (IsWord(c)) {
                    int j = i;
                    while (j < len && IsWord(sql[j])) j++;
                    string word = sql.Substring(i, j - i);
                    i = j;
                    while (j < len && char.IsWhiteSpace(sql[j])) j++;
                    bool call = j < len && sql[j] == '(';
                    Match m;
                    string f;
                    if (char.IsDigit(word[0])) {
                        o.Append(word);
                    } else if (word.Equals("DELETE", StringComparison.OrdinalIgnoreCase) && (m = DeleteTarget.Match(sql, i)).Success) {
                        o.Append(word); i += m.Length;
                    } else if (word.Equals("DISTINCTROW", StringComparison.OrdinalIgnoreCase)) {
                        o.Append("DISTINCT");
                    } else if (word.Equals("TOP", StringComparison.OrdinalIgnoreCase) && EndsSelect.IsMatch(o.ToString())
                               && (m = TopN.Match(sql, i)).Success) {
                        limits.Pop(); limits.Push(" LIMIT " + m.Groups[1].Value);
                        i += m.Length;
                        while (i < len && char.IsWhiteSpace(sql[i])) i++;
                    } else if (!call && (word.Equals("True", StringComparison.OrdinalIgnoreCase) || word.Equals("False", StringComparison.OrdinalIgnoreCase))) {
                        o.Append(word.Length == 4 ? "1" : "0");
                    } else if (call && Functions.TryGetValue(word, out f)) {
                        o.Append(f);
                    } else {
                        o.Append(word);
                    }
                } else {
                    o.Append(c); i++;
                }
            }
            if (limits.Peek() != null) o.Append(limits.Peek());
            return o.ToString();
        }

        static bool IsWord(char c) { return char.IsLetterOrDigit(c) || c == '_'; }

        /// <summary>Parameter value as SQLite stores it: booleans 0/1 (as Jet bit columns hold here), enums as numbers.</summary>
        public static object Value(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is bool) return (bool)v ? 1 : 0;
            if (v is Enum) return Convert.ToInt64(v);
            return v;
        }

        public static void Register()
        {
            foreach (var t in new[] { typeof(JetVal), typeof(JetLeft), typeof(JetRight), typeof(JetIsNull), typeof(JetCStr), typeof(JetNz) })
                SqliteFunction.RegisterFunction(t);
        }

        internal static string Str(object v) { return v == null || v is DBNull ? null : Convert.ToString(v, CultureInfo.InvariantCulture); }
    }

    /// <summary>Jet Val: the leading number of the text (blanks ignored), 0 when there is none.</summary>
    [SqliteFunction(Name = "Val", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal sealed class JetVal : SqliteFunction
    {
        static readonly Regex Number = new Regex(@"^[+-]?(\d+\.?\d*|\.\d+)(E[+-]?\d+)?", RegexOptions.IgnoreCase);
        public override object Invoke(object[] args)
        {
            string s = JetSql.Str(args[0]);
            if (s == null) return null;
            Match m = Number.Match(Regex.Replace(s, @"\s", ""));
            return m.Success ? double.Parse(m.Value, CultureInfo.InvariantCulture) : 0.0;
        }
    }

    [SqliteFunction(Name = "jet_left", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal sealed class JetLeft : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            string s = JetSql.Str(args[0]);
            return s == null ? null : s.Substring(0, Math.Min(s.Length, Convert.ToInt32(args[1])));
        }
    }

    [SqliteFunction(Name = "jet_right", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal sealed class JetRight : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            string s = JetSql.Str(args[0]);
            return s == null ? null : s.Substring(s.Length - Math.Min(s.Length, Convert.ToInt32(args[1])));
        }
    }

    [SqliteFunction(Name = "jet_isnull", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal sealed class JetIsNull : SqliteFunction
    {
        public override object Invoke(object[] args) { return args[0] == null || args[0] is DBNull ? 1 : 0; }
    }

    [SqliteFunction(Name = "CStr", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal sealed class JetCStr : SqliteFunction
    {
        public override object Invoke(object[] args) { return JetSql.Str(args[0]); }
    }

    /// <summary>Jet Nz(value[, ifNull]): the value, else the second argument, else an empty text.</summary>
    [SqliteFunction(Name = "Nz", Arguments = -1, FuncType = FunctionType.Scalar)]
    internal sealed class JetNz : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] != null && !(args[0] is DBNull)) return args[0];
            return args.Length > 1 ? args[1] : "";
        }
    }
}
