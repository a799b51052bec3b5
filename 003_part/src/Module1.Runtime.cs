// The members of Module1 that its start-up, its exit lists and its module calls use.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using EltaVel;

internal partial class Module1
{
	/// <summary>Process-wide start-up ran; native start-up is done, and was done here.</summary>
	internal static bool perProcessInitialized;
	internal static bool nativeInitialized;
	internal static bool nativeInitializedHere;
	/// <summary>How many app domains have loaded the module.</summary>
	internal static int domainCount;
	/// <summary>The process exit list: its capacity, and its begin and end, both stored encoded.</summary>
	internal static uint __exit_list_size;
	internal static unsafe delegate*<void>* __onexitbegin_m;
	internal static unsafe delegate*<void>* __onexitend_m;
	/// <summary>The reasons the native half recorded for its entry points; uint.MaxValue until recorded.</summary>
	internal static uint __native_dllmain_reason = uint.MaxValue;
	internal static uint __native_vcclrit_reason = uint.MaxValue;
	internal static __enative_startup_state __native_startup_state;

	/// <summary>The module wrappers that RegisterModule accepted, and the functions CallModuleFunction found, by key.</summary>
	private static readonly List<IntPtr> loadedModules = new List<IntPtr>();
	private static readonly Dictionary<string, KeyValuePair<IntPtr, MethodInfo>> moduleFunctions = new Dictionary<string, KeyValuePair<IntPtr, MethodInfo>>();

	/// <summary>Whether the module's start-up has run in this domain.</summary>
	internal static bool IsDomainInitialized()
	{
		return domainInitialized != 0;
	}

	/// <summary>Runs the module's start-up in this domain.</summary>
	internal static unsafe void InitializeThisDomain()
	{
		LanguageSupport support;
		InitLanguageSupport(&support);
		try
		{
			LoadLanguageSupport(&support);
		}
		finally
		{
			FreeLanguageSupport(&support);
		}
	}

	/// <summary>
	/// The load stages. The domain counts as initialized first, so that the exit lists made below
	/// find it so; each stage sets its failure message before it starts.
	/// </summary>
	internal static unsafe void RunLoadStages(LanguageSupport* support)
	{
		SetStringRoot(&support->m_message, "The C++ module failed to load during appdomain initialization.\n");
		firstProgressState = Progress.State.Started;
		domainInitialized = 1;
		defaultDomainFlag = AppDomain.CurrentDomain.IsDefaultAppDomain();
		firstProgressState = Progress.State.Completed;
		if (NeedsInitialization())
		{
			secondProgressState = Progress.State.Started;
			InitializeDefaultAppDomain(support);
			secondProgressState = Progress.State.Completed;
		}
		SetStringRoot(&support->m_message, "The C++ module failed to load during registration of the appdomain exit list.\n");
		thirdProgressState = Progress.State.Started;
		_initatexit_app_domain();
		RegisterAppDomainExit();
		thirdProgressState = Progress.State.Completed;
		fourthProgressState = Progress.State.Started;
		RegisterUnloadEvents(support);
		fourthProgressState = Progress.State.Completed;
	}

	/// <summary>The process-wide start-up, run once by the first domain that needs it.</summary>
	internal static void InitializePerProcess()
	{
		if (NeedsProcessExitList() && !perProcessInitialized)
		{
			perProcessInitialized = _initatexit_m() == 1;
		}
		if (HasNative() && !nativeInitialized)
		{
			// The native half may have run its own start-up already; only one begun here is undone
			// by UninitializeNative.
			if (__native_startup_state == 0)
			{
				__native_startup_state = __enative_startup_state.__initializing;
				__security_init_cookie();
				__native_startup_state = __enative_startup_state.__initialized;
				nativeInitializedHere = true;
			}
			nativeInitialized = true;
		}
	}

	/// <summary>The teardown that the last domain to unload runs.</summary>
	internal static unsafe void UninitializePerProcess()
	{
		UninitializeNative(null);
	}

	/// <summary>Whether the process-wide start-up is still to make the process exit list.</summary>
	internal static bool NeedsProcessExitList()
	{
		return __exit_list_size == 0;
	}

	/// <summary>Whether the module has a native half, which records its DllMain reason.</summary>
	internal static bool HasNative()
	{
		return __native_dllmain_reason != uint.MaxValue;
	}

	/// <summary>The domain's own clean-up, run from its exit list.</summary>
	internal static void ResetDomainState()
	{
		ResetDomainInitialized();
		ResetDomainUnloaded();
		ResetDefaultDomainFlag();
		ResetFirstProgressState();
		ResetSecondProgressState();
		ResetThirdProgressState();
		ResetFourthProgressState();
	}

