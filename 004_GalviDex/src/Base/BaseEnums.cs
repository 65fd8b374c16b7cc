/*
 * Declares the fixed value sets used across the application: parsing options, data source and
 * connection kinds, registry options and access masks, revision and entity states, startup
 * activity codes, control display modes and command responses. Every type here carries
 * ComVisible(false), which keeps it out of any COM type library built from the assembly. A member
 * with value 0 is what an unassigned field or array element holds, so where one exists it acts as
 * the default, for example ConnectionTypes.MSJet.
 */
using System;
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    /// <summary>
    /// Required, Unique, Multiple and Obsolete are separate bits and may be combined; the other
    /// members are aliases built from them. Example: MultipleUnique is 4 | 2 = 6, so (value &amp;
    /// ArgumentType.Multiple) != 0 holds for it as well as for Multiple and LastOccurenceWins.
    /// </summary>
    [Flags]
    [ComVisible(false)]
    public enum ArgumentType
    {
        Required = 1,
        Unique = 2,
        Multiple = 4,
        /// <summary>
        /// Being 0, AtMostOnce sets no bit: it is what remains when neither Multiple nor Unique is
        /// given, and HasFlag(AtMostOnce) is true for every value.
        /// </summary>
        AtMostOnce = 0,
        LastOccurenceWins = Multiple,
        MultipleUnique = Multiple | Unique,
        Obsolete = 8
    }

    [ComVisible(false)]
    public enum ConnectionTypes
    {
        MSJet = 0,
        ODBC = 1,
        OleDb = 2,
        SQLClient = 3,
        Oracle = 4
    }

    [ComVisible(false)]
    public enum DXFViewConfig
    {
        PicDetail = 0,
        PicDraft1 = 1,
        PicDraft2 = 2,
        PartShape = 3
    }

    [ComVisible(false)]
    public enum DataSourceTypes
    {
        Unknown = 0,
        MSAccess = 1,
        MSSQL = 2
    }

    /// <summary>
    /// Not marked Flags, yet each member is a distinct power of two with the same number as the
    /// like-named member of System.Data.DataRowState, so a cast between the two keeps each name.
    /// </summary>
    [ComVisible(false)]
    public enum EntityState
    {
        Added = 4,
        Unchanged = 2,
        Detached = 1,
        Deleted = 8,
        Modified = 16
    }

    [ComVisible(false)]
    public enum FILE_FORMAT
    {
        Windows = 0,
        Unix = 1
    }

    [ComVisible(false)]
    public enum LogDestination
    {
        Console = 0,
        File = 1,
        RollingFile = 2,
        Stream = 3
    }

    [ComVisible(false)]
    public enum MsgNames
    {
        E_CatFileSelectionFailed = 40,
        W_CatImportMayTakeLongTime = 87,
        S_ListPrice = 202,
        S_PerLastPrice = 203,
        S_PerLastPO = 204,
        S_PurchaseRequisition = 241,
        S_PriceList_PriceUpdate = 338,
        S_PriceUpdate = 339,
        S_ServiceRequisition = 355
    }

    [Flags]
    [ComVisible(false)]
    public enum RegOption
    {
        NonVolatile = 0,
        Volatile = 1,
        CreateLink = 2,
        BackupRestore = 4,
        OpenLink = 8
    }

    [ComVisible(false)]
    public enum RegResult
    {
        CreatedNewKey = 1,
        OpenedExistingKey = 2
    }

    /// <summary>
    /// Bits may be ORed together. WOW64_Res is 0x0100 | 0x0200, the union of both WOW64 bits, and
    /// Read and Execute share one value, so ToString on that value may show either name.
    /// </summary>
    [Flags]
    [ComVisible(false)]
    public enum RegSAM
    {
        QueryValue = 0x0001,
        SetValue = 0x0002,
        CreateSubKey = 0x0004,
        EnumerateSubKeys = 0x0008,
        Notify = 0x0010,
        CreateLink = 0x0020,
        WOW64_32Key = 0x0200,
        WOW64_64Key = 0x0100,
        WOW64_Res = 0x0300,
        Read = 0x20019,
        Write = 0x20006,
        Execute = 0x20019,
        AllAccess = 0xF003F
    }

    [ComVisible(false)]
    public enum RegValueType
    {
        REG_NONE = 0,
        REG_SZ = 1,
        REG_EXPAND_SZ = 2,
        REG_BINARY = 3,
        REG_DWORD = 4,
        /// <summary>
        /// Shares the value 4 with REG_DWORD; the two cannot be told apart at run time, and
        /// ToString on 4 may return either name.
        /// </summary>
        REG_DWORD_LITTLE_ENDIAN = 4,
        REG_DWORD_BIG_ENDIAN = 5,
        REG_LINK = 6,
        REG_MULTI_SZ = 7
    }

    [ComVisible(false)]
    public enum RevisionStates
    {
        Unrevisioned = 0,
        Edit = 1,
        Release = 2,
        Lock = 3,
        Archive = 4
    }

    [ComVisible(false)]
    public enum SelFormatPartSelectGroupEnum
    {
        Details = 0,
        List = 1
    }

    [ComVisible(false)]
    public enum SelectMaterialFormMode
    {
        SelectMaterial = 0,
        SelectClassification = 1
    }

    [ComVisible(false)]
    public enum UpdateMode
    {
        ById = 0,
        TreatIdAsOwnerId = 1,
        UpdateAny = 2
    }

    [ComVisible(false)]
    public enum WTActivities
    {
        WTStartUp = 0,
        WTStartUp_WTDefaultDataProviderInit = 1,
        WTStartUp_WTLangInit = 2,
        WTStartUp_WTDPLang = 3,
        WTStartUp_LoginSplash = 4,
        WTStartUp_LoginSplashInternalProcs = 5,
        WTStartUp_MainForm = 6,
        WTStartUp_InitializeLocalSettings = 7,
        WTStartUp_InitializeAppSettings = 8,
        WTStartUp_SetupSampleDB = 9,
        WTStartUp_GloblWTStartUp = 10,
        WTStartUp_CheckDBSize = 11,
        WTStartUp_CheckCatalog = 12,
        WTStartUp_CheckDatabase = 13,
        WTStartUp_FixLocalPaths = 14,
        WTStartUp_InitAllAppPWDs = 15,
        WTStartUp_WTIDInit = 16,
        WTStartUp_UserIsReady = 17,
        /// <summary>
        /// User-defined activities start at 10000 and 10100, far above the startup steps 0 to 17,
        /// so the two ranges cannot collide.
        /// </summary>
        UserDefined_MainForm = 10000,
        UserDefined_LoginSplash = 10100
    }

    [ComVisible(false)]
    public enum WTCompActiveXDisplay
    {
        wtcAcitveXDisplay_Zoomed = 1,
        wtcActiveXDisplay_Stretched = 2,
        wtcActiveXDisplay_NoFrame = 4
    }

    [ComVisible(false)]
    public enum WTCompOutputFormat
    {
        Jpg = 0,
        Png = 1
    }

    [ComVisible(false)]
    public enum WTCompViewType
    {
        Bitmap = 1,
        DXF1 = 2,
        DXF2 = 3,
        GroupPic = 4,
        PartShape = 5
    }

    [ComVisible(false)]
    public enum WTDNCResponse : short
    {
        ClearDone = 7,
        EditActivatedDone = 10,
        EditDone = 6,
        FileLoadDone = 2,
        FileSaveDone = 3,
        ReceiveDone = 4,
        SendDone = 5,
        EditFileSaved = 11
    }

    [ComVisible(false)]
    public enum WTDNCSettings : short
    {
        Editor = 101,
        Machine = 100
    }

    [ComVisible(false)]
    public enum WTKeyLicense
    {
        Compact = 0,
        CAM = 1,
        Professional = 2
    }

    /// <summary>
    /// Marked Flags, but the members nest: Fail is 1, CriticalError is 3 (1|2) and UserCancel is 7
    /// (1|2|4). HasFlag(Fail) is therefore true for all three, and because Success is 0,
    /// HasFlag(Success) is true for every value; compare with == to tell them apart.
    /// </summary>
    [Flags]
    [ComVisible(false)]
    public enum WTResult
    {
        Success = 0,
        Fail = 1,
        CriticalError = 3,
        UserCancel = 7
    }

    [ComVisible(false)]
    public enum hostApp
    {
        LanriNor = 0,
        WinNC = 1
    }
}
