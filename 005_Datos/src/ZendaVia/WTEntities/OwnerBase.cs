using System;
using Datos.WTNT.Util;
using System.Data;

namespace Datos.ZendaVia.WTEntities
{
	/// <summary>
	/// The OwnerBase class
	/// </summary>
	/// <remarks>
	/// Used for XL catalogs synchronization too.
	/// </remarks>
	[DBTable("Owner", KeyName = "Nr")]
	public class OwnerBase : WTDataBoundWithNumNoAutoKey
	{
		/// <summary>
		/// Gets or sets the key fields for the table.
		/// </summary>
		/// <value>The nr.</value>
		[DBFieldInt(Autonumber = true)]
		public Int32 Nr { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		[DBFieldString]
		public String Description { get; set; }
		/// <summary>
		/// Gets or sets the name of the o.
		/// </summary>
		/// <value>The name of the o.</value>
		[DBFieldString]
		public String OName { get; set; }
		/// <summary>
		/// Gets or sets the o date.
		/// </summary>
		/// <value>The o date.</value>
		[DBFieldDateTime(DefaultValue=null)]
		public DateTime? ODate { get; set; }

		/// <summary>
		/// Gets or sets the groups count in the last price list.
		/// </summary>
		/// <value>The groups count.</value>
		public Int32 GroupsCount { get; set; }

		/// <summary>
		/// Gets or sets the release description.
		/// </summary>
		/// <value>The release description.</value>
		public String ReleaseDescription
		{
			get
			{
				// The description is computed once and cached; changing GroupsCount, ODate or wtl
				// afterwards has no effect.
				if (_ReleaseDescription == "")
				{
					// With fewer than 3 groups, the owner is described as symbol only; otherwise
					// the text is the release label followed by ODate.
					if (GroupsCount < 3)
					{
						_ReleaseDescription = _ReleaseDescriptionSymbolOnly;
					}
					else
					{
						_ReleaseDescription = string.Format("{0} {1}", _ReleaseDescriptionRelease, ODate);
					}
				}
				return _ReleaseDescription;
			}
		}

		/// <summary>
		/// Gets the _ description symbol only.
		/// </summary>
		/// <value>The _ description symbol only.</value>
		private string _ReleaseDescriptionSymbolOnly
		{
			get
			{
				if (wtl != null)
				{
					// wtl supplies localized text, with the English text as fallback.
					return wtl.GetMsgSafe(140, "Symbol Only");
				}
				else
				{
					return "Symbol Only";
				}
			}
		}

		/// <summary>
		/// Gets the _ description release.
		/// </summary>
		/// <value>The _ description release.</value>
		private string _ReleaseDescriptionRelease
		{
			get
			{
				if (wtl != null)
				{
					return wtl.GetMsgSafe(141, "Release");
				}
				else
				{
					// The fallback includes a colon that the localized fallback text does not.
					return "Release:";
				}
			}
		}

		/// <summary>
		/// Gets or sets the wt language.
		/// </summary>
		/// <value>The wt language.</value>
		/// <remarks>wtl must be set to WTT language file before calling ReleaseDescription property.</remarks>
		public WTLanguage wtl = null;

		private String _ReleaseDescription = "";

		/// <summary>
		/// Initializes a new instance of the <see cref="OwnerBase"/> class.
		/// </summary>
		public OwnerBase() {
			this._ReleaseDescription = "";
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OwnerBase"/> class.
		/// </summary>
		/// <param name="_wtdp">The _wtdp.</param>
		/// <param name="_activeNr">The _active nr.</param>
		public OwnerBase(WTDataProvider _wtdp, Int32 _activeNr): base(_wtdp)
		{
			this.Nr = _activeNr;
			// Only this constructor sets the language; after the parameterless constructor, wtl
			// stays null unless a caller sets it.
			this.wtl = WTLanguage.GetInstance("WTT");
			this._ReleaseDescription = "";
		}

		/// <summary>
		/// Fills the data from WTDataSet.
		/// </summary>
		/// <param name="dr">The DataRow.</param>
		public override void FillDataFromWTDataSet(DataRow dr)
		{
			this.Nr = WTDataProvider.GetFieldValueAsInt(dr, "Nr");
			this.OName = WTDataProvider.GetFieldValueAsString(dr, "OName");
			this.Description = WTDataProvider.GetFieldValueAsString(dr, "Description");
			this.ODate = WTDataProvider.GetFieldValueAsDateTime(dr, "ODate");

			// GroupsCount is present only in queries that compute it, such as the catalog owners
			// query; without that column the count keeps its previous value.
			try
			{
                this.GroupsCount = WTDataProvider.GetFieldValueAsInt(dr, "GroupsCount");
			}
			catch (ArgumentException)
			{

			}
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents this instance.</returns>
		public override string ToString()
		{
			return String.Format("{0} instance: Nr={1}, OName='{2}', Description='{3}', ODate={4}",
				this.GetType().Name, Nr, OName, Description, ODate);
		}

		/// <summary>
		/// Determines whether the specified owner is data provider.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <returns>
		/// 	<c>true</c> if the specified owner is datos ; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsDatos(OwnerBase owner) {
			// The owner with Nr 1 is treated as the Datos owner.
			return owner.Nr == Owner.DATOS_OWNERNR; 
		}
	}
}
