/*
 * Represents an application user row and answers permission questions from the roles loaded for
 * that user. A lazily built role list is cached and reloaded whenever AppUserId no longer matches
 * the list's parent id. Each role carries its own rights, which GetRight and IsInAdminGroup
 * search. Deleting a user first clears the roles, selections and settings keyed by its id.
 */
using System;
using System.Linq;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	/*
	 * AppUsers->AppUsersRoles->AppUsersRights
	 * 
	 * !IMPORTANT: AppUserId & Nr are aliases for the same field
	 * 
	 */


	[DBTable("AppUsers", KeyName = "AppUserId")]
	public class AppUserBase : WTEntity
	{
		//Field: AppUserId
		[DBFieldInt(Autonumber = true)]
		public int AppUserId { get { return this.NrAsInt; } set { this.NrAsInt = value; } }

		//Field: Name
		[DBFieldString]
		public string Name { get; set; }

		//Field: Comment
		[DBFieldString]
		public string Comment { get; set; }

		//--------------------------------------------
		private AppUserRoles _AppUserRoles = null;
		public AppUserRoles AppUserRoles
		{
			get
			{
				// The list starts with parent -1, so the check below reloads it for any real id.
				// That check also reloads after AppUserId changes.
				if (_AppUserRoles == null) { _AppUserRoles = new AppUserRoles(WTDP, -1); }
				if (_AppUserRoles.ParentId != this.AppUserId) { _AppUserRoles.Load(this.AppUserId); }
				return _AppUserRoles;
			}
			set { _AppUserRoles = value; }
		}

		//--
		public AppUserBase() : base() { }

		public AppUserBase(WTDataProvider wtdp, int nr) : base(wtdp, nr) { }

		public bool GetRight(string rightName)
		{
			// Name matching ignores case; the first match returns true. A user with no roles gets
			// false.
			foreach (AppUserRole aur in AppUserRoles)
			{
				foreach (AppUserRight aright in aur.AppUserRights)
					if (aright.Name.Equals(rightName, StringComparison.InvariantCultureIgnoreCase))
						return true;
			}
			return false;
		}//:GetRight//


		public void FlushRolesAndRights()
		{
			// Dropping the cache makes the next AppUserRoles access build and load a fresh list.
			this._AppUserRoles = null;
		}

		public static AppUserBase GetUserByName(WTDataProvider wtdp, string userName)
		{
			// A null name becomes empty, and quotes are doubled for the literal, so O'Brien is
			// sent as 'O''Brien'. No match returns null; otherwise the user is built from the
			// returned id and filled.
			using (WTDataSet dsUsers = wtdp.OpenDataset("SELECT AppUserId FROM AppUsers WHERE Name = '"+(userName ?? "").Replace("'", "''")+"'"))
			{
				if (dsUsers.IsEmpty()) { return null; }
				AppUserBase userBase = new AppUserBase(wtdp, dsUsers.GetFieldValueAsInt("AppUserId"));
				userBase.FillData(true);
				return userBase;
			}
		}//:GetUserByName//
		#region --- Map Meths ---

		public override int DBDelete()
		{
			// All rows keyed by this AppUserId are removed before the user row itself.
			this.AppUserRoles.DBRemoveAll();
			AppUserSelections.GetInstance().DBRemoveAll(this.WTDP, this.AppUserId);
			AppUserSettings.GetInstance().DBRemoveAll(this.WTDP, this.AppUserId);
			LocalUserSettings.GetInstance().DBRemoveAll(this.WTDP, this.AppUserId);
			return base.DBDelete();
		}
		#endregion

		public bool IsInAdminGroup
		{
			get
			{
				// Holds for the user named admin, in any case, or for any role whose UserRole is
				// "admins".
				if (Name.Equals("admin", StringComparison.InvariantCultureIgnoreCase)) return true;
				return AppUserRoles.Any(aur => aur.UserRole.Equals("admins", StringComparison.InvariantCultureIgnoreCase));
			}
		}
	}
}
