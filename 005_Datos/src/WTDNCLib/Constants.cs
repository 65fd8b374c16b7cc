using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591
namespace WTDNCLib {
	/// <summary>
	/// Same values as WTDNCResponse and WTDNCSettings in Datos.WTNT.Util; change them together.
	/// </summary>
	[ComVisible(true), Guid("4FA7AFB4-9F19-4D4D-B1CE-38602E3F91BC")]
	public abstract class Constants {
        #region consts
		//
		// Response types in DNC OLE(also known as the DONE messages event ids)
		//
		public const short dncFileLoadDone = 2;
		/// <summary>
		/// Response codes are the ids carried by the done events; 8 and 9 are not used.
		/// </summary>
		public const short dncFileSaveDone = 3;
		public const short dncReceiveDone = 4;
		public const short dncSendDone = 5;
		public const short dncEditDone = 6;
		public const short dncClearDone = 7;
		public const short dncEditActivatedDone = 10;
		public const short editFileSaved = 11;
        
		//
		// Flags for DNC editors (parameters for "ConfigureEditor" method)
		//
		public const short dncSettingsMachine = 100;
		/// <summary>
		/// Passed to ConfigureEditor to choose which settings to configure.
		/// </summary>
		public const short dncSettingsEditor = 101;
        #endregion
	}
}
#pragma warning restore 1591
