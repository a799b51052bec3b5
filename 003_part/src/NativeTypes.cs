// The native types that Module1 names. They are opaque to managed code and sized only as far as
// Module1 reads them; this module assumes a 32-bit process, where every pointer and handle slot is
// 32 bits.
using System.Runtime.InteropServices;

namespace ATL
{
	/// <summary>One 32-bit BSTR slot; zero is a null string.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct CComBSTR { }

	/// <summary>One 16-bit VARIANT_BOOL.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 2)]
	internal struct CComBool { }

	internal struct CComCriticalSection
	{
		/// <summary>The section starts with its CRITICAL_SECTION.</summary>
		internal _RTL_CRITICAL_SECTION m_sec;
	}

	internal struct IAtlStringMgr { }

	internal struct CAtlReleaseManagedClassFactories { }

	/// <summary>A native string object; its CSimpleStringT base sits at its start.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct CStringT { }

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct CSimpleStringT { }
}

namespace std
{
	internal struct exception { }
}

namespace e
{
	internal struct ax { }

	internal struct ay { }

	internal struct az { }
}

/// <summary>GCHandle slot rooting a Type.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct TypeRoot { }

/// <summary>GCHandle slot rooting an Assembly.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AssemblyRoot { }

/// <summary>GCHandle slot rooting an object.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ObjectRoot { }

/// <summary>GCHandle slot rooting a string.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct StringRoot { }

/// <summary>A 32-bit handle slot.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HandleSlot { }

/// <summary>The host's database object; its module container pointer is at byte 120.</summary>
[StructLayout(LayoutKind.Sequential, Size = 124)]
internal struct CMP_DB_WD { }

/// <summary>A network module; its name is at byte 8.</summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
internal struct CModuleNet
{
	[FieldOffset(8)] internal ATL.CStringT m_name;
}

/// <summary>The roots of a loaded module: its Assembly, its Type and its object.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct CNetAssemblyWrapper
{
	internal AssemblyRoot m_assembly;
	internal TypeRoot m_type;
	internal ObjectRoot m_object;
}

internal struct LanguageSupport
{
	/// <summary>Root of the message reported when loading fails.</summary>
	internal StringRoot m_message;
}

internal struct CModuleContainer { }
internal struct CCOMPASSUser { }
internal struct CPublicFuncList { }
internal struct CPublicFuncCMP { }
internal struct CException { }
internal struct CModuleNetBase { }
internal struct CIntervalTask { }
internal struct IRecordBuffer { }
internal struct ICompassFolder { }
internal struct ICompassSelection { }
internal struct IViewBase { }
internal struct CObjectModel { }
internal struct CConnectionList { }
internal struct EnvDic { }
internal struct IMenu { }
internal struct menu_stack { }
internal struct _RTL_CRITICAL_SECTION { }
internal struct _s__ThrowInfo { }
internal struct _EXCEPTION_POINTERS { }

internal static class Progress
{
	/// <summary>How far one stage of the module's start-up has come.</summary>
	internal enum State
	{
		NotStarted,
		Started,
		Completed
	}
}

internal enum __enative_startup_state
{
	__uninitialized,
	__initializing,
	__initialized
}

/// <summary>Names this module for its ModuleHandle.</summary>
internal class ThisModule { }
