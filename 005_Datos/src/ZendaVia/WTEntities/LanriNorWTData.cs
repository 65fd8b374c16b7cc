using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	/// <summary>
	/// The same entity as WTData, mapped to the LanriNor table; the base queries pick up the new
	/// name through TableName.
	/// </summary>
	[DBTable("LanriNor", KeyName="MainVersion")]
	public class LanriNorWTData : WTData
	{
		public LanriNorWTData(WTDataProvider wtdp):base(wtdp)
		{ }
	}
}
