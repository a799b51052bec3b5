/*
 * Declares a managed view of an existing COM object so .NET code can read a content family's
 * descriptive data, reach its related objects, and exchange its definition as XML text. Each
 * member is reached by late binding through IDispatch. The runtime looks up each call by its
 * DispId, converts arguments and results to and from automation types, and wraps any returned
 * interface in a runtime callable wrapper. The interface keeps no state of its own, so every
 * property read is a separate call into the COM object.
 */
namespace Inventor
{
  /// <summary>
  /// ComImport marks the type as defined by the COM server, so casting a COM object to it asks that
  /// object for the GUID below. If that GUID differs from the identifier the server exposes, the
  /// cast fails. The FHidden flags only hide the type and its members from type-library browsers
  /// and IntelliSense-style listings; they do not block calls.
  /// </summary>
  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  [System.Runtime.InteropServices.GuidAttribute("E64E7793-A171-45CD-B92F-17F1D0E9F171")]
  [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
  public interface Family
  {
    /// <summary>
    /// The DispId on each property is repeated on its getter, and the two must agree because
    /// IDispatch routes the call by that number. Member names and declaration order play no part in
    /// dispatch, so editing a DispId silently sends the call to a different member, or to none.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(2130706435)]
    ObjectTypeEnum Type { [System.Runtime.InteropServices.DispIdAttribute(2130706435)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }
    /// <summary>
    /// Interface results arrive as COM interface pointers and are wrapped for managed use. The
    /// object's lifetime then follows the wrapper's reference counting, not this declaration.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(2130706434)]
    ContentCenter Parent { [System.Runtime.InteropServices.DispIdAttribute(2130706434)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
    [System.Runtime.InteropServices.DispIdAttribute(2130706433)]
    Application Application { [System.Runtime.InteropServices.DispIdAttribute(2130706433)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
    /// <summary>
    /// String results are marshalled as BSTR. The runtime copies the returned text into a managed
    /// string and frees the BSTR, so callers never handle that buffer.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50393857)]
    string DisplayName { [System.Runtime.InteropServices.DispIdAttribute(50393857)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    [System.Runtime.InteropServices.DispIdAttribute(50393858)]
    string InternalName { [System.Runtime.InteropServices.DispIdAttribute(50393858)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    [System.Runtime.InteropServices.DispIdAttribute(50393859)]
    string RevisionId { [System.Runtime.InteropServices.DispIdAttribute(50393859)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    /// <summary>
    /// DispIds need not rise in declaration order: this one sits above its neighbours numerically.
    /// Reordering or inserting members is harmless as long as each keeps its own DispId.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50393885)]
    bool Custom { [System.Runtime.InteropServices.DispIdAttribute(50393885)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }
    /// <summary>
    /// The automation date value is converted to a DateTime. The conversion carries no time zone,
    /// so the result's Kind is Unspecified, and comparing it with UTC or local times needs an
    /// explicit assumption.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50393860)]
    System.DateTime CreationTime { [System.Runtime.InteropServices.DispIdAttribute(50393860)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }
    [System.Runtime.InteropServices.DispIdAttribute(50393861)]
    System.DateTime LastModifiedTime { [System.Runtime.InteropServices.DispIdAttribute(50393861)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }
    [System.Runtime.InteropServices.DispIdAttribute(50393862)]
    string FolderName { [System.Runtime.InteropServices.DispIdAttribute(50393862)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    /// <summary>
    /// Collection-style results are exposed only as getters, so managed code cannot replace them
    /// through this interface. Any changes have to go through the returned object itself.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50393863)]
    CategoriesEnumerator Categories { [System.Runtime.InteropServices.DispIdAttribute(50393863)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
    [System.Runtime.InteropServices.DispIdAttribute(50393864)]
    Category DataTypeCategory { [System.Runtime.InteropServices.DispIdAttribute(50393864)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
    /// <summary>
    /// Has the same shape and marshalling as DataTypeCategory but its own DispId, so the two calls
    /// reach different members of the COM object.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50393865)]
    Category _LegacyMapCategory { [System.Runtime.InteropServices.DispIdAttribute(50393865)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
    [System.Runtime.InteropServices.DispIdAttribute(50393866)]
    FamilyTable Table { [System.Runtime.InteropServices.DispIdAttribute(50393866)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
    [System.Runtime.InteropServices.DispIdAttribute(50393867)]
    FamilyTemplatesEnumerator Templates { [System.Runtime.InteropServices.DispIdAttribute(50393867)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
    [System.Runtime.InteropServices.DispIdAttribute(50393870)]
    string ClipboardFormat { [System.Runtime.InteropServices.DispIdAttribute(50393870)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    [System.Runtime.InteropServices.DispIdAttribute(50393872)]
    FamilyMembersEnumerator Members { [System.Runtime.InteropServices.DispIdAttribute(50393872)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
    /// <summary>
    /// Takes no arguments and returns nothing, so the call's success shows only as the absence of
    /// an exception. A failing result from the COM object surfaces in the caller as an exception.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50393876)]
    [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
    void Delete();
    /// <summary>
    /// Library returns a single object, while OtherLibraries returns an enumerator. A caller that
    /// needs every library has to combine the two reads.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50393877)]
    Library Library { [System.Runtime.InteropServices.DispIdAttribute(50393877)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
    [System.Runtime.InteropServices.DispIdAttribute(50393878)]
    LibrariesEnumerator OtherLibraries { [System.Runtime.InteropServices.DispIdAttribute(50393878)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
    [System.Runtime.InteropServices.DispIdAttribute(50393882)]
    bool Derived { [System.Runtime.InteropServices.DispIdAttribute(50393882)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }
    [System.Runtime.InteropServices.DispIdAttribute(50393883)]
    string FromSource { [System.Runtime.InteropServices.DispIdAttribute(50393883)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    /// <summary>
    /// ComAliasName records that the type library calls this type stdole.IPictureDisp. The value is
    /// an OLE picture object passed as an interface pointer, not a managed image, so it must be
    /// converted before it can be drawn with managed graphics types.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50393875)]
    [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IPictureDisp")]
    stdole.IPictureDisp Thumbnail { [System.Runtime.InteropServices.DispIdAttribute(50393875)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [return: System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IPictureDisp")] get; }
    /// <summary>
    /// Marshalled exactly like Thumbnail; only the DispId differs.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50393873)]
    [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IPictureDisp")]
    stdole.IPictureDisp LargeIcon { [System.Runtime.InteropServices.DispIdAttribute(50393873)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [return: System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IPictureDisp")] get; }
    /// <summary>
    /// Marshalled exactly like Thumbnail and LargeIcon; only the DispId differs.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50393874)]
    [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IPictureDisp")]
    stdole.IPictureDisp StandardIcon { [System.Runtime.InteropServices.DispIdAttribute(50393874)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [return: System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IPictureDisp")] get; }
    /// <summary>
    /// Both parameters carry In, so nothing is copied back into the caller's arguments. The
    /// expression goes out as a BSTR and the result comes back as a new string.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50393879)]
    [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string EvaluateExpression([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ValueExpression, [System.Runtime.InteropServices.InAttribute()] bool EvaluateLanguage);
    /// <summary>
    /// The result is one BSTR holding the whole text, so the full XML is held in memory at once.
    /// ShortForm goes out as a BSTR alongside the two Boolean flags.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50393880)]
    [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetFamilyXML([System.Runtime.InteropServices.InAttribute()] bool EvaluateExpressions, [System.Runtime.InteropServices.InAttribute()] bool EvaluateLanguage, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ShortForm);
    /// <summary>
    /// Takes two strings and returns nothing, so any rejection of the submitted text surfaces only
    /// as an exception. Both strings are in-only, and neither is changed on return.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50393881)]
    [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
    void PutFamilyXML([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ChangedFamilyXML, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string SecurityContext);
    /// <summary>
    /// Returned as a plain 32-bit integer with no enum type attached, so the caller has to
    /// interpret the value.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50393884)]
    int DefaultLanguage { [System.Runtime.InteropServices.DispIdAttribute(50393884)] [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }
  }
}