	/// <summary>Adds fn to the app-domain exit list, doubling its block when full; -1 when there is no list.</summary>
	internal static unsafe int _atexit_m_appdomain(delegate*<void> fn)
	{
		if (__onexitbegin_app_domain == null)
		{
			return -1;
		}
		delegate*<void>* begin = (delegate*<void>*)_decode_pointer(__onexitbegin_app_domain);
		delegate*<void>* end = (delegate*<void>*)_decode_pointer(__onexitend_app_domain);
		if (end - begin == __exit_list_size_app_domain)
		{
			begin = (delegate*<void>*)Marshal.ReAllocHGlobal((IntPtr)begin, (IntPtr)(2 * __exit_list_size_app_domain * sizeof(delegate*<void>))).ToPointer();
			end = begin + __exit_list_size_app_domain;
			__exit_list_size_app_domain *= 2;
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(begin);
		}
		*end++ = fn;
		__onexitend_app_domain = (delegate*<void>*)_encode_pointer(end);
		return 0;
	}

	internal static unsafe void _app_exit_callback()
	{
		RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
	}

	internal static unsafe void _exit_callback()
	{
		RunExitList(ref __onexitbegin_m, ref __onexitend_m, ref __exit_list_size);
	}

	/// <summary>Runs an exit list last-in first-out, then frees it and leaves it unset.</summary>
	private static unsafe void RunExitList(ref delegate*<void>* encodedBegin, ref delegate*<void>* encodedEnd, ref uint size)
	{
		if (encodedBegin == null)
		{
			return;
		}
		delegate*<void>* begin = (delegate*<void>*)_decode_pointer(encodedBegin);
		delegate*<void>* end = (delegate*<void>*)_decode_pointer(encodedEnd);
		encodedBegin = null;
		encodedEnd = null;
		size = 0;
		while (end > begin)
		{
			(*--end)();
		}
		Marshal.FreeHGlobal((IntPtr)begin);
	}

	/// <summary>1 when the wrapper's Type root holds a module class ([PSPClass]), which CallModuleFunction then calls; 0 otherwise.</summary>
	internal static unsafe int RegisterModule(CNetAssemblyWrapper* wrapper)
	{
		Type type = GetTypeRoot(&wrapper->m_type);
		if (type == null || !type.IsDefined(typeof(PSPClassAttribute), false))
		{
			return 0;
		}
		if (!loadedModules.Contains((IntPtr)wrapper))
		{
			loadedModules.Add((IntPtr)wrapper);
		}
		return 1;
	}

	/// <summary>The wrapper's destructor: its roots are freed and CallModuleFunction forgets it.</summary>
	internal static unsafe void DestroyNetAssemblyWrapper(CNetAssemblyWrapper* wrapper)
	{
		loadedModules.Remove((IntPtr)wrapper);
		foreach (KeyValuePair<string, KeyValuePair<IntPtr, MethodInfo>> function in new List<KeyValuePair<string, KeyValuePair<IntPtr, MethodInfo>>>(moduleFunctions))
		{
			if (function.Value.Key == (IntPtr)wrapper)
			{
				moduleFunctions.Remove(function.Key);
			}
		}
		FreeObjectRoot(&wrapper->m_object);
		FreeTypeRoot(&wrapper->m_type);
		FreeAssemblyRoot(&wrapper->m_assembly);
	}

	/// <summary>
	/// Calls the public method named functionName with args.Length parameters on the first loaded
	/// module that has one, found once and kept under key; -1 when no module has it.
	/// </summary>
	internal static unsafe int CallModuleFunction(object[] args, string functionName, string key)
	{
		KeyValuePair<IntPtr, MethodInfo> function;
		if (!moduleFunctions.TryGetValue(key, out function))
		{
			foreach (IntPtr module in loadedModules)
			{
				foreach (MethodInfo method in GetTypeRoot(&((CNetAssemblyWrapper*)module)->m_type).GetMethods())
				{
					if (method.Name == functionName && method.GetParameters().Length == args.Length)
					{
						function = new KeyValuePair<IntPtr, MethodInfo>(module, method);
						moduleFunctions[key] = function;
						break;
					}
				}
				if (function.Value != null)
				{
					break;
				}
			}
			if (function.Value == null)
			{
				return -1;
			}
		}
		return (int)function.Value.Invoke(GetObjectRoot(&((CNetAssemblyWrapper*)function.Key)->m_object), args);
	}
}
