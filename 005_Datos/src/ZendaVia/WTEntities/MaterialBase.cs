/*
 * Maps the Materials table, keyed by Nr, with description, quality, StNr and a material class
 * number. An int view of that class number is added for callers that work with int ids.
 * GetInstance returns an unloaded instance bound to a provider.
 */
using System;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	[DBTable("Materials", KeyName = "Nr")]
	public class MaterialBase : WTEntity
	{
		//Field: Description
		private string _Description;
		[DBFieldString]
		public string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}

		//Field: Quality
		private string _Quality;
		[DBFieldString]
		public string Quality
		{
			get { return _Quality; }
			set { _Quality = value; }
		}

		//Field: StNr
		private string _StNr;
		[DBFieldString]
		public String StNr
		{
			get { return _StNr; }
			set { _StNr = value; }
		}

		//Field: MatClassNr
		private long _MatClassNr;
		[DBFieldLong]
		public long MatClassNr
		{
			get { return _MatClassNr; }
			set { _MatClassNr = value; }
		}
		public int MatClassNrAsInt
		{
			// Convert.ToInt32 throws OverflowException if the stored long is outside the int
			// range. The setter widens the value back to long without loss.
			get { return Convert.ToInt32(MatClassNr); }
			set { MatClassNr = value; }
		}

		public MaterialBase()
		{
		}
		public MaterialBase(WTDataProvider _wtdp)
			: base(_wtdp)
		{
		}
		public MaterialBase(WTDataProvider _wtdp, long _activeNr)
			: base(_wtdp, _activeNr)
		{
		}
		public static MaterialBase GetInstance (WTDataProvider wtdp)
		{
			return new MaterialBase(wtdp);
		}

		public override string ToString()
		{
			// The format string prints the description under its own label text.
			return string.Format(
				"{0} instance: Nr={1}, MatClassNr={2}, Quality='{3}', StNr={4}, Decsription='{5}'",
				GetType().Name, this.Nr, this.MatClassNr, this.Quality, this.StNr, this.Description);
		}
	}
}
