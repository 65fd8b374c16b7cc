/*
 * Declares COM interop interfaces for driving the ADOX catalog component from .NET. They cover a
 * catalog that creates a database from a connection string and reads or sets object owners, plain
 * and appendable collections, groups and users with permission calls, and views with their
 * command. Every member is marked InternalCall with Runtime code type, so it has no body: the
 * runtime forwards each call to the COM object behind the interface. Arguments are marshalled as
 * BSTR, VARIANT, IDispatch or interface pointers, as each attribute states. Columns, groups,
 * tables and users each take a Catalog object through a let_ParentCatalog call.
 */
namespace ADOX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using System;
    using System.Collections;
    /// <summary>
    /// ComImport binds this interface to the COM interface with the given GUID. Casting a COM
    /// object to it runs a QueryInterface for that GUID, and the cast throws InvalidCastException
    /// if the object does not implement it. Members of such an interface reach native methods by
    /// their declaration order, so reordering or inserting members changes which native method each
    /// call lands on.
    /// </summary>
    [ComImport, Guid("00000603-0000-0010-8000-00AA006D2EA4"), DefaultMember("Tables"), TypeLibType((short) 0x10C0), ComVisible(true)]
    public interface _Catalog
    {
        /// <summary>
        /// The value is marshalled as a VARIANT, so any object the VARIANT marshaller accepts can
        /// be passed, a string as well as a COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void let_ActiveConnection([In, MarshalAs(UnmanagedType.Struct)] object pVal);
        /// <summary>
        /// The connect string goes out as a BSTR, and the result comes back as a VARIANT boxed in
        /// object, so callers must cast it to whatever they expect.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Create([In, MarshalAs(UnmanagedType.BStr)] string ConnectString);
        /// <summary>
        /// ObjectTypeId is optional and marshalled as a VARIANT; ObjectName and the returned owner
        /// name both travel as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetObjectOwner([In, MarshalAs(UnmanagedType.BStr)] string ObjectName, [In] ObjectTypeEnum ObjectType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ObjectTypeId);
        /// <summary>
        /// Takes the same parameters as GetObjectOwner, plus the new owner's user name as a BSTR
        /// inserted before the optional ObjectTypeId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        void SetObjectOwner([In, MarshalAs(UnmanagedType.BStr)] string ObjectName, [In] ObjectTypeEnum ObjectType, [In, MarshalAs(UnmanagedType.BStr)] string UserName, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ObjectTypeId);
    }

    /// <summary>
    /// Extends IEnumerable so that foreach works directly on any collection cast to this interface.
    /// </summary>
    [Guid("00000512-0000-0010-8000-00AA006D2EA4"), TypeLibType((short) 0x10C0), ComImport, ComVisible(true)]
    public interface _Collection : IEnumerable
    {
        [DispId(1610743808)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743808)] get; }
        /// <summary>
        /// DispId -4 is the standard COM enumerator id, and the custom marshaler wraps the
        /// IEnumVARIANT it returns as a .NET IEnumerator. The marshaler is named by its full
        /// assembly name, so the call fails if that assembly cannot be loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FRestricted), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
        /// <summary>
        /// Takes and returns nothing; any effect of the call is visible only through later reads of
        /// the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743810)]
        void Refresh();
    }
    [ComImport, DefaultMember("Name"), TypeLibType((short) 0x10C0), Guid("0000061C-0000-0010-8000-00AA006D2EA4"), ComVisible(true)]
    public interface _Column
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        void let_ParentCatalog([In, MarshalAs(UnmanagedType.Interface)] Catalog ppvObject);
    }

    /// <summary>
    /// Repeats Count, GetEnumerator and Refresh from _Collection because a .NET base interface does
    /// not supply slots to an imported derived interface. The base members must come first, in the
    /// base's order, before Append and Delete.
    /// </summary>
    [Guid("00000513-0000-0010-8000-00AA006D2EA4"), TypeLibType((short) 0x10C0), ComImport, ComVisible(true)]
    public interface _DynaCollection : _Collection, IEnumerable
    {
        [DispId(1610743808)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743808)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FRestricted), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743810)]
        void Refresh();
        /// <summary>
        /// The appended object is marshalled as IDispatch, so it must be a COM object that exposes
        /// IDispatch.
        /// </summary>
        [DispId(1610809344), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Append([In, MarshalAs(UnmanagedType.IDispatch)] object Object);
        /// <summary>
        /// The item is passed as a VARIANT, so any value the marshaller can put in a VARIANT can
        /// identify the entry to delete.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809345)]
        void Delete([In, MarshalAs(UnmanagedType.Struct)] object Item);
    }

    /// <summary>
    /// Lists the two _Group25 members again, with the same DispIds 2 and 3, ahead of its own
    /// let_ParentCatalog, for the same slot-order reason as _DynaCollection.
    /// </summary>
    [ComImport, DefaultMember("Name"), Guid("00000628-0000-0010-8000-00AA006D2EA4"), TypeLibType((short) 0x10C0), ComVisible(true)]
    public interface _Group : _Group25
    {
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        RightsEnum GetPermissions([In, MarshalAs(UnmanagedType.Struct)] object Name, [In] ObjectTypeEnum ObjectType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ObjectTypeId);
        /// <summary>
        /// When Inherit is omitted, DefaultParameterValue supplies adInheritNone. ObjectTypeId may
        /// also be left out, while Name, ObjectType, Action and Rights are required.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void SetPermissions([In, MarshalAs(UnmanagedType.Struct)] object Name, [In] ObjectTypeEnum ObjectType, [In] ActionEnum Action, [In] RightsEnum Rights, [In, Optional, DefaultParameterValue(InheritTypeEnum.adInheritNone)] InheritTypeEnum Inherit, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ObjectTypeId);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void let_ParentCatalog([In, MarshalAs(UnmanagedType.Interface)] Catalog ppvObject);
    }

    /// <summary>
    /// Holds only the permission pair, and _Group builds on it.
    /// </summary>
    [ComImport, Guid("00000616-0000-0010-8000-00AA006D2EA4"), DefaultMember("Name"), TypeLibType((short) 0x10D0), ComVisible(true)]
    public interface _Group25
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        RightsEnum GetPermissions([In, MarshalAs(UnmanagedType.Struct)] object Name, [In] ObjectTypeEnum ObjectType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ObjectTypeId);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetPermissions([In, MarshalAs(UnmanagedType.Struct)] object Name, [In] ObjectTypeEnum ObjectType, [In] ActionEnum Action, [In] RightsEnum Rights, [In, Optional, DefaultParameterValue(InheritTypeEnum.adInheritNone)] InheritTypeEnum Inherit, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ObjectTypeId);
    }

    [ComImport, DefaultMember("Columns"), Guid("00000610-0000-0010-8000-00AA006D2EA4"), TypeLibType((short) 0x10C0), ComVisible(true)]
    public interface _Table
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        void let_ParentCatalog([In, MarshalAs(UnmanagedType.Interface)] Catalog ppvObject);
    }

    /// <summary>
    /// Repeats every _User25 member in the same order and with the same DispIds, then adds
    /// let_ParentCatalog as the last slot.
    /// </summary>
    [DefaultMember("Name"), Guid("00000627-0000-0010-8000-00AA006D2EA4"), TypeLibType((short) 0x10C0), ComImport, ComVisible(true)]
    public interface _User : _User25
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        RightsEnum GetPermissions([In, MarshalAs(UnmanagedType.Struct)] object Name, [In] ObjectTypeEnum ObjectType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ObjectTypeId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void SetPermissions([In, MarshalAs(UnmanagedType.Struct)] object Name, [In] ObjectTypeEnum ObjectType, [In] ActionEnum Action, [In] RightsEnum Rights, [In, Optional, DefaultParameterValue(InheritTypeEnum.adInheritNone)] InheritTypeEnum Inherit, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ObjectTypeId);
        /// <summary>
        /// Both passwords go out as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void ChangePassword([In, MarshalAs(UnmanagedType.BStr)] string OldPassword, [In, MarshalAs(UnmanagedType.BStr)] string NewPassword);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        void let_ParentCatalog([In, MarshalAs(UnmanagedType.Interface)] Catalog ppvObject);
    }
    /// <summary>
    /// Holds the permission pair and ChangePassword, and _User builds on it.
    /// </summary>
    [ComImport, TypeLibType((short) 0x10C0), Guid("00000619-0000-0010-8000-00AA006D2EA4"), DefaultMember("Name"), ComVisible(true)]
    public interface _User25
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        RightsEnum GetPermissions([In, MarshalAs(UnmanagedType.Struct)] object Name, [In] ObjectTypeEnum ObjectType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ObjectTypeId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void SetPermissions([In, MarshalAs(UnmanagedType.Struct)] object Name, [In] ObjectTypeEnum ObjectType, [In] ActionEnum Action, [In] RightsEnum Rights, [In, Optional, DefaultParameterValue(InheritTypeEnum.adInheritNone)] InheritTypeEnum Inherit, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ObjectTypeId);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ChangePassword([In, MarshalAs(UnmanagedType.BStr)] string OldPassword, [In, MarshalAs(UnmanagedType.BStr)] string NewPassword);
    }

    /// <summary>
    /// DefaultMember("Command") together with DispId 0 on Command makes Command the value that
    /// late-bound callers get when they use a View without naming a member.
    /// </summary>
    [ComImport, TypeLibType((short) 0x10C0), DefaultMember("Command"), Guid("00000613-0000-0010-8000-00AA006D2EA4"), ComVisible(true)]
    public interface View
    {
        object Command
        {
            // The getter returns a VARIANT boxed in object.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            // The setter marshals its value as IDispatch, so only a COM object can be assigned.
            // let_Command below uses the same DispId 0 but takes a VARIANT.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
        void let_Command([In, MarshalAs(UnmanagedType.Struct)] object pVal);
        /// <summary>
        /// Name is read-only here; this interface has no setter for it.
        /// </summary>
        [DispId(1)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// DateCreated and DateModified come back as VARIANTs boxed in object, so callers must cast
        /// or convert them before use.
        /// </summary>
        [DispId(2)]
        object DateCreated
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(3)]
        object DateModified
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }

    /// <summary>
    /// The new modifiers hide _Collection's Count, GetEnumerator and Refresh while keeping them
    /// first in slot order, ahead of the indexer, Append and Delete.
    /// </summary>
    [Guid("00000614-0000-0010-8000-00AA006D2EA4"), ComImport, TypeLibType((short) 0x10C0), ComVisible(true)]
    public interface Views : _Collection, IEnumerable
    {
        [DispId(1610743808)]
        new int Count { [DispId(1610743808), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(-4), TypeLibFunc((short) 1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        [DispId(1610743810), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void Refresh();
        /// <summary>
        /// DispId 0 makes this indexer the collection's default member. The key is marshalled as a
        /// VARIANT, and the result comes back as a View interface pointer.
        /// </summary>
        [DispId(0)]
        View this[[In, MarshalAs(UnmanagedType.Struct)] object Item]
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// The name goes out as a BSTR and the command as IDispatch, so the command must be a COM
        /// object.
        /// </summary>
        [DispId(1610809345), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Append([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.IDispatch)] object Command);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809346)]
        void Delete([In, MarshalAs(UnmanagedType.Struct)] object Item);
    }
}
