/*
 * Abstract base shared by ClassGroup1, ClassGroup2 and Class, the three levels of the
 * classification tree. It holds the common Name field and defines hooks for parent access
 * (ParentId, FKColumnName, GetPossibleParents), a free-text Rem and a deletion guard
 * (IsReferenced), which each level overrides to suit its table. The "Nr" key comes from the
 * attribute here; each subclass in this document gives its own table name.
 */
using System;
using Datos.WTNT.Util;
using System.Data;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// Core attribute of a classification object.
    /// </summary>
    [DBTable("", KeyName = "Nr")]
    public abstract class ClassBase : WTEntity 
    {
        // map to private fields is required for data binding
        private string _Name;
        public abstract DataTable GetPossibleParents();
        
        [DBFieldString]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// By default Rem reads as empty and setting it is ignored; only levels with a comment
        /// column override it.
        /// </summary>
        public virtual string Rem
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        /// <summary>
        /// A plain stored value by default; levels with a parent column override it to read and
        /// write that column.
        /// </summary>
        public virtual int ParentId
        {
            get;
            set;
        }

        /// <summary>
        /// Null means the level has no parent column, as for ClassGroup1, which does not override
        /// it.
        /// </summary>
        public virtual string FKColumnName
        {
            get
            {
                return null;
            }
        }

        public ClassBase()
        {
        }

        public ClassBase(WTDataProvider _wtdp, long _activeNr)
            : base(_wtdp, _activeNr)
        {
        }

        public override string ToString()
        {
            return String.Format("{0} instance: Nr={1}, Name='{2}';", this.GetType().Name, Nr, Name);
        }

        /// <summary>
        /// By default nothing blocks deletion; subclasses check their child rows.
        /// </summary>
        public virtual bool IsReferenced()
        {
            return false;
        }

        public override void FillDataFromWTDataSet(DataRow dr)
        {
            // Reads only Name; subclasses read their own columns and then call this.
            Name = WTDataProvider.GetFieldValueAsString(dr, "Name");
        }
    }
}
