/*
 * Exposes a COM ActiveX control to .NET through interop types. WTDNCClass maps each method by
 * dispatch ID onto the control; BufferNew returns an int ID that the buffer methods, BufferClose
 * included, take as dwID. The control reports back through the _IWTDNCEvents dispatch interface,
 * whose five callbacks each carry a dwCmdID, and the matching delegate types let managed handlers
 * subscribe to them through the class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WTDNCLib
{
    /// <summary>
    /// A dispatch-only source interface: the control calls these methods through IDispatch::Invoke
    /// by DispId, so the DispId values, not the names or declaration order, must match the
    /// control's type library.
    /// </summary>
    [ComImport, Guid("AEF238AA-8E25-4C29-8B66-961CFCCA4E77"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IWTDNCEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void OnAbort(int dwCmdID);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void OnError(int dwCmdID, int dwErrorNr, [MarshalAs(UnmanagedType.BStr)] string strError);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void OnTimer(int dwCmdID, int dwBytesDone, int dwLinesDone);

        /// <summary>
        /// objInfo arrives as a COM object used through IDispatch, for example via dynamic.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void OnDone(int dwCmdID, short wCmdType, [MarshalAs(UnmanagedType.IDispatch)] object objInfo);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void OnEditor(int dwCmdID, short wCmdType, [MarshalAs(UnmanagedType.IDispatch)] object objInfo);
    }

    /// <summary>
    /// Each delegate repeats one event method's parameters exactly, so a handler written for it has
    /// the shape the event sink calls.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IWTDNCEvents_OnAbortEventHandler(int dwCmdID);

    [ComVisible(false)]
    public delegate void _IWTDNCEvents_OnDoneEventHandler(int dwCmdID, short wCmdType, [MarshalAs(UnmanagedType.IDispatch)] object objInfo);

    [ComVisible(false)]
    public delegate void _IWTDNCEvents_OnEditorEventHandler(int dwCmdID, short wCmdType, [MarshalAs(UnmanagedType.IDispatch)] object objInfo);

    [ComVisible(false)]
    public delegate void _IWTDNCEvents_OnErrorEventHandler(int dwCmdID, int dwErrorNr, [MarshalAs(UnmanagedType.BStr)] string strError);

    [ComVisible(false)]
    public delegate void _IWTDNCEvents_OnTimerEventHandler(int dwCmdID, int dwBytesDone, int dwLinesDone);

    /// <summary>
    /// ComImport with this Guid makes new WTDNCClass() create the COM object by that CLSID, which
    /// throws COMException when the class is not registered; ComSourceInterfaces ties its events to
    /// _IWTDNCEvents.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl), ComVisible(true), Guid("B7B1D58D-E149-4DC9-89B7-4E3DB9784526"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("WTDNCLib._IWTDNCEvents")]
    public class WTDNCClass : IWTDNC, WTDNC, _IWTDNCEvents_Event
    {
        /// <summary>
        /// Extern InternalCall members have no managed body: the runtime forwards each call to the
        /// COM object. DispId -552 is the standard dispatch ID of an ActiveX About box.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-552)]
        public virtual extern void AboutBox();

        /// <summary>
        /// The returned int is the buffer handle; pass it as dwID to the other buffer calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern int BufferNew();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        public virtual extern void BufferClose(int dwID);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        public virtual extern void AbortCommand(int dwID);

        /// <summary>
        /// Struct marshaling returns a VARIANT as a boxed object, so callers check its runtime type
        /// before casting; IsModified, IsSettingsModified and GetSettings return the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)][return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CanClose();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        public virtual extern void Clear(int dwID);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(28)]
        public virtual extern void Compare(int dwID);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(29)]
        public virtual extern void CompareWithFile(int dwID, [MarshalAs(UnmanagedType.BStr)] string strFilename);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        public virtual extern void CloseDebugWindow();

        /// <summary>
        /// The last two parameters are Optional objects passed as VARIANTs; C# callers may omit
        /// them, and the compiler then supplies Type.Missing, which COM receives as an argument not
        /// given.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(24)]
        public virtual extern void AddFileExtInfo([MarshalAs(UnmanagedType.BStr)] string strFileExtension, [MarshalAs(UnmanagedType.BStr)] string strDescription, [MarshalAs(UnmanagedType.BStr)] string strDefaultPath, [In, Optional, MarshalAs(UnmanagedType.Struct)] object strEOL, [In, Optional, MarshalAs(UnmanagedType.Struct)] object bDefaultExtension);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        public virtual extern void Edit(int dwID);

        /// <summary>
        /// wType is a short, so members of the short-based WTDNCSettings enum convert to it with a
        /// plain cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
        public virtual extern void ExportSettings(short wType, [MarshalAs(UnmanagedType.BStr)] string strFilename);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(22)][return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object getCOMInterface();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(16)][return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetSettings(short wType);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        public virtual extern void LoadFile(int dwID, [MarshalAs(UnmanagedType.BStr)] string strFilename);

        /// <summary>
        /// Returns an IDispatch object for a buffer dwID, used through late binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(21)][return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object MapBufferIDtoObj(int dwID);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)][return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object IsModified([In] int dwID);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(18)][return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object IsSettingsModified(short wType);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        public virtual extern void ImportSettings([MarshalAs(UnmanagedType.BStr)] string strFilename);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern void Send(int dwID);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(23)]
        public virtual extern void SendFromFile(int dwID, [MarshalAs(UnmanagedType.BStr)] string strFilename, int startRow);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        public virtual extern void Read(int dwID);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        public virtual extern void ShowPropertyDialog();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        public virtual extern void ShowDebugWindow();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        public virtual extern void SaveFile(int dwID, [MarshalAs(UnmanagedType.BStr)] string strFilename);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(31)]
        public virtual extern void ReadRawToFile(int dwID, [MarshalAs(UnmanagedType.BStr)] string strFilename);

        /// <summary>
        /// bFlag is marshaled as a VARIANT, so a boxed C# bool arrives as VT_BOOL;
        /// SetBufferReadOnly takes its flag the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
        public virtual extern void SetAdminRights([MarshalAs(UnmanagedType.Struct)] object bFlag);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
        public virtual extern void SetSettings([MarshalAs(UnmanagedType.Struct)] object vValue);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(27)]
        public virtual extern void SetBufferFilename(int dwID, [MarshalAs(UnmanagedType.BStr)] string strFilename);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(26)]
        public virtual extern void SetBufferReadOnly(int dwID, [MarshalAs(UnmanagedType.Struct)] object bFlag);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(30)]
        public virtual extern void SendRawFromFile(int dwID, [MarshalAs(UnmanagedType.BStr)] string strFilename, int startPos, int length);
    }
}
