/*
 * Enumerations for internal server kinds, port direction, server application kinds, file naming,
 * communication source, line-ending format and language-entry comparison.
 */
using System.Runtime.InteropServices;
namespace Datos.ZendaVia.WTEntities {
	#region enums

	public enum INTERNAL_SERVER_TYPE {
		UNDEFINED = 0,
		NC_CODE = 1,
		WZL = 2
	}

	/// <summary>
	/// Backed by short, like COMM_HANDLING, so each value fits a 16-bit field.
	/// </summary>
	public enum PORT_TYPE : short {
		In = 0,
		Out = 1
	}

	public enum SERVER_APP_TYPE {
		Internal = 1,
		OLE = 2,
		External = 3
	}

	public enum FILENAME_TYPE {
		None = 0,
		NCFName = 1,
		Autonum = 2,
		NPMachine = 3
	}

	public enum COMM_HANDLING : short {
		fromBuffer = 0,
		fromFile = 1
	}

	public enum FILE_FORMAT {
		Windows = 0,
		Unix = 1,
	}

	public enum CompareLanguageEntriesBy {
		Key = 0,
		KeyAndContent = 1
	}

	public enum JTNr {
		easy = 1,
		brutto = 2,
		netto = 3,
		full = 4
	}


	#endregion enums

}
