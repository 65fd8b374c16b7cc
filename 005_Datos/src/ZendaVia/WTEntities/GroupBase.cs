/*
 * Holds the shared text fields of a Groups row, two names and two remarks, with Name mapped onto
 * Name1. Descr joins the non-empty parts into one display text. FillDataFromWTDataSet and
 * FillDataFromGroup copy these fields in, and AttachedPartsQuantity queries how many parts point
 * at this group.
 */
using System.Data;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// Base class for the Group class
    /// </summary>
    [DBTable("Groups", KeyName = "ID")]
    public class GroupBase : FKOwner
    {
        private string _Name2;
        private string _Rem1;
        private string _Rem2;
        [DBFieldString]
        public string Name1 { get; set; }

        public override string Name
        {
            get
            {
                return Name1;
            }
            set
            {
                Name1 = value;
            }
        }

        [DBFieldString]
        public string Name2
        {
            get
            {
                return _Name2;
            }
            set
            {
                _Name2 = value;
            }
        }

        [DBFieldString]
        public string Rem1
        {
            get
            {
                return _Rem1;
            }
            set
            {
                _Rem1 = value;
            }
        }
        [DBFieldString]
        public string Rem2
        {
            get
            {
                return _Rem2;
            }
            set
            {
                _Rem2 = value;
            }
        }


        /// <summary>
        /// Gives an empty string for null or empty input, otherwise the text prefixed with " - ".
        /// </summary>
        private string Pfx(string s)
        {
            return ((s == null) | (s == "")) ? "" :  " - " + s;
        }
        /// <summary>
        /// Name1 never gets a prefix. Example: Name1 "Bolts", Name2 null, Rem1 "M8" and Rem2 ""
        /// give "Bolts - M8".
        /// </summary>
        public string Descr
        {
            get
            {
                return Name1 + Pfx(Name2) + Pfx(Rem1) + Pfx(Rem2);
            }
        }

        public GroupBase()
        {
        }

        public GroupBase(WTDataProvider _wtdp, int id)
            : base(_wtdp, id)
        {
        }

        public override void FillDataFromWTDataSet(DataRow dr)
        {
            base.FillDataFromWTDataSet(dr);
            Name1 = WTDataProvider.GetFieldValueAsString(dr, "Name1");
            Name2 = WTDataProvider.GetFieldValueAsString(dr, "Name2");
            Rem1 = WTDataProvider.GetFieldValueAsString(dr, "Rem1");
            Rem2 = WTDataProvider.GetFieldValueAsString(dr, "Rem2");
        }

        /// <summary>
        /// Copies ID and OwnerNr as well as the texts, so this object then stands for the same row
        /// as group.
        /// </summary>
        public virtual void FillDataFromGroup(Group group)
        {
            ID = group.ID;
            Name1 = group.Name1;
            Name2 = group.Name2;
            Rem1 = group.Rem1;
            Rem2 = group.Rem2;
            OwnerNr = group.OwnerNr;
        }

        /// <summary>
        /// Runs a query on every read and counts the parts whose GroupID is this group's ID, giving
        /// 0 when there are none.
        /// </summary>
        public int AttachedPartsQuantity
        {
            get
            {
                using (WTDataSet wtdataSet = WTDP.OpenDataset("SELECT COUNT(Parts.ID) AS AttachedParts FROM Groups INNER JOIN Parts ON Parts.GroupID=Groups.ID WHERE Groups.ID={0}", new object[]
				{
					ID
				}))
                {
                    return wtdataSet.GetFieldValueAsInt("AttachedParts");
                }
            }
        }

        /// <summary>
        /// Appends both names to the base text, for example ", Name1='Bolts', Name2=''" after it.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, Name1='{1}', Name2='{2}'", base.ToString(), Name1, Name2);
        }
    }
}
