/*
 * Holds the MainVersion and Version numbers stored in the table named by TableName. The select
 * reads both columns. The update writes both and has no WHERE clause, so it sets every row of the
 * table. Catalog rows are copied in through the IUpdatableFromCat members.
 */
using System;
using System.Data;
using Datos.WTNT.Util;
using System.Data.OleDb;

namespace Datos.ZendaVia.WTEntities
{
	[DBTable("WTData", KeyName = "MainVersion")]
	public class WTData : WTDataBound, IUpdatableFromCat
	{
		public WTData(WTDataProvider wtdp):base(wtdp)
		{ }

		#region DB Properties
		[DBFieldInt]
		public int MainVersion{get; set;}
		
		[DBFieldInt]
		public int Version{get; set;}

		#endregion
		public override OleDbCommand SelectCommand
		{
			get
			{
				return new OleDbCommand(string.Format("SELECT MainVersion, Version FROM {0};", TableName), WTDP.WTConnection);
			}
		}
		protected override OleDbCommand UpdateCommand
		{
			get
			{
				return new OleDbCommand(string.Format("UPDATE {0} SET MainVersion=?, Version=?;", TableName), WTDP.WTConnection);
			}
		}

		public void SetVer(int mainVer, int ver)
		{
			MainVersion = mainVer;
			Version = ver;
		}

		private float VersionAsSingle
		{
			get
			{
				int v1 = MainVersion;
				// Joins the two numbers with the current culture's currency decimal separator and
				// parses the result in that culture. So 3 and 12 give 3.12, while Version 5 and
				// Version 50 both give the same float, 3.5.
				return Convert.ToSingle(v1 + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator + Version);
			}
		}

		public override string ToString()
		{
			return string.Format("{0}: v{1}.{2}", GetType().Name, MainVersion, Version);
		}

		/// <summary>
		/// The select command has no ? placeholders, so there is nothing to assign.
		/// </summary>
		protected override void AssignValuesToSelectParameters()
		{ }

		#region IUpdatableFromCat Members

		public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
		{
			// keyvalue is not used; a new WTData on the given provider is returned in every case.
			return new WTData(wtdp);
		}

		public void FillDataFromCatalog(DataRow dr)
		{
			// Filling and replacing do the same thing: both overwrite the two version fields from
			// the row.
			this.ReplaceDataFromCatalog(dr);
		}


		public void ReplaceDataFromCatalog(DataRow dr)
		{
			this.Version = WTDataProvider.GetFieldValueAsInt(dr, "Version");
			this.MainVersion = WTDataProvider.GetFieldValueAsInt(dr, "MainVersion");
		}

		#endregion
		}
}
