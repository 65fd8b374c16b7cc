using System;
using System.Data;

using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("AppUserRights", KeyName = "AppRightId")]
    public class AppUserRight : WTEntity
    {
        [DBFieldInt(Autonumber = true)]
        public int AppRightId
        {
            get
            {
                return this.NrAsInt;
            }

            set
            {
                this.NrAsInt = value;
            }
        }

        [DBFieldString]
        public string Name { get; set; }
        [DBFieldString]
        public string Description { get; set; }

        public string UserRole;

        public AppUserRight() : base() { }
        public AppUserRight(WTDataProvider wtdp, int nr) : base(wtdp, nr) { }

        protected void Initialize(int rightId, string name, string descr)
        {
            this.Nr = rightId;
            this.Name = name;
            this.Description = descr;
        }

        public override void FillDataFromWTDataSet(DataRow dr)
        {
            this.Name = WTDataProvider.GetFieldValueAsString(dr, "Name");
            this.Description = WTDataProvider.GetFieldValueAsString(dr, "Description");
        }

        public static AppUserRight GetRightByName(WTDataProvider wtdp, string rightName)
        {
            // Quotes are doubled because the name goes into the SQL literal; null searches for an
            // empty name.
            string safeRightName = (rightName ?? string.Empty).Replace("'", "''");
            using (WTDataSet ds = wtdp.OpenDataset("SELECT AppRightId FROM AppUserRights WHERE Name = '" + safeRightName + "'"))
            {
                if (ds.IsEmpty())
                {
                    return null;
                }
                else
                {
                    AppUserRight right = new AppUserRight(wtdp, 0);
                    // The key is set after construction and FillData is then called with true.
                    right.AppRightId = ds.GetFieldValueAsInt("AppRightId");
                    right.FillData(true);
                    return right;
                }
            }
        }

        public bool IsJCRight(string appCode, ref string JCStatus)
        {
            // Matches names of the form appCode + "_JC..."; JCStatus is written only on a match
            // and keeps its value otherwise.
            if (this.Name.StartsWith(appCode + "_JC"))
            {
                // Takes the second underscore-separated part and drops its leading "JC". For
                // "APP_JCOPEN_X" this gives "OPEN". A name whose code part itself has an
                // underscore shifts which part is read.
                JCStatus = this.Name.Split('_')[1].Substring(2);
                return true;
            }
            return false;
        }

        public bool IsR()
        {
            // Only the last character of the name is checked, so any name ending in "R" counts.
            return Name.EndsWith("R");
        }
    }
}
