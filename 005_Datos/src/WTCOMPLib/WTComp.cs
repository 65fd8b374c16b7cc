/*
 * Declares the COM interop surface of a component library: action-kind and display-flag enums,
 * dual interfaces for an action, the main component and a keyed collection, their creatable
 * classes, and a progress event interface. None of the methods has a managed body. Calls go
 * through the runtime's COM interop, with object parameters marshaled as VARIANT and string
 * parameters as BSTR. Each class carries a Guid that is its CLSID, so constructing it activates
 * the registered COM object. Its DispIds match its interface, so late-bound and early-bound
 * callers reach the same member. Each tag-prefixed enum and its plain-named twin hold the same
 * numbers, so a value cast between them keeps its number.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace WTCOMPLib
{
	
	/// <summary>
	/// Action kinds are numbered from 1 upward in declaration order, so wtaDXFExport is 2, wtaTool
	/// is 4 and wtaExternal is 17; zero is not a member.
	/// </summary>
	[ComVisible(true)]
	public enum tagWTCompActionType
	{
		wtaDXFImport = 1,
		wtaDXFExport,
		wtaShapeFilter,
		wtaTool,
		wtaConfigIniLoad,
		wtaInformation,
		wtaGeneralConfig,
		wtaImageImport,
		wtaImageExport,
		wtaModule,
		wtaLicense,
		wtaBLOBInfo,
		wtaImageStreamExport,
		wtaClipboard,
		wtaBinaryStream,
		wtaConfig,
		wtaExternal,
		/// <summary>
		/// wtaLast aliases the final member (17), so a loop from wtaDXFImport to wtaLast visits all
		/// 17 kinds. A kind added after wtaExternal must move this alias too, or range checks built
		/// on it will miss the new kind.
		/// </summary>
		wtaLast = wtaExternal
	}

	/// <summary>
	/// Two independent flag groups share bit values: the display flags use 1, 2 and 4, and the
	/// interaction flags reuse 1 and 2. One int cannot tell Zoomed from NoPopUpMenu, so each group
	/// needs its own field, and ToString on 1 or 2 may return either name.
	/// </summary>
	[ComVisible(true)]
	public enum tagWTCompConfig_DisplayFlags
	{
		wtcActiveXDisplay_Zoomed = 1,
		wtcActiveXDisplay_Stretched = 2,
		wtcActiveXDisplay_NoFrame = 4,
		wtcInteraction_NoPopUpMenu = 1,
		wtcInteraction_ChangesNotAllowed = 2
	}

	/// <summary>
	/// Mirrors tagWTCompActionType member for member, so a cast in either direction keeps the
	/// number; for example, wtaTool is 4 in both.
	/// </summary>
	[ComVisible(true)]
	public enum WTCompActionType
	{
		wtaDXFImport = tagWTCompActionType.wtaDXFImport,
		wtaDXFExport = tagWTCompActionType.wtaDXFExport,
		wtaShapeFilter = tagWTCompActionType.wtaShapeFilter,
		wtaTool = tagWTCompActionType.wtaTool,
		wtaConfigIniLoad = tagWTCompActionType.wtaConfigIniLoad,
		wtaInformation = tagWTCompActionType.wtaInformation,
		wtaGeneralConfig = tagWTCompActionType.wtaGeneralConfig,
		wtaImageImport = tagWTCompActionType.wtaImageImport,
		wtaImageExport = tagWTCompActionType.wtaImageExport,
		wtaModule = tagWTCompActionType.wtaModule,
		wtaLicense = tagWTCompActionType.wtaLicense,
		wtaBLOBInfo = tagWTCompActionType.wtaBLOBInfo,
		wtaImageStreamExport = tagWTCompActionType.wtaImageStreamExport,
		wtaClipboard = tagWTCompActionType.wtaClipboard,
		wtaBinaryStream = tagWTCompActionType.wtaBinaryStream,
		wtaConfig = tagWTCompActionType.wtaConfig,
		wtaExternal = tagWTCompActionType.wtaExternal,
		wtaLast = tagWTCompActionType.wtaLast
	}

	/// <summary>
	/// Mirrors tagWTCompConfig_DisplayFlags value for value, including the overlap of 1 and 2
	/// between the display and interaction groups.
	/// </summary>
	[ComVisible(true)]
	public enum DefaultViewConfig_DisplayFlags
	{
		wtcActiveXDisplay_Zoomed = tagWTCompConfig_DisplayFlags.wtcActiveXDisplay_Zoomed,
		wtcActiveXDisplay_Stretched = tagWTCompConfig_DisplayFlags.wtcActiveXDisplay_Stretched,
		wtcActiveXDisplay_NoFrame = tagWTCompConfig_DisplayFlags.wtcActiveXDisplay_NoFrame,
		wtcInteraction_NoPopUpMenu = tagWTCompConfig_DisplayFlags.wtcInteraction_NoPopUpMenu,
		wtcInteraction_ChangesNotAllowed = tagWTCompConfig_DisplayFlags.wtcInteraction_ChangesNotAllowed
	}

	/// <summary>
	/// Dual interface of a single action: type and getType carry the action kind, set and get
	/// exchange attributes addressed by name, and run takes a context object. DispIds 1 to 7 are
	/// the numbers late-bound callers dispatch on, so they must not be renumbered.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), ComVisible(true), Guid("17E7F473-795F-4E36-8E0B-0AEF28223D50")]
	public interface IWTComp_Action
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void type([In, MarshalAs(UnmanagedType.Struct)] object actionType);
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object getType();
		/// <summary>
		/// The attribute name travels as a BSTR and the value as a VARIANT, so this declaration
		/// puts no limit on names or value types; the COM object decides what it accepts.
		/// </summary>
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void @set([In, MarshalAs(UnmanagedType.BStr)] string attributeName, [In, MarshalAs(UnmanagedType.Struct)] object value);
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object @get([In, MarshalAs(UnmanagedType.BStr)] string attributeName);
		/// <summary>
		/// Because of Optional, C# callers may leave out type; the runtime then passes
		/// Type.Missing, which COM receives as a missing argument.
		/// </summary>
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void help([In, Optional, MarshalAs(UnmanagedType.Struct)] object type);
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void run([In, MarshalAs(UnmanagedType.Struct)] object context);
		/// <summary>
		/// The TypeLibFunc flag 0x40 marks the method hidden, so type-library browsers do not list
		/// it, though it remains callable.
		/// </summary>
		[DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
		void callBackFromAnotherProcess([MarshalAs(UnmanagedType.Struct)] object context);
	}

	/// <summary>
	/// Creatable class whose Guid is the CLSID, so new WTComp_ActionClass() activates the
	/// registered COM object; its extern members forward to that object under the same DispIds as
	/// IWTComp_Action.
	/// </summary>
	[ComImport, Guid("124ED4F8-8057-4DC8-8185-772AB6976794"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), ComVisible(true)]
	public class WTComp_ActionClass : IWTComp_Action, WTComp_Action
	{
		// Public methods
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void type([In, MarshalAs(UnmanagedType.Struct)] object actionType);
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object getType();
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void @set([In, MarshalAs(UnmanagedType.BStr)] string attributeName, [In, MarshalAs(UnmanagedType.Struct)] object value);
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object @get([In, MarshalAs(UnmanagedType.BStr)] string attributeName);
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void help([In, Optional, MarshalAs(UnmanagedType.Struct)] object type);
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void run([In, MarshalAs(UnmanagedType.Struct)] object context);
		[DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
		public virtual extern void callBackFromAnotherProcess([MarshalAs(UnmanagedType.Struct)] object context);
	}

	/// <summary>
	/// Main component interface covering window display, BLOB input, clipboard export, dirty-state
	/// calls and drawing or picture checks. DispIds run 2 to 4 and then 0x3e8 to 0x3ed (1000 to
	/// 1005). Late-bound calls bind to these numbers, so they must stay as declared.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), Guid("4AE14D32-CF0E-11D3-88A5-C2FF83000000"), ComVisible(true)]
	public interface IWTComp
	{
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void showMainWindow([In, Optional, MarshalAs(UnmanagedType.Struct)] object modal);
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void putBLOB([In, MarshalAs(UnmanagedType.Struct)] object data);
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
		void run([In, MarshalAs(UnmanagedType.Struct)] object data);
		/// <summary>
		/// getHandle, like run, carries the hidden flag 0x40; unlike the other members it takes a
		/// plain int instead of a VARIANT.
		/// </summary>
		[DispId(0x3e8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object getHandle([In] int typeID);
		[DispId(0x3e9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void exportClipboard([In, Optional, MarshalAs(UnmanagedType.Struct)] object tag);
		[DispId(0x3ea), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		bool isDirty();
		[DispId(0x3eb), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void markAsChanged([In] bool changed);
		[DispId(0x3ec), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		bool isDrawing();
		[DispId(0x3ed), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		bool isPicture();
	}
	/// <summary>
	/// ComSourceInterfaces names _IWTCompEvents as the event source. The name ends in \0 because
	/// the attribute takes a null-separated list of interface names. Event subscriptions on this
	/// class are wired to that dispatch interface, so progressInfo calls from the component reach
	/// managed handlers.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("WTCOMPLib._IWTCompEvents\0"), Guid("4AE14D33-CF0E-11D3-88A5-C2FF83000000"), ComVisible(true)]
	public class WTCompClass : IWTComp, WTComp, _IWTCompEvents_Event
	{
		// Public methods
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void showMainWindow([In, Optional, MarshalAs(UnmanagedType.Struct)] object modal);
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void putBLOB([In, MarshalAs(UnmanagedType.Struct)] object data);
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
		public virtual extern void run([In, MarshalAs(UnmanagedType.Struct)] object data);
		[DispId(0x3e8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object getHandle([In] int typeID);
		[DispId(0x3e9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void exportClipboard([In, Optional, MarshalAs(UnmanagedType.Struct)] object tag);
		[DispId(0x3ea), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern bool isDirty();
		[DispId(0x3eb), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void markAsChanged([In] bool changed);
		[DispId(0x3ec), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern bool isDrawing();
		[DispId(0x3ed), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern bool isPicture();
	}

	/// <summary>
	/// Keyed collection interface; FNonExtensible declares that the object exposes no dispatch
	/// members beyond those listed here.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible), Guid("C8BDDA5E-E1C8-4C17-A587-7BAF4C188163"), ComVisible(true)]
	public interface IWTComp_Collection : IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard new-enum id. The custom marshaler wraps the COM IEnumVARIANT
		/// as an IEnumerator so that foreach works, and new replaces IEnumerable.GetEnumerator with
		/// this marshaled version.
		/// </summary>
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
		/// <summary>
		/// v is passed by ref as a VARIANT, so the COM object may write a value back into the
		/// caller's variable.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void @add([MarshalAs(UnmanagedType.BStr)] string key, [MarshalAs(UnmanagedType.Struct)] ref object v);
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void clear();
	}
	/// <summary>
	/// Creatable collection class with the same DispIds as IWTComp_Collection, including -4 for
	/// enumeration.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("59A63BB0-D406-47B9-8813-D6E34E22733C"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
	public class WTComp_CollectionClass : IWTComp_Collection, WTComp_Collection, IEnumerable
	{
		// Public methods
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void @add([MarshalAs(UnmanagedType.BStr)] string key, [MarshalAs(UnmanagedType.Struct)] ref object v);
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void clear();
	}
	/// <summary>
	/// Dispatch-only event interface that the component calls into; the three ints arrive in id,
	/// pos, total order under DispId 1.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("4AE14D34-CF0E-11D3-88A5-C2FF83000000"), TypeLibType(TypeLibTypeFlags.FDispatchable), ComVisible(true)]
	public interface _IWTCompEvents
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void progressInfo([In] int id, [In] int pos, [In] int total);
	}

	/// <summary>
	/// Handler signature matching _IWTCompEvents.progressInfo. ComVisible(false) keeps it out of
	/// the COM type library, while its parameter order must stay id, pos, total.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IWTCompEvents_progressInfoEventHandler([In] int id, [In] int pos, [In] int total);
#pragma warning restore 1591
}
