/*
 * Maps the NCTextFile table, keyed by Nr, to an entity holding an integer number and one text
 * line.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
	[DBTable("NCTextFile", KeyName = "Nr")]
	public class NCTextFile : WTDataBoundWithNumNoAutoKey
	{
		public NCTextFile()
		{ }
		public NCTextFile(WTDataProvider _wtdp)
			: base(_wtdp)
		{ }

		#region DB Properties
		[DBFieldInt]
		public int Nr { get; set; }

		[DBFieldString]
		public string TextLine { get; set; }
		#endregion
	}
}
