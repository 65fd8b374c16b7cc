using System;
using System.Linq;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	/// <summary>
	/// WTEntity class for an entity that abstracts commonalities between Part- and ToolCutters
	/// </summary>
	[DBTable("", KeyName = "")]
	public abstract class Cutter: WTReadOnlyEntity
	{
		/// <summary>
		/// Derived values that are never read from the database; they stay zero until
		/// CalcNonDBProps sets them, and each mask type sets only some of them.
		/// </summary>
		public float ap, ae, fz;

		#region Holders for the different DB fields
		[DBFieldBool]
		public virtual bool NonMetric
		{ get; set; }

		[DBFieldFloat]
		public float DMC
		{ get; set; }

		[DBFieldShort]
		public short Teeth
		{ get; set; }

		[DBFieldFloat]
		public float CWidth
		{ get; set; }

		[DBFieldShort]
		public short MaskNr
		{ get; set; }

		[DBFieldFloat]
		public float ZMin
		{ get; set; }
		#endregion


		public Cutter()
			: base()
		{
		}

		public Cutter(WTDataProvider _wtdp, long _activeNr)
			: base(_wtdp, _activeNr)
		{
		}

		/// <summary>
		/// Overrides the base ToString() to provide a string representation of this cutter
		/// </summary>
		public override string ToString()
		{
			return String.Format("{0}, Metric={1}, DMC={2}, Teeth={3}, CWidth={4}, MaskNr={5}, ZMin={6}",
				base.ToString(), !NonMetric, DMC, Teeth, CWidth, MaskNr, ZMin);
		}

		/// <summary>
		/// Is called to assign values to the ae, ap and fz fields that are not fetched from the db
		/// </summary>
		public void CalcNonDBProps()
		{
			// Mask numbers not listed leave ae, ap and fz unchanged; types 5 to 7 also overwrite
			// Teeth with 1.
			switch (MaskNr)
			{
				//ae calculations (in mm)
				case 1:
				case 2:
				case 3:
				case 4:
					ae = DMC; break;
				case 5:
				case 6:
					// Half the diameter, e.g. DMC 10 gives ae 5.
					Teeth = 1; ae = DMC / 2; break;
				case 7:
					Teeth = 1;
					// When ZMin is zero, a non-metric cutter gets fz 0, so 1 / ZMin is only taken
					// for a non-zero ZMin; a metric cutter uses CWidth either way. ZMin 4 gives fz
					// 0.25.
					if (ZMin == 0) fz = NonMetric ? 0 : CWidth;
					else fz = NonMetric ? 1 / ZMin : CWidth;
					break;
				//ap calculations (in mm)
				case 14: 
						ap = CWidth;
						break;
			}
		}

	}


	#region PartCutter

	/// <summary>
	/// WTEntity class for ToolCutters that are taken from Parts (not Tools)
	/// </summary>
	[DBTable("Parts", KeyName="ID")]
	public class PartCutter : Cutter
	{

		#region Subclasses for different DB fields (especially key field) with possibly different name in the DB table than in this entity class
		[DBFieldLong(Copyable = false)]
		public override Int64 Nr
		{
			get { return base.Nr; }
			set { base.Nr = value; }
		}

		[DBFieldInt(Copyable = false)]
		public Int32 ID
		{ get; set; }
		#endregion


		public PartCutter()
			: base()
		{
		}

		/// <summary>
		/// The base is built with number 0; this entity is keyed by ID instead, and the conversion
		/// throws OverflowException for IDs outside the Int32 range.
		/// </summary>
		public PartCutter(WTDataProvider _wtdp, long _activeID)
			: base(_wtdp, 0)
		{
			this.ID = Convert.ToInt32(_activeID);
		}

		/// <summary>
		/// Gets values from a given part and assigns them to the appropriate fields in this entity class.
		/// This really should not be needed since both classes share the property names, so the id can simply be transferred and all fields will get
		/// the appropriate values out of the shared, read only db table, but just in case we want to change that later...
		/// </summary>
		public void FillFromPart(Part part)
		{
			// Parts that are not cutters leave every field unchanged.
			if (part.Cutter)
			{
				this.NonMetric	= part.NonMetric;
				this.CWidth		= part.CWidth;
				this.DMC		= part.DMC;
				this.Teeth		= part.Teeth;
				this.MaskNr		= part.MaskNr;
				this.ZMin		= part.ZMin;
			}

		}

		public override string ToString()
		{
			return String.Format("{0}, ID={1}", base.ToString(), ID);
		}
	}

	#endregion

	#region ToolCutter

	/// <summary>
	/// WTEntity class for ToolCutters that are from the Tools table
	/// Overrides NonMetric to negate the stored value
	/// </summary>
	[DBTable("Tools", KeyName="Nr")]
	public class ToolCutter : Cutter
	{

		#region Tool cutter specific fields
		[DBFieldBool]
		public override bool NonMetric
		{
			// The stored flag is inverted, so a stored true reads as metric.
			get { return !base.NonMetric; }
			set { base.NonMetric = !value; }
		}
		#endregion


		public ToolCutter()
			: base()
		{
		}

		public ToolCutter(WTDataProvider _wtdp, long _activeNr)
			: base(_wtdp, _activeNr)
		{
		}

		#region Tool cutter specific methods

		/// <summary>
		/// Aux method to generate the meta descriptor for this entity
		/// </summary>
		protected override WTDataBoundMetaDescriptor GetDBMetaInstance(WTDataProvider wtdp)
		{
			return new ToolCutterMetaDescriptor(wtdp);
		}

		public class ToolCutterMetaDescriptor : WTDataBoundMetaDescriptor
		{

			public ToolCutterMetaDescriptor(WTDataProvider wtdp)
				: base(wtdp)
		{
		}

			public override string GetSelectQuery()
			{
				// The tool's fields are combined with ZMin from its name-giving part; when several
				// such parts exist, the one with the highest position wins.
				return "SELECT TOP 1 Tools.NonMetric, Tools.CWidth, Tools.MaskNr, Tools.DMC, Tools.Teeth, Parts.ZMin, " +
					"Tools.Nr AS Nr FROM Tools RIGHT JOIN (Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID) " +
					"ON Tools.Nr = ToolParts.ToolNr " +
					"WHERE Tools.Nr=@Nr AND Parts.NameGiving " +
					"ORDER BY ToolParts.Pos DESC;";
			}

			protected internal override string[] GetSelectParamNames()
			{
				return new string[] { "Nr" };
			}

		}

		#endregion

	}

	#endregion

}
