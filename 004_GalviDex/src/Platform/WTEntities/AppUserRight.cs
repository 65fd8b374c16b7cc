/*
 * A single named right from AppUserRights, with lookup by name and tests on the form of the name.
 * GetRightByName runs a parameterized query and fills a new instance from the first row through
 * FillDataFromSource.
 */
using System.Data;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Diese Klasse beschreibt ein einzelnes Recht z. B. "FormDesignerRG"
    /// </summary>
    [DBTable("AppUserRights", "ID", KeyName = "AppRightId")]
    [ComVisible(false)]
    public class AppUserRight : WTEntity
    {
        /// <summary>
        /// The key is stored through NrAsInt, so AppRightId and the base number always hold the
        /// same value.
        /// </summary>
        [DBFieldInt(Autonumber = true)] public int AppRightId { get => NrAsInt; set => NrAsInt = value; }

        [DBFieldString] public string Name { get; set; }

        [DBFieldString] public string Description { get; set; }
        public AppUserRight() : base()
        { }

        public AppUserRight(WTDataProvider wtdp = null, int nr = 0) : base(wtdp, nr)
        { }

        protected void Initialize(int rightId, string name, string descr)
        {
            Nr = rightId;
            Name = name;
            Description = descr;
        }

        /// <summary>
        /// Reads exactly the three columns that GetRightByName selects, so a source row must
        /// contain all of them.
        /// </summary>
        public override void FillDataFromSource(DataRow dr)
        {
            AppRightId = dr.GetFieldValue<int>("AppRightId");
            Name = dr.GetFieldValue<string>("Name");
            Description = dr.GetFieldValue<string>("Description");
        }

        public static AppUserRight GetRightByName(WTDataProvider wtdp, string rightName)
        {
            using (var dt = wtdp.OpenDataTable("SELECT AppRightId, Name, Description FROM AppUserRights WHERE Name = @Name",
                                               new string[] { "@Name" },
                                               new object[] { rightName ?? "" }))
            {
                // No match returns null rather than an empty right. A null name is searched as an
                // empty string.
                if (dt.Rows.Count == 0) return null;
                var right = new AppUserRight(wtdp);
                right.FillDataFromSource(dt.Rows[0]);
                return right;
            }
        }

        public bool IsJCRight(string appCode, ref string JCStatus)
        {
            // With appCode "APP" and Name "APP_JCDone", Split('_')[1] gives "JCDone" and
            // Substring(2) puts "Done" into JCStatus. JCStatus stays unchanged when the name does
            // not match.
            if (Name.StartsWith(appCode + "_JC"))
            {
                //  JC right found
                JCStatus = Name.Split('_')[1].Substring(2);
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool IsR()
        {
            // Case-sensitive test on the last character of Name.
            return Name.EndsWith("R");
        }

        public override string ToString()
        {
            return $"{base.ToString()}, '{Name}'";
        }
    }
}
