/*
 * Adds national standard designation strings and a User column to the base material fields.
 * GetInstance hides the base factory so callers get a Material. ToString extends the base text
 * with the AFNOR value.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	public class Material : MaterialBase
	{
		#region DIN - AFNOR - BS etc...
		//Field: DIN
		private string _DIN;
		[DBFieldString]
		public string DIN
		{
			get { return _DIN; }
			set { _DIN = value; }
		}

		//Field: AFNOR
		private string _AFNOR;
		[DBFieldString]
		public string AFNOR
		{
			get { return _AFNOR; }
			set { _AFNOR = value; }
		}

		//Field: BS
		private string _BS;
		[DBFieldString]
		public string BS
		{
			get { return _BS; }
			set { _BS = value; }
		}

		//Field: UNI
		private string _UNI;
		[DBFieldString]
		public string UNI
		{
			get { return _UNI; }
			set { _UNI = value; }
		}

		//Field: JIS
		private string _JIS;
		[DBFieldString]
		public string JIS
		{
			get { return _JIS; }
			set { _JIS = value; }
		}

		//Field: SS
		private string _SS;
		[DBFieldString]
		public string SS
		{
			get { return _SS; }
			set { _SS = value; }
		}

		//Field: GOST
		private string _GOST;
		[DBFieldString]
		public string GOST
		{
			get { return _GOST; }
			set { _GOST = value; }
		}

		//Field: UNS
		private string _UNS;
		[DBFieldString]
		public string UNS
		{
			get { return _UNS; }
			set { _UNS = value; }
		}

		//Field: USA
		private string _USA;
		[DBFieldString]
		public string USA
		{
			get { return _USA; }
			set { _USA = value; }
		}
		#endregion

		//Field: User
		private string _User;
		/// <summary>
		/// The column name is bracketed because User is a reserved word in SQL Server.
		/// </summary>
		[DBFieldString(DBFieldName = "[User]")]
		public string User
		{
			get { return _User; }
			set { _User = value; }
		}


		public Material()
		{
		}
		public Material(WTDataProvider _wtdp) : base(_wtdp)
		{
		}
		public Material(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr)
		{
		}
		/// <summary>
		/// The new modifier hides MaterialBase.GetInstance, so Material.GetInstance returns the
		/// derived type. A call through MaterialBase still returns a base instance.
		/// </summary>
		public new static Material GetInstance(WTDataProvider wtdp)
		{
			return new Material(wtdp);
		}

		public override string ToString()
		{
			// Only AFNOR is appended; the other designations are left out of the text.
			return
				base.ToString()
				+ string.Format(", AFNOR='{0}'", AFNOR);
		}
	}
}
