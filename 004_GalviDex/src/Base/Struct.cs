/*
 * Small holder types for database metadata: a list of related table names with a processed flag,
 * per-database catalog and version-table names, and a column's name, type and value.
 * `DataDbSpecificInfo` defaults both names to empty strings, and its two subclasses give each one
 * a fixed value. `New<T>` builds a factory delegate that calls the parameterless constructor of
 * `T`.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace GalviDex.Base
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RelatedTables
    {
        /// <summary>
        /// Starts false and is only reported by `ToString` here; other code in the assembly sets
        /// it.
        /// </summary>
        internal bool processed;
        public List<string> TableNames { get; private set; }

        public RelatedTables()
        {
            TableNames = new List<string>();
            processed = false;
        }
        public bool HasRelatedTables
        {
            get
            {
                // Duplicates are not filtered, so adding the same name twice still counts twice.
                return TableNames.Count > 0;
            }
        }
        public void AddRelation(string relatedTableName)
        {
            TableNames.Add(relatedTableName);
        }
        public override string ToString()
        {
            string rt = "related tables = { ";
            foreach (string s in this.TableNames)
            {
                rt += s + " ";
            }
            // For example, names "A" and "B" with `processed` false give "related tables = { A B
            // }, not processed".
            return rt + "}, " + (processed ? "" : "not ") + "processed";
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class DataDbSpecificInfo
    {
        private string _Catalog;
        public DataDbSpecificInfo()
        {
            // Set through the virtual property, so a subclass override of `Catalog` runs during
            // base construction.
            this.Catalog = "";
        }
        public virtual string Catalog
        {
            get { return _Catalog; }
            set { _Catalog = value; }
        }
        /// <summary>
        /// Empty in the base class; each subclass overrides it with a fixed table name.
        /// </summary>
        public virtual string WTVersionTableName
        {
            get { return ""; }
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class WNCDataDbSpecificInfo : DataDbSpecificInfo
    {
        public WNCDataDbSpecificInfo()
            : base()
        {
            this.Catalog = "WNCData";
        }
        public override string WTVersionTableName
        {
            get
            {
                return "WinNC";
            }
        }
    }
    [System.Runtime.InteropServices.ComVisible(false)]
    public class WTDataDbSpecificInfo : DataDbSpecificInfo
    {
        public WTDataDbSpecificInfo()
            : base()
        {
            this.Catalog = "WTData";
        }
        public override string WTVersionTableName
        {
            get
            {
                return "WTData";
            }
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class ADOColumnProperty
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public object Value { get; set; }

        public ADOColumnProperty(string name, string type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }
        public override string ToString()
        {
            // For example, Name "Id", Type "int", Value 5 gives "(int Id)=5"; a null Value formats
            // as empty.
            return string.Format("({0} {1})={2}", Type, Name, Value);
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public static class New<T> where T : new()
    {
        /// <summary>
        /// The expression is compiled once per closed `T`, when the static field is first
        /// initialized; each `Instance()` call then returns a new `T`.
        /// </summary>
        public static readonly Func<T> Instance = Expression.Lambda<Func<T>>
            (Expression.New(typeof(T))).Compile();
    }
}
