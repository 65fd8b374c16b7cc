/*
 * Maps the MatClasses table, keyed by Nr, with description, quality and DMC text. GetInstance
 * returns an empty instance bound to a provider. GetMinNr reads the smallest Nr stored in the
 * table.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	[DBTable("MatClasses", KeyName = "Nr")]
	public class MatClass : WTEntity
	{
		//Field: Description
		string _Description;
		[DBFieldString]
		public string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}

		//Field: Quality
		string _Quality;
		[DBFieldString]
		public string Quality
		{
			get { return _Quality; }
			set { _Quality = value; }
		}

		//Field: DMC
		string _DMC;
		[DBFieldString]
		public string DMC
		{
			get { return _DMC; }
			set { _DMC = value; }
		}

		//------------------------------------------------
		public MatClass()
		{
		}
		public MatClass(WTDataProvider _wtdp) : base(_wtdp)
		{
		}
		public MatClass(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr)
		{
		}
		public static MatClass GetInstance(WTDataProvider wtdp)
		{
			// The instance gets only the provider, with no row number, so nothing is loaded yet.
			return new MatClass(wtdp);
		}

		public static int GetMinNr(WTDataProvider wtdp)
		{
			// MIN over the whole table, with no filter, returns the lowest class number.
			using (WTDataSet minDS = wtdp.OpenDataset("SELECT MIN(Nr) AS MinNr FROM MatClasses; "))
			{
				return minDS.GetFieldValueAsInt("MinNr");
			}
		}

		public override string ToString()
		{
			// Prints every mapped field next to the runtime type name.
			return string.Format(
				"{0} instance: Nr={1}, DMC='{2}', Description='{3}', Quality='{4}'",
				GetType().Name, this.Nr, this.DMC, this.Description, this.Quality);
		}
	}
}
