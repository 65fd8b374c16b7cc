using System;
using Datos.WTNT.Util;
using System.Data.OleDb;
using System.Data;

namespace Datos.ZendaVia.WTEntities
{
	/// <summary>
	/// The NC folder status class
	/// </summary>
	[DBTable("NCFolderStati", KeyName = "Nr")]
	public class NCFolderStatus : WTEntity
	{
        /// <summary>
        /// Gets or sets the wtdp.
        /// </summary>
        /// <value>The wtdp.</value>
        public override WTDataProvider WTDP
		{
			// The getter always returns the shared provider instance, whatever value is assigned.
			get { return WTDataProvider.GetInstance(); }
			set { base.WTDP = value; }
		}

		private SByte _Pos;
        /// <summary>
        /// Gets or sets the pos.
        /// </summary>
        /// <value>The pos.</value>
		[DBFieldShort("Pos")]
		public SByte Pos
		{
			get { return _Pos; }
			set
			{
				if (value != _Pos)
				{
					_Pos = value;
					OnPropertyChanged("Pos");
				}
			}
		}

		private String _Descript;
        /// <summary>
        /// Gets or sets the descript.
        /// </summary>
        /// <value>The descript.</value>
		[DBFieldString("Descript")]
		public String Descript
		{
			get { return _Descript; }
			set
			{
				if (value != _Descript)
				{
					_Descript = value;
					OnPropertyChanged("Descript");
				}
			}
		}

        /// <summary>
        /// Fills the data from data row.
        /// </summary>
        /// <param name="dr">The dr.</param>
        protected override void FillDataFromDataRow(DataRow dr)
		{
			Nr = Convert.ToInt32(dr["Nr"]);
			// The conversion throws OverflowException if the stored position lies outside
			// -128..127.
			Pos = Convert.ToSByte(dr["Pos"]);
			Descript = dr["Descript"].ToString();
		}

        /// <summary>
        /// Inserts record in the DB.
        /// </summary>
        /// <param name="generateDescriptIfEmpty">if set to <c>true</c> [generate descript if empty].</param>
        /// <returns></returns>
        /// <remarks>Call to DBInsert()</remarks>
        public Int64 DBInsert(bool generateDescriptIfEmpty = false) {
            // The record is inserted first because the generated description needs the assigned
            // Nr; the description is then written with a second update.
            base.DBInsert();
            if (generateDescriptIfEmpty){
                if ((Descript??"").Length == 0) {
                    // The generated description is the localized message text followed by the new
                    // Nr.
                    Descript = WTLanguage.GetInstance("NC").GetMsg(106)+Nr.ToString();
                    DBUpdate();
                }
            }
            return Nr;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override String ToString()
        {
            return String.Format("{0}(Nr={1}, Pos={2}, Descript='{3}');", 
                this.GetType().Name, Nr, Pos, Descript);
        }

        /// <summary>
        /// Determines if a status has NC folders attached.
        /// Query a table (query must return only one row or none).
        /// </summary>
        /// <returns>bool</returns>
        public bool HasNCFoldersAttached
        {
            get
            {
                // TOP 1 limits the query to at most one row, which is enough to answer whether any
                // folder uses this status.
                return WTDP.OpenDataTable(
                    "SELECT TOP 1 * FROM NCFolders WHERE NCFolderStatusNr = {0}",
                    Nr).Rows.Count > 0;
            }
        }


        /// <summary>
        /// Gets the default status for an user by searching for the first status in the list of allowed states to this user.
        /// </summary>
        /// <param name="wtdp">The wtdp.</param>
        /// <param name="AppUserId">The application user id.</param>
        /// <returns></returns>
        /// <exception cref="Datos.WTNT.Util.WTRecordNotFoundException">No status defined for user {0}.</exception>
        public static int GetDefaultStatusNr(WTDataProvider wtdp, int AppUserId)
        {
            // The statuses reachable through the user's roles are ordered by position, and the
            // first row is taken as the default.
            using (WTDataSet ds = wtdp.OpenDataset(String.Format(
                "SELECT Nr " +
                "FROM (NCFolderStati " +
                        "INNER JOIN NCRoleFolderStati " +
                            "ON NCFolderStati.Nr = NCRoleFolderStati.NCFolderStatusNr) " +
                            "INNER JOIN AppUserRoleLinks " +
                            "ON NCRoleFolderStati.UserRoleId = AppUserRoleLinks.UserRoleId " +
                "WHERE AppUserRoleLinks.AppUserId = {0} " +
                "ORDER BY NCFolderStati.Pos",
                AppUserId)))
            {
                if (ds.IsEmpty())
                {
                    // The user is loaded only to include a readable name in the error message.
                    AppUser au = new AppUser(wtdp, AppUserId);
                    au.FillData(false);
                    throw new WTRecordNotFoundException(String.Format("No status defined for user {0}.", au.Name));
                }
                return ds.GetFieldValueAsInt("Nr");
            }
        }

	}
}
