using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Datos.WTNT.Util;
using Datos.WTNT.Util.CommandLineParser;
using WTCOMPLib;
using Datos.ZendaVia.WTEntities;
using Microsoft.Win32;

namespace Datos.ZendaVia
{
	/// <summary>
	/// Numbers are message ids looked up in the language text table, so they must not be
	/// renumbered.
	/// </summary>
	public enum MsgId { 
		ExpertIsNotInstalled = 401, 
		ExRoleAlreadyExists = 403,
		QReallyDeleteRole = 412,
		ExUserAlreadyExists = 450,
		QReallyDeleteUser = 451,
		ExMustNotDeleteUserAdmin = 452,
		ExMustNotDeleteDefaultRole = 453
	};

	/// <summary>
	/// Internal message ids, kept apart from the public MsgId list.
	/// </summary>
	enum MsgIds {
		UserNotFound = 100
	}

	#region ZendaViaMsg  to MsgBox mapping
	//
	// Die strings sind Schlüssel für CMessages xml-TABLE
	//
	public enum ZendaViaMsg {
		/// <summary>
		/// Each trailing comment lists the message box kind and its text parts for that key.
		/// </summary>
		Create = 2,		//Confirm,Create Material?
		CreateEx = 3,	//Create,"Material ",2857,"specified by SAP number [ ",2582,vMaslm," ] do not exist, Create it? ",2740
		Copy = 4,		//Confirm,"Copy Material ",2583," with SAP number"," [ ","]",2740
		Header = 6,		//Question,"What do you want to export?","as Lanuage file (language.lng, dexface.dbb)","as Language Message-database",2857,"as separate(low level) Language Message-database"
		Delete = 7,		//Deleting Object,@,ID
		Total = 33		//Confirm,"Really delete?All Materials derived from this created by the expert, and all Classifications underlying to this catalog will be deleted.",2571
	};
	#endregion
}

namespace Datos.ZendaVia.WTEntities
{
	#region VarioSelect
	/// <summary>
	/// Numbers are not contiguous (9, 11 and 12 are unused), so don't assume a dense range.
	/// </summary>
	public enum NCVerb
	{
		None = 0,
		Edit = 1,
		Save = 2,
		Read = 3,
		Send = 4,
		Copy = 5,
		Delete = 6,
		Print = 7,
		Browse = 8,
		Add = 10,
		Rename = 13,
		Special = 14,
		Compare = 15,
        RCChange = 16,
        RCNew = 17
	}
	#endregion
	/// <summary>
	/// Single bits, so several operation types can be or-ed into one value, e.g. Drilling | Milling
	/// gives 0x41.
	/// </summary>
	public enum OperationTypes
	{
		Drilling = 0x01,
		Lathe = 0x02,
		Reaming = 0x04,
		Screw = 0x08,
		Drillout = 0x10,
		Planen = 0x20,
		Milling = 0x40,
		CuttingDrilling = 0x80,
		CuttingMilling = 0x100,
		CuttingMillingWithTeeth = 0x200,
		CuttingRotating = 0x400,
		Cutting = 0x800,
		Roll = 0x1000,
		RollMilling = 0x2000,
		RollInternalExternal = 0x4000
	}

    #region TrackModes
    /// <summary>
    /// None is 0, so a field that was never set means no tracking.
    /// </summary>
    public enum TrackModes
    {
        None = 0,
        ISO = 1,
        FDA = 2
    }
    #endregion

    public enum TrackMethods
    {
        Evaluation = 0,
        Production = 1
    }

	#region RevisionStates
	/// <summary>
	/// Numbers are ordered from unrevisioned through to archive.
	/// </summary>
	public enum RevisionStates {
		Unrevisioned = 0,
		Edit = 1,
		Release = 2,
		Lock = 3,
		Archive = 4
	}
	#endregion

	#region LocationType
	/// <summary>
	/// Numbering starts at 1, so 0 is not a valid location type.
	/// </summary>
	public enum LocationType { 
		Group=1,
		ToolCrib=2,
		Machine=3,
		Stock=4,
		StockSection=5
	}
	#endregion

}
