using System;
using Datos.WTNT.Util;
using System.Data.OleDb;
using System.Data;

namespace Datos.ZendaVia.WTEntities
{
	/// <summary>
	/// The OwnersPricesDefinition class
	/// </summary>
    [DBTable("OwnerPrices", KeyName = "Nr")]
    public class OwnersPricesDefinition : WTDataBound
	{
		/// <summary>
		/// Gets or sets the nr.
		/// </summary>
		/// <value>The nr.</value>
		[DBFieldInt]
		public Int32 Nr { get; set; }
		/// <summary>
		/// The price date
		/// </summary>
		[DBFieldDateTime]
		public DateTime PriceDate { get; set; }
		/// <summary>
		/// The currency
		/// </summary>
		[DBFieldString(DBFieldName = "[Currency]")]
		public String Currency { get; set; }
		/// <summary>
		/// The description
		/// </summary>
		[DBFieldString]
		public String Description { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="OwnersPricesDefinition"/> class.
		/// </summary>
		/// <param name="_wtdp">The _wtdp.</param>
		/// <param name="_activeNr">The _active nr.</param>
		public OwnersPricesDefinition(WTDataProvider _wtdp, Int32 _activeNr)
			: base(_wtdp)
		{
			this.Nr = _activeNr;
		}

		/// <summary>
		/// Gets the select command.
		/// </summary>
		/// <value>The select command.</value>
		public override OleDbCommand SelectCommand
		{
			get 
			{
				// Selects every row of the table and applies no filter on Nr.
				string sqlSelect = String.Format("SELECT * FROM {0};", TableName);
				return new OleDbCommand(sqlSelect, WTDP.WTConnection); 
			}
		}

		/// <summary>
		/// Fills the data from catalog.
		/// </summary>
		/// <param name="dr">The dr.</param>
		public virtual void FillDataFromCatalog(DataRow dr)
		{
            this.Nr = WTDataProvider.GetFieldValueAsInt(dr, "Nr");
			// The key is taken from the catalog row first, then the remaining fields are copied by
			// the shared method.
			ReplaceDataFromCatalog(dr);
		}

		/// <summary>
		/// Replaces the data from WTService catalog.
		/// </summary>
		/// <param name="dr">The dr.</param>
		/// <remarks>Key field is excluded because key is an Autonumber, so records match by filenames in XL catalogs.</remarks>
		public virtual void ReplaceDataFromCatalog(DataRow dr)
		{
			// The key is left unchanged here; see the remarks above.
			this.PriceDate = WTDataProvider.GetFieldValueAsDateTime(dr, "PriceDate");
			this.Currency = WTDataProvider.GetFieldValueAsString(dr, "Currency");
			this.Description = WTDataProvider.GetFieldValueAsString(dr, "Description");
        }

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents this instance.</returns>
		public override string ToString()
		{
			return String.Format("{0}, PriceDate={1}, Currency='{2}', Description='{3}'",
				base.ToString(), PriceDate, Currency, Description);
		}
	}
}
