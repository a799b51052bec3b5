/*
 * Bridges a native C++ host and managed code for one app domain. It declares native entry points,
 * handles BSTR and VARIANT_BOOL values held inside native structs, and keeps managed objects
 * reachable from native memory through GCHandles stored as 32-bit ints. It also runs the domain's
 * load and unload sequence. Native expression callbacks become an argument array plus a
 * name-and-arity key for CallModuleFunction, and CreateModuleInstance and SetModuleBase use
 * reflection on the Type and object held in a CNetAssemblyWrapper. LoadLanguageSupport increments
 * the shared domainCount before the load stages; DomainUnload and CleanupOnLoadFailure decrement
 * it, and only the caller that brings it to zero runs UninitializePerProcess.
 */
#pragma warning disable CS0067, CS0109, CS0169, CS0414, CS1570, CS1573, CS1574, CS1587, CS1591, CS1658, CS1692, CS1717, CS1875, CS1957, CS3016, CS8618, CS8981, IDE1006

using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using ATL;
using std;
using e;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these static fields at one address for its lifetime, so
	/// native code may hold a pointer to it. domainUnloaded is a one-shot guard: DomainUnload swaps
	/// in 1 and goes on only if the old value was 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainUnloaded;
	[FixedAddressValueType]
	internal static Progress.State firstProgressState;
	[FixedAddressValueType]
	internal static bool defaultDomainFlag;
	[FixedAddressValueType]
	internal static Progress.State secondProgressState;
	/// <summary>
	/// DomainUnload does anything only while this is nonzero, and ResetDomainInitialized puts it
	/// back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainInitialized;
	[FixedAddressValueType]
	internal static Progress.State thirdProgressState;
	[FixedAddressValueType]
	internal static Progress.State fourthProgressState;
	/// <summary>
	/// Capacity in entries of the per-domain exit list. _initatexit_app_domain sets 32 for its
	/// 128-byte block, which is 128 divided by four-byte entries.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;
	/// <summary>
	/// GetDomainHandle reads a HandleSlot as a 32-bit value and treats 0 as holding no handle.
	/// </summary>
	[FixedAddressValueType]
	internal static HandleSlot domainHandleSlot;
	/// <summary>
	/// Start and end of the per-domain exit list, both stored through _encode_pointer. Begin equal
	/// to end means the list is empty, which is how _initatexit_app_domain leaves it.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Entries marked ThisCall take the native object pointer as p0, which becomes the this
	/// pointer. SetLastError = true lets Marshal.GetLastWin32Error read the error code after the
	/// call.
	/// </summary>
	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern char* qp(CSimpleStringT* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern char* qq(CSimpleStringT* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int qr(CSimpleStringT* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool qs(CSimpleStringT* p0);

	/// <summary>
	/// Four qt overloads share this name and differ only in the second parameter, so the argument
	/// types at a call site decide which declaration is bound.
	/// </summary>
	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern CStringT* qt(CStringT* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern CStringT* qt(CStringT* p0, CStringT* p1);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern CStringT* qt(CStringT* p0, char* p1);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void qu(CStringT* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern CStringT* qv(CStringT* p0, CStringT* p1);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern CStringT* qv(CStringT* p0, char* p1);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern ax* qw(ax* p0, ax* p1);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void qx(ax* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern ay* qy(ay* p0, char* p1);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern ay* qy(ay* p0, ay* p1);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void qz(ay* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern CSimpleStringT* ra(CSimpleStringT* p0, IAtlStringMgr* p1);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void rb(CSimpleStringT* p0);

	/// <summary>
	/// Cdecl entries have the caller pop the arguments, unlike the StdCall Win32 imports further
	/// down.
	/// </summary>
	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int rc(char* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void rd(CSimpleStringT* p0, char* p1, int p2, char* p3, int p4);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern CStringT* qt(CStringT* p0, IAtlStringMgr* p1);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern IAtlStringMgr* re(CStringT* p0);

	/// <summary>
	/// The @ prefix lets the C# keyword new serve as the method name.
	/// </summary>
	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* @new(uint p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int __CxxQueryExceptionSize();

	/// <summary>
	/// Declared without DllImport, so no calling convention or SetLastError setting applies.
	/// PreserveSig keeps the native int return as is.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int empty(char* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int __CxxDetectRethrow(void* p0);

	/// <summary>
	/// DeleteComCriticalSection passes the address of the embedded m_sec here.
	/// </summary>
	[DllImport("__Internal", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int wcscmp(char* p0, char* p1);

	[DllImport("__Internal", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void SysFreeString(char* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern uint SysStringByteLen(char* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern char* skipspace(char* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void AfxThrowOleException(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern void _com_issue_error(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern CPublicFuncList* rf(CPublicFuncList* p0, CCOMPASSUser* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int rg(CPublicFuncList* p0, CPublicFuncCMP* p1);

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

	/// <summary>
	/// DeleteNetAssemblyWrapper and DeleteModuleNetBase call this only when bit 0 of their flags is
	/// set.
	/// </summary>
	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void delete(void* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void rh(void* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void ri(CException* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern CModuleNetBase* rj(CModuleNetBase* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void rk(CModuleNetBase* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern CMP_DB_WD* rl(CModuleNetBase* p0, CMP_DB_WD* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int rm(CModuleNetBase* p0, CStringT* p1, CStringT* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int rn(CModuleNetBase* p0, CStringT* p1, CStringT* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void ro(CIntervalTask* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern CPublicFuncCMP* rp(CPublicFuncCMP* p0, CPublicFuncList* p1, char* p2, int p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void rq(CPublicFuncCMP* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int rr(CPublicFuncCMP* p0, CMP_DB_WD* p1, char* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void rs(CPublicFuncCMP* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void rt(CPublicFuncCMP* p0, int p1, char* p2);

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern uint wcslen(char* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern CMP_DB_WD* ru(CMP_DB_WD* p0, CMP_DB_WD* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern CMP_DB_WD* ru(CMP_DB_WD* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void rv(CMP_DB_WD* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern IRecordBuffer* rw(CMP_DB_WD* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern ICompassFolder* rx(CMP_DB_WD* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern ICompassSelection* ry(CMP_DB_WD* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern IViewBase* rz(CMP_DB_WD* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void sa(CMP_DB_WD* p0, IRecordBuffer* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void sb(CMP_DB_WD* p0, ICompassFolder* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void sc(CMP_DB_WD* p0, ICompassSelection* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void sd(CMP_DB_WD* p0, IViewBase* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern char* se(CMP_DB_WD* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void sf(CMP_DB_WD* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern CModuleContainer* sg(CMP_DB_WD* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void sh(CMP_DB_WD* p0, CModuleContainer* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern CCOMPASSUser* si(CMP_DB_WD* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void sj(CMP_DB_WD* p0, CCOMPASSUser* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern CObjectModel* sk(CMP_DB_WD* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void AfxThrowMemoryException();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void sl(CConnectionList* p0);

	/// <summary>
	/// Takes the source as sbyte* because it copies a byte count rather than characters. CopyBstr
	/// feeds it the length from SysStringByteLen.
	/// </summary>
	[DllImport("__Internal", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern char* SysAllocStringByteLen(sbyte* p0, uint p1);

	[DllImport("__Internal", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* GetProcessHeap();

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern int funlist_register_fun(char* p0, int p1, void* p2, int p3);

	[DllImport("__Internal", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int HeapFree(void* p0, uint p1, void* p2);

	[DllImport("__Internal", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern IAtlStringMgr* AfxGetStringManager();

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* sm(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void sn(CObjectModel* p0, int p1, char* p2, char* p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void so(EnvDic* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern exception* sp(exception* p0, exception* p1);

	[DllImport("__Internal", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void sq(exception* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern char* SysAllocString(char* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void* _getFiberPtrId();

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _amsg_exit(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern void __security_init_cookie();

	[DllImport("__Internal", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void Sleep(uint p0);

	/// <summary>
	/// LoadLanguageSupport's handlers call this with the text in m_message and the caught
	/// exception, or null for a throw that is not an Exception.
	/// </summary>
	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void sr(string p0, Exception p1);

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void sr(string p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void ss();

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void st(Exception p0, Exception p1);

	/// <summary>
	/// RegisterUnloadEvents hands DomainUnload to this as an EventHandler.
	/// </summary>
	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void su(EventHandler p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _cexit();

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void terminate();

	/// <summary>
	/// Both _initatexit methods store their list heads through this, so readers of those fields
	/// need _decode_pointer to get a usable address.
	/// </summary>
	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* _encode_pointer(void* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* _decode_pointer(void* p0);

	[DllImport("__Internal", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public unsafe static extern void* _encoded_null();

	/// <summary>
	/// Turns an HRESULT into an MFC exception. The value -2147024882, which InitComBstr also uses
	/// after a failed allocation, goes to AfxThrowMemoryException. Every other value, 0 included,
	/// goes to AfxThrowOleException unchanged, with no success check.
	/// </summary>
	internal static void ThrowHResult(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		else
		{
			AfxThrowOleException(hr);
		}
	}

	/// <summary>
	/// This deletes the CRITICAL_SECTION that CComCriticalSection starts with. The result is
	/// always 0.
	/// </summary>
	internal unsafe static int DeleteComCriticalSection(CComCriticalSection* section)
	{
		DeleteCriticalSection(&section->m_sec);
		return 0;
	}

	/// <summary>
	/// Makes an empty CComBSTR by writing 0 into its first four bytes, the slot every BSTR helper
	/// here reads, so IsBstrNull then reports true.
	/// </summary>
	internal unsafe static CComBSTR* InitComBstr(CComBSTR* bstr)
	{
		*(int*)bstr = 0;
		return bstr;
	}

	internal unsafe static CComBSTR* InitComBstr(CComBSTR* bstr, char* pSrc)
	{
		// A null source gives a null BSTR without allocating, and this is not treated as an error.
		if (pSrc == null)
		{
			*(int*)bstr = 0;
		}
		else
		{
			*(int*)bstr = (int)SysAllocString(pSrc);
			// SysAllocString returns null when it cannot allocate, so a null slot after a non-null
			// source is reported through ThrowHResult with the memory code.
			if (IsBstrNull(bstr))
			{
				ThrowHResult(-2147024882);
			}
		}
		return bstr;
	}

	/// <summary>
	/// Copy-initialization: the source keeps its own BSTR, and this slot gets an independent copy
	/// from CopyBstr.
	/// </summary>
	[SpecialName]
	internal unsafe static CComBSTR* InitComBstr(CComBSTR* bstr, CComBSTR* src)
	{
		*(int*)bstr = (int)CopyBstr(src);
		// Only a non-null source whose copy came back null counts as failure. Copying a null
		// source yields null and no throw.
		if (!IsBstrNull(src) && IsBstrNull(bstr))
		{
			ThrowHResult(-2147024882);
		}
		return bstr;
	}

	/// <summary>
	/// Returns the raw BSTR pointer without copying, so the CComBSTR still owns the string.
	/// </summary>
	internal unsafe static char* GetBstr(CComBSTR* bstr)
	{
		return (char*)*(int*)bstr;
	}

	/// <summary>
	/// The BSTR slot is the struct's first field, so the struct's address is also the slot's
	/// address, and callers can store a new BSTR through it.
	/// </summary>
	internal unsafe static char** GetBstrAddress(CComBSTR* bstr)
	{
		return (char**)bstr;
	}

	/// <summary>
	/// Copies the BSTR by its byte length, not by scanning for a terminator, so embedded null
	/// characters and odd byte counts survive. The caller owns the returned string.
	/// </summary>
	internal unsafe static char* CopyBstr(CComBSTR* bstr)
	{
		char* copy;
		if (IsBstrNull(bstr))
		{
			copy = null;
		}
		else
		{
			copy = SysAllocStringByteLen((sbyte*)*(int*)bstr, SysStringByteLen((char*)*(int*)bstr));
		}
		return copy;
	}

	/// <summary>
	/// True only when the four-byte slot is 0. The string itself is not examined, so an allocated
	/// zero-length BSTR counts as non-null.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsBstrNull(CComBSTR* bstr)
	{
		return *(int*)bstr == 0;
	}

	/// <summary>
	/// Frees the string but leaves the old pointer in the slot, so IsBstrNull keeps returning false
	/// afterwards. A caller that reuses the struct must write 0 itself.
	/// </summary>
	internal unsafe static void FreeBstr(CComBSTR* bstr)
	{
		SysFreeString((char*)*(int*)bstr);
	}

	/// <summary>
	/// Returns the pointer unchanged and writes nothing into the struct.
	/// </summary>
	internal unsafe static CAtlReleaseManagedClassFactories* InitReleaseManagedClassFactories(CAtlReleaseManagedClassFactories* factories)
	{
		return factories;
	}

	/// <summary>
	/// Reads a 32-bit value at byte offset 120 of the CMP_DB_WD struct and returns it as a
	/// CModuleContainer pointer. SetModuleContainer writes the same four bytes, so the two must
	/// keep the same offset.
	/// </summary>
	internal unsafe static CModuleContainer* GetModuleContainer(CMP_DB_WD* database)
	{
		return (CModuleContainer*)*(int*)((nint)database + 120);
	}

	internal unsafe static void SetModuleContainer(CMP_DB_WD* database, CModuleContainer* pApp)
	{
		*(int*)((nint)database + 120) = (int)pApp;
	}

	/// <summary>
	/// The body is empty; both arguments are ignored.
	/// </summary>
	internal unsafe static void IgnoreModuleNetArgument(CModuleNet* module, az* argument)
	{
	}

	/// <summary>
	/// Stores a 16-bit value in the first two bytes: ToVariantBool gives -1 (all bits set) for true
	/// and 0 for false.
	/// </summary>
	internal unsafe static CComBool* InitComBool(CComBool* target, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		*(short*)target = ToVariantBool(value);
		return target;
	}

	/// <summary>
	/// Returns the stored 16-bit value as is, which is -1 or 0 when InitComBool wrote it.
	/// </summary>
	internal unsafe static short GetComBool(CComBool* source)
	{
		return *(short*)source;
	}

	internal static short ToVariantBool([MarshalAs(UnmanagedType.U1)] bool value)
	{
		if (value)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Handles a native expression callback with no arguments. The name is read as a
	/// null-terminated UTF-16 string, and the key appends the argument count, so a function named
	/// sum gives key sum0.
	/// </summary>
	internal unsafe static int CallExpressionFunction0(tag_expr_func_CTX* ev, char* name)
	{
		string functionName = new string(name);
		string key = functionName + "0";
		// The evaluation context always comes first in the array, ahead of any argument wrappers.
		object[] args = new object[1] { new CEVAL_CTXWrapper(ev) };
		return CallModuleFunction(args, functionName, key);
	}

	/// <summary>
	/// Same as the zero-argument version with one CARGWrapper after the context. For example, max
	/// with one argument gives key max1 and a two-element array.
	/// </summary>
	internal unsafe static int CallExpressionFunction1(tag_expr_func_CTX* ev, void* arg1, char* name)
	{
		string functionName = new string(name);
		string key = functionName + "1";
		object[] args = new object[2]
		{
			new CEVAL_CTXWrapper(ev),
			new CARGWrapper(arg1)
		};
		return CallModuleFunction(args, functionName, key);
	}

	/// <summary>
	/// Two arguments: the array holds context, arg1, arg2 in that order, and the key ends in 2.
	/// </summary>
	internal unsafe static int CallExpressionFunction2(tag_expr_func_CTX* ev, void* arg1, void* arg2, char* name)
	{
		string functionName = new string(name);
		string key = functionName + "2";
		object[] args = new object[3]
		{
			new CEVAL_CTXWrapper(ev),
			new CARGWrapper(arg1),
			new CARGWrapper(arg2)
		};
		return CallModuleFunction(args, functionName, key);
	}

	/// <summary>
	/// Three arguments give a four-element array in the same order and a key ending in 3. The raw
	/// pointers are only wrapped here, never dereferenced.
	/// </summary>
	internal unsafe static int CallExpressionFunction3(tag_expr_func_CTX* ev, void* arg1, void* arg2, void* arg3, char* name)
	{
		string functionName = new string(name);
		string key = functionName + "3";
		object[] args = new object[4]
		{
			new CEVAL_CTXWrapper(ev),
			new CARGWrapper(arg1),
			new CARGWrapper(arg2),
			new CARGWrapper(arg3)
		};
		return CallModuleFunction(args, functionName, key);
	}

	/// <summary>
	/// This returns -1 if RegisterModule does not report 1. Otherwise it returns 1 on success, 1000
	/// if a type fails to load, and 1001 for any other failure.
	/// </summary>
	internal unsafe static int CreateModuleInstance(CNetAssemblyWrapper* wrapper)
	{
		int status = RegisterModule(wrapper);
		int result;
		// Any RegisterModule result other than 1, such as 0 or 1000, becomes -1, and no instance
		// is created.
		if (status != 1)
		{
			result = -1;
		}
		else
		{
			try
			{
				if (status == 1)
				{
					// The Type held at offset 4 of the wrapper (m_type) is instantiated, and the
					// instance goes into m_object at offset 8. Activator.CreateInstance needs a
					// public parameterless constructor, and a missing one ends in 1001.
					SetObjectRoot(&wrapper->m_object, Activator.CreateInstance(GetTypeRoot(&wrapper->m_type)));
				}
			}
			catch (TypeLoadException)
			{
				// TypeLoadException is caught before the general handler so it keeps its own code.
				// A null Type reaching Activator.CreateInstance throws ArgumentNullException,
				// which falls to the general handler and gives 1001.
				status = 1000;
			}
			catch (Exception)
			{
				status = 1001;
			}
			result = status;
		}
		return result;
	}

	/// <summary>
	/// Invokes a method named SetModuleBase on the object in m_object, looked up through the Type
	/// in m_type, with the wrapper as its only argument. Returns 1 on success and 1000 when no such
	/// method is found. Any other failure gives 1001, including an exception thrown inside
	/// SetModuleBase, which reflection delivers wrapped in TargetInvocationException.
	/// </summary>
	internal unsafe static int SetModuleBase(CNetAssemblyWrapper* assemblyWrapper, CModuleNetBaseWrapper wrapper)
	{
		int result;
		object[] args = new object[1] { wrapper };
		try
		{
			GetTypeRoot(&assemblyWrapper->m_type).InvokeMember("SetModuleBase", BindingFlags.InvokeMethod, null, GetObjectRoot(&assemblyWrapper->m_object), args);
			result = 1;
		}
		catch (MissingMethodException)
		{
			result = 1000;
		}
		catch (Exception)
		{
			result = 1001;
		}
		return result;
	}

	/// <summary>
	/// Runs the destroy step, then frees the memory only when bit 0 of flags is set. Flags 0
	/// destroys in place, flags 1 destroys and deletes, and the same pointer is returned either
	/// way.
	/// </summary>
	internal unsafe static void* DeleteNetAssemblyWrapper(CNetAssemblyWrapper* wrapper, uint flags)
	{
		DestroyNetAssemblyWrapper(wrapper);
		if ((flags & 1) != 0)
		{
			delete(wrapper);
		}
		return wrapper;
	}

	/// <summary>
	/// Same flag rule as DeleteNetAssemblyWrapper, with rk called on the module before any delete.
	/// </summary>
	internal unsafe static void* DeleteModuleNetBase(CModuleNetBase* module, uint flags)
	{
		rk(module);
		if ((flags & 1) != 0)
		{
			delete(module);
		}
		return module;
	}

	/// <summary>
	/// Returns the address of the embedded m_name, not a copy. Writes through it change the
	/// module's name, and the pointer is valid only as long as the module is.
	/// </summary>
	internal unsafe static CStringT* GetModuleNetName(CModuleNet* module)
	{
		return &module->m_name;
	}

	/// <summary>
	/// Always returns -1 and never writes to ppMenu or reads the other arguments.
	/// </summary>
	internal unsafe static int GetModuleMenu(CModuleNet* module, CMP_DB_WD* database, char* name, IMenu** ppMenu, menu_stack* rMenu)
	{
		return -1;
	}

	/// <summary>
	/// Always returns false; no command is run and no argument is read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ExecuteModuleCommand(CModuleNet* module, CMP_DB_WD* database, char* name)
	{
		return false;
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target and stores its value as a 32-bit int in the
	/// root's first four bytes; SetAssemblyRoot later fills in the target. The Type, Object and
	/// String roots below use the same layout and the same Init, Set/Get, Free order.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static AssemblyRoot* InitAssemblyRoot(AssemblyRoot* root)
	{
		*(int*)root = (int)(nint)GCHandle.Alloc(null);
		return root;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeAssemblyRoot(AssemblyRoot* root)
	{
		// Rebuilds the GCHandle from the stored int, frees it and zeroes the slot. A second Free
		// on the same root starts from 0, and converting 0 to a GCHandle throws
		// InvalidOperationException.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		handle.Free();
		*(int*)root = 0;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static AssemblyRoot* SetAssemblyRoot(AssemblyRoot* root, Assembly t)
	{
		// Changes the target of the existing handle without allocating a new one, so Set may be
		// called repeatedly between Init and Free.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		handle.Target = t;
		return root;
	}

	internal unsafe static Assembly GetAssemblyRoot(AssemblyRoot* root)
	{
		// The cast throws InvalidCastException if the handle holds something other than an
		// Assembly. A root that was never set returns null.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		return (Assembly)handle.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static TypeRoot* InitTypeRoot(TypeRoot* root)
	{
		*(int*)root = (int)(nint)GCHandle.Alloc(null);
		return root;
	}

	/// <summary>
	/// Copy-initialization allocates a new, separate handle for the same Type, so the source and
	/// the copy must each be freed once.
	/// </summary>
	[SpecialName]
	internal unsafe static TypeRoot* InitTypeRoot(TypeRoot* root, TypeRoot* r)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)r);
		*(int*)root = (int)(nint)GCHandle.Alloc(handle.Target);
		return root;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeTypeRoot(TypeRoot* root)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		handle.Free();
		*(int*)root = 0;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static TypeRoot* SetTypeRoot(TypeRoot* root, Type t)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		handle.Target = t;
		return root;
	}

	/// <summary>
	/// Returns null until SetTypeRoot has stored a Type.
	/// </summary>
	internal unsafe static Type GetTypeRoot(TypeRoot* root)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		return (Type)handle.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static ObjectRoot* InitObjectRoot(ObjectRoot* root)
	{
		*(int*)root = (int)(nint)GCHandle.Alloc(null);
		return root;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeObjectRoot(ObjectRoot* root)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		handle.Free();
		*(int*)root = 0;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static ObjectRoot* SetObjectRoot(ObjectRoot* root, object t)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		handle.Target = t;
		return root;
	}

	/// <summary>
	/// Unlike the typed roots, this returns the target uncast, so any object can be stored and read
	/// back.
	/// </summary>
	internal unsafe static object GetObjectRoot(ObjectRoot* root)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		return handle.Target;
	}

	internal unsafe static IAtlStringMgr* GetStringManager()
	{
		return AfxGetStringManager();
	}

	/// <summary>
	/// True when __native_dllmain_reason is still uint.MaxValue, or when __native_vcclrit_reason
	/// holds any value other than uint.MaxValue. Otherwise it is false only for dllmain reasons 0
	/// and 1. Example: dllmain reason 1 with vcclrit reason uint.MaxValue gives false, while reason
	/// 2 gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSafeForManagedCode()
	{
		if (__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}
		if (__native_vcclrit_reason != uint.MaxValue)
		{
			return true;
		}
		return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
	}

	/// <summary>
	/// The cookie is not read, and the result is always 0.
	/// </summary>
	internal unsafe static int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when the process exit list is needed and per-process setup has not run. It is also true
	/// when native code exists, is not yet initialized, and __native_startup_state is still 0.
	/// Example: NeedsProcessExitList false, HasNative true, nativeInitialized false and startup
	/// state 0 give true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		return (NeedsProcessExitList() && !perProcessInitialized) || (HasNative() && !nativeInitialized && __native_startup_state == 0);
	}

	/// <summary>
	/// Each of these Reset methods restores one per-domain static to its default: 0, false, or a
	/// default Progress.State.
	/// </summary>
	internal static void ResetDomainInitialized()
	{
		domainInitialized = 0;
	}

	internal static void ResetDomainUnloaded()
	{
		domainUnloaded = 0;
	}

	internal static void ResetDefaultDomainFlag()
	{
		defaultDomainFlag = false;
	}

	internal static void ResetThirdProgressState()
	{
		thirdProgressState = default(Progress.State);
	}

	internal static void ResetSecondProgressState()
	{
		secondProgressState = default(Progress.State);
	}

	internal static void ResetFourthProgressState()
	{
		fourthProgressState = default(Progress.State);
	}

	internal static void ResetFirstProgressState()
	{
		firstProgressState = default(Progress.State);
	}

	internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* support)
	{
		// The message is stored before InitializePerProcess, so if that throws, m_message already
		// names this stage for whichever handler reads it.
		SetStringRoot(&support->m_message, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializePerProcess();
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void RegisterUnloadEvents(LanguageSupport* support)
	{
		// As in InitializeDefaultAppDomain, the message is set first, so a failure in su reports
		// this stage.
		SetStringRoot(&support->m_message, "The C++ module failed to load during registration for the unload events.\n");
		su(DomainUnload);
	}

	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	internal unsafe static int UninitializeNative(void* cookie)
	{
		// The exit callback runs first. The C runtime is shut down and its start-up state reset
		// only while nativeInitializedHere is set, and that flag is cleared right after, so a
		// second call does not run _cexit again.
		_exit_callback();
		// perProcessInitialized and nativeInitialized are cleared on every call; only the _cexit
		// block depends on nativeInitializedHere.
		perProcessInitialized = false;
		if (nativeInitializedHere)
		{
			_cexit();
			__native_startup_state = default(__enative_startup_state);
			nativeInitializedHere = false;
		}
		nativeInitialized = false;
		return 0;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void DomainUnload(object source, EventArgs arguments)
	{
		// Interlocked.Exchange makes this one-shot. The first call with domainInitialized set
		// swaps domainUnloaded to 1 and proceeds, and every later call sees 1 and returns until
		// ResetDomainUnloaded clears it.
		if (domainInitialized != 0 && Interlocked.Exchange(ref domainUnloaded, 1) == 0)
		{
			// This decrements the counter that LoadLanguageSupport increments. Only the call that
			// takes it to zero runs UninitializePerProcess, after the app exit callback.
			bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
			_app_exit_callback();
			if (lastDomain)
			{
				UninitializePerProcess();
			}
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void CleanupOnLoadFailure(LanguageSupport* support, Exception innerException)
	{
		try
		{
			// This undoes the increment made in LoadLanguageSupport. The order matches
			// DomainUnload: decrement, exit callback, then UninitializePerProcess only for the call
			// that reaches zero.
			bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
			RunAppExitCallback();
			if (lastDomain)
			{
				UninitializePerProcess();
			}
		}
		catch (Exception cleanupException)
		{
			// Both the load failure and the cleanup failure go to st. A throw that is not an
			// Exception reaches the bare catch below and passes null as the second argument.
			st(innerException, cleanupException);
		}
		catch
		{
			st(innerException, null);
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void LoadLanguageSupport(LanguageSupport* support)
	{
		// counted records whether domainCount was incremented, so the handlers undo the increment
		// only if it happened. A throw from SetStringRoot leaves it false, and
		// CleanupOnLoadFailure is skipped.
		bool counted = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetStringRoot(&support->m_message, "The C++ module failed to load.\n");
			// The increment sits in the finally of an empty try inside a constrained region.
			// Finally blocks are not interrupted by a thread abort, so domainCount and counted
			// change together.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref domainCount);
				counted = true;
			}
			// A throw from RunLoadStages reaches the handlers below with counted already true, so
			// the count is undone before the failure is reported.
			RunLoadStages(support);
		}
		catch (Exception innerException)
		{
			if (counted)
			{
				CleanupOnLoadFailure(support, innerException);
			}
			// Reports whatever text m_message held when the throw happened. A stage that sets its
			// own message before doing its work makes that text the one reported.
			sr(GetStringRoot(&support->m_message), innerException);
		}
		catch
		{
			if (counted)
			{
				CleanupOnLoadFailure(support, null);
			}
			// A throw that is not an Exception is reported with null.
			sr(GetStringRoot(&support->m_message), null);
		}
	}

	/// <summary>
	/// Allocates the message handle that SetStringRoot writes into. LoadLanguageSupport needs it
	/// allocated first, and FreeLanguageSupport releases it.
	/// </summary>
	internal unsafe static LanguageSupport* InitLanguageSupport(LanguageSupport* support)
	{
		InitStringRoot(&support->m_message);
		return support;
	}

	internal unsafe static void FreeLanguageSupport(LanguageSupport* support)
	{
		FreeStringRoot(&support->m_message);
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static StringRoot* InitStringRoot(StringRoot* root)
	{
		*(int*)root = (int)(nint)GCHandle.Alloc(null);
		return root;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeStringRoot(StringRoot* root)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		handle.Free();
		*(int*)root = 0;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static StringRoot* SetStringRoot(StringRoot* root, string t)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		handle.Target = t;
		return root;
	}

	internal unsafe static string GetStringRoot(StringRoot* root)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		return (string)handle.Target;
	}

	internal unsafe static void RegisterAppDomainExit()
	{
		// Passes the address of ResetDomainState to _atexit_m_appdomain.
		_atexit_m_appdomain(&ResetDomainState);
	}

	[System.Diagnostics.DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureInitialized()
	{
		// Initializes only if needed, then checks again, so false means the domain still reports
		// uninitialized even after InitializeThisDomain ran.
		if (!IsDomainInitialized())
		{
			InitializeThisDomain();
		}
		return IsDomainInitialized();
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		int result = 0;
		// When the domain cannot be initialized, nothing is allocated and 0 is returned.
		if (EnsureInitialized())
		{
			// 128 bytes of unmanaged memory hold the list. The start is stored encoded, the end
			// starts equal to it (an empty list), and capacity 32 matches four-byte entries.
			IntPtr block = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)_encode_pointer(block.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32u;
			result = 1;
		}
		return result;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		// Unlike _initatexit_m, this returns 1 even when initialization fails, and then leaves the
		// list fields unchanged.
		if (EnsureInitialized())
		{
			IntPtr block = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(block.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static ValueType GetDomainHandle(HandleSlot* slot)
	{
		// The slot's first four bytes hold a GCHandle value. 0 means none and gives null;
		// otherwise the GCHandle is returned boxed as a ValueType.
		uint handleValue = *(uint*)slot;
		if (handleValue != 0)
		{
			return GCHandle.FromIntPtr(new IntPtr(handleValue));
		}
		return null;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		// Returns the handle of the module that defines ThisModule; ResolveFunctionPointer
		// resolves tokens against it.
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = GetThisModuleHandle();
		// The pointer value is treated as a metadata method token and cast to int, and
		// ResolveMethodHandle throws if it names no method in this module. GetFunctionPointer then
		// supplies that method's entry address.
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		nint functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)(void*)functionPointer;
	}
}
