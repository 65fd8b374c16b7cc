using System;
using Datos.WTNT.Util;
using System.Windows.Forms;

namespace Datos.ZendaVia.WTEntities
{
	/// <summary>
	/// Workstation class
	/// </summary>
	[DBTable("Workstations", KeyName = "WorkstationId")]
	public class Workstation : WTDataBoundWithNumNoAutoKey
	{
        /// <summary>
        /// Gets or sets the wtdp.
        /// </summary>
        /// <value>The wtdp.</value>
        public override WTDataProvider WTDP
		{
			// The getter always returns the shared provider instance, so a value set here is
			// stored in the base but never read back through this property.
			get { return WTDataProvider.GetInstance(); }
			set { base.WTDP = value; }
		}

		/// <summary>
		/// Gets or sets the workstation id.
		/// </summary>
		/// <value>The workstation id.</value>
		[DBFieldInt(Autonumber = true)]
		public int WorkstationId { get; set; }

		private string _Name;
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
		[DBFieldString]
		public string Name
		{
			get { return _Name; }
			set
			{
				// The change event is raised only when the value actually differs, so assigning
				// the same name triggers no change notification.
				if (value != _Name)
				{
					_Name = value;
					OnPropertyChanged("Name");
				}
			}
		}

		private string _Comment;
        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
		[DBFieldString]
		public string Comment
		{
			get { return _Comment; }
			set
			{
				if (value != _Comment)
				{
					_Comment = value;
					OnPropertyChanged("Comment");
				}
			}
		}

		private short _FontSize;
        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
		[DBFieldShort]
		public short FontSize
		{
			get { return _FontSize; }
			set
			{
				if (value != _FontSize)
				{
					_FontSize = value;
					OnPropertyChanged("FontSize");
				}
			}
		}

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
		{
			// Used for logging and debugging, with the key and all mapped fields in one line.
			return String.Format("{0} instance: WorkstationId={1}( Name='{2}', Comment='{3}', FontSize={4} )",
				this.GetType().Name, WorkstationId, Name, Comment, FontSize);
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Workstation"/> class.
        /// </summary>
        public Workstation()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Workstation"/> class.
        /// </summary>
        /// <param name="_wtdp">The _wtdp.</param>
        /// <param name="wsId">The Workstation id.</param>
        public Workstation(WTDataProvider _wtdp, int wsId)
			: base(_wtdp)
		{
			WorkstationId = wsId;
		}

        /// <summary>
        /// Gets a new instance of <see cref="Workstation" />.
        /// </summary>
        /// <param name="sourceWorkstation">The source workstation.</param>
        /// <param name="generateNewName">if set to <c>true</c> [generate new name].</param>
        /// <returns></returns>
        public static Workstation GetNewInstance(Workstation sourceWorkstation = null, bool generateNewName = true)
        {
            // The name is generated from the highest existing generic index, so two callers
            // creating workstations at the same time can get the same name.
            Workstation wsItem = new Workstation();
            if (generateNewName)
            {
                // With an existing top index of 7, the name becomes "PC-008"; the number is padded
                // to three digits but is not capped there, so 1000 gives "PC-1000".
                wsItem.Name = String.Format("{0}{1:000}", NewGenericNamePrefix, GetLastGenericWSIndex() + 1);
            }
            if (sourceWorkstation != null)
            {
                // Only the display settings and comment are copied; the key and name are never
                // taken from the source.
                wsItem.FontSize = sourceWorkstation.FontSize;
                wsItem.Comment = sourceWorkstation.Comment;
            }
            else
            {
                // Without a source, new workstations start with a font size of 8.
                wsItem.FontSize = 8;
            }
            return wsItem;
        }

        /// <summary>
        /// The generic workstation name prefix
        /// </summary>
        public const string NewGenericNamePrefix = "PC-";

        /// <summary>
        /// Gets an instance of <see cref="Workstation"/> by its name
        /// </summary>
        /// <param name="wtdp"></param>
        /// <param name="workstationName"></param>
        /// <returns></returns>
        public static Workstation GetWorkstationByName(WTDataProvider wtdp, string workstationName)
        {
            // Single quotes are doubled so the name can be embedded in the SQL literal, and a null
            // name is searched as an empty name.
            using (WTDataSet ds = wtdp.OpenDataset("SELECT WorkstationId, [Name] FROM Workstations WHERE [Name] = '" + (workstationName ?? "").Replace("'", "''") + "'"))
            {
				if (ds.IsEmpty())
					return null;
				Workstation tempWorkstation = new Workstation(wtdp, ds.GetFieldValueAsInt("WorkstationId"));
				// The query returns only the key, so the full record is loaded separately before
				// it is returned.
				tempWorkstation.FillData(true);
				return tempWorkstation;
            }
        }

		private static String _CurrentWorkstationName = null;
        /// <summary>
        /// Gets the name of the current workstation.
        /// </summary>
        /// <value>The name of the current workstation.</value>
        public static String CurrentWorkstationName
		{
			get
			{
				// The name is resolved once and cached for the process lifetime; later ini or user
				// changes are not picked up.
				if (_CurrentWorkstationName == null)
					_CurrentWorkstationName = Workstation.GetCurrentWorkstationName();
				return _CurrentWorkstationName;
			}
		}

        /// <summary>
        /// Gets the name of the current workstation.
        /// </summary>
        /// <returns></returns>
        public static String GetCurrentWorkstationName()
		{
			String workstationName;
			// The ini value is trimmed and upper-cased, so the name comparison and the placeholder
			// check are case-insensitive.
			workstationName = WTApplication.IniFile.ReadValue("WorkstationName").Trim().ToUpper();
			// An empty setting falls back to the machine name; the placeholder value switches to
			// the application user's name instead.
			if (workstationName.Length == 0)
				workstationName = SystemInformation.ComputerName;
			else if (workstationName == "%WTUSERNAME%")
				workstationName = ZendaViaApplication.appUser.Name.Trim().ToUpper();
			return workstationName;
		}

        /// <summary>
        /// Gets the last index of the generic WS.
        /// </summary>
        /// <returns></returns>
        public static Int32 GetLastGenericWSIndex()
		{
			//"PC-"
            Int32 res = 0;
            // The query skips the three-character prefix and orders the numeric remainder
            // descending, so the first row holds the highest generic index; with no generic names
            // the result stays 0.
            System.Data.DataTable genericWSNames = WTDataBound.GetWTDataProvider().OpenDataTable(
				String.Format("SELECT Val(Mid(Name,4)) AS WSCounter FROM Workstations WHERE LEFT(Name,3) = '{0}' ORDER BY Val(Mid(Name,4)) DESC", NewGenericNamePrefix));
            if (genericWSNames.Rows.Count > 0)
                res = WTDataProvider.GetFieldValueAsInt(genericWSNames.Rows[0], "WSCounter");
            return res;
		}
	}
}
