/*
 * Maps one row of the LocationPlaces table onto an entity: each DB-attributed property is a
 * column, and ID is the autonumbered key column named in the table attribute.
 */
using System;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{

	[DBTable("LocationPlaces", KeyName = "ID")]
	public class LocationPlace : WTEntity
	{
		[DBFieldLong(Autonumber = true)]
		public long ID
		{
			// ID has no field of its own; it reads and writes the base entity's Nr, so setting
			// either one changes both.
			get { return this.Nr; }
			set { this.Nr = value; }
		}


		[DBFieldLong]
		public long LocationId
		{
			get { return this._LocationId; }
			set { this._LocationId = value; }
		}
		private long _LocationId;


		[DBFieldInt()]
		public int Dim1
		{
			get { return this._Dim1; }
			set { this._Dim1 = value; }
		}
		private int _Dim1;


		[DBFieldInt()]
		public int Dim2
		{
			get { return this._Dim2; }
			set { this._Dim2 = value; }
		}
		private int _Dim2;


		[DBFieldInt()]
		public int Dim3
		{
			get { return this._Dim3; }
			set { this._Dim3 = value; }
		}
		private int _Dim3;

		[DBFieldString()]
		public string Name
		{
			get { return this._Name; }
			set { this._Name = value; }
		}
		private string _Name;


		[DBFieldLong]
		public long DefTool
		{
			get { return this._DefTool; }
			set { this._DefTool = value; }
		}
		private long _DefTool;


		[DBFieldLong]
		public long DefDuploNr
		{
			get { return this._DefDuploNr; }
			set { this._DefDuploNr = value; }
		}
		private long _DefDuploNr;




		public LocationPlace()
			: base()
		{

		}

		/// <summary>
		/// Binds the entity to a data provider and a record number; ToolDuplo passes a place number
		/// here and then calls FillData(false) to load the row.
		/// </summary>
		public LocationPlace(WTDataProvider _wtdp, Int64 _activeNr)
			: base(_wtdp, _activeNr)
		{
		}

		public override string ToString()
		{
			// Only the key, location, name and the two default numbers are shown; Dim1 to Dim3 are
			// left out.
			return string.Format("{0} instance: Id={1}, LocationId='{2}', Name={3}, DefTool={4}, DefDuplo={5} ...",
				this.GetType().Name, this.ID, this.LocationId, this.Name, this.DefTool, this.DefDuploNr);
		}
	}
}
