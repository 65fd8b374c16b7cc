using System;
using System.Data.OleDb;

namespace Datos.WTNT.Util
{
    public static class WTDebug
    {
        /// <summary>
        /// Set on the developers' own machines only; false here.
        /// </summary>
        public static bool Is_alk_local { get { return false; } }

        /// <summary>
        /// Set on the developers' own workstations only (debug hooks of the base windows); false here.
        /// </summary>
        public static bool Is_alk_ws { get { return false; } }

        public static void Exception2Console(Exception e)
        {
            Console.WriteLine(e);
        }
    }

    public static class Diag
    {
        public static string OleDbCommand2String(OleDbCommand cmd)
        {
            return cmd == null ? "(null)" : cmd.HumanReadableToString();
        }
    }

    /// <summary>
    /// Wraps a value so that it can be bound, shown and sorted.
    /// </summary>
    public class TypeWrapper<T> : IComparable
    {
        public TypeWrapper(T value) { Value = value; }

        public T Value { get; set; }

        public override string ToString()
        {
            return Value == null ? "" : Value.ToString();
        }

        public int CompareTo(object other)
        {
            TypeWrapper<T> o = other as TypeWrapper<T>;
            return o == null ? 1 : System.Collections.Generic.Comparer<T>.Default.Compare(Value, o.Value);
        }
    }

    /// <summary>
    /// A BLOB column to convert, with the picture size wanted.
    /// </summary>
    public class BlobFieldDescription
    {
        public string Name { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
