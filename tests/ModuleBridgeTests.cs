/*
 * Tests the bridge helpers in Module1 on a CNetAssemblyWrapper placed in unmanaged memory. The
 * constructor initializes its assembly, type and object roots, and Dispose deletes them before the
 * memory is freed. Each test sets the type root, asks CreateModuleInstance for an instance, then
 * either sets its module base or calls expression functions through a context whose function
 * pointers lead back to managed delegates.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using ATL;
using EltaVel;
using Xunit;

namespace Tests
{
	[PSPClass("test module")]
	public class ExpressionModule : CCustomerNetModuleBase
	{
		/// <summary>
		/// With the test's table, getint reads the int behind arg and retint returns its value, so
		/// an argument of 21 yields 42.
		/// </summary>
		public int Twice(IEVAL_CTXWrapper ctx, CBaseARGWrapper arg)
		{
			return ctx.retint(2 * ctx.getint(arg));
		}
	}

	[PSPClass("test module")]
	public class ModuleWithoutDefaultConstructor
	{
		public ModuleWithoutDefaultConstructor(int value) { }
	}

	[PSPClass("test module")]
	public class ModuleWithoutSetModuleBase { }

	/// <summary>The bridge's managed half on memory the test allocates in place of the native half's.</summary>
	public unsafe class ModuleBridgeTests : IDisposable
	{
		/// <summary>
		/// Cdecl matches the calling convention the function pointers stored in the context are
		/// called with.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate int GetInt(IntPtr ctx, IntPtr arg);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate int RetInt(IntPtr ctx, int value);

		/// <summary>
		/// AllocHGlobal memory is not zeroed, so the roots must go through the Init calls in the
		/// constructor before any other use.
		/// </summary>
		readonly CNetAssemblyWrapper* wrapper = (CNetAssemblyWrapper*)Marshal.AllocHGlobal(sizeof(CNetAssemblyWrapper));

		public ModuleBridgeTests()
		{
			Module1.InitAssemblyRoot(&wrapper->m_assembly);
			Module1.InitTypeRoot(&wrapper->m_type);
			Module1.InitObjectRoot(&wrapper->m_object);
		}

		public void Dispose()
		{
			Module1.DeleteNetAssemblyWrapper(wrapper, 0);
			Marshal.FreeHGlobal((IntPtr)wrapper);
		}

		int Create(Type type)
		{
			// Returns the creation code: 1 for a created instance, with other values meaning
			// failure in the tests below.
			Module1.SetTypeRoot(&wrapper->m_type, type);
			return Module1.CreateModuleInstance(wrapper);
		}

		[Fact]
		public void CreateModuleInstance_AndSetModuleBase_HandTheModuleItsHostLink()
		{
			Assert.Equal(1, Create(typeof(NetZip.UnicodeZipNetModule)));
			object module = Module1.GetObjectRoot(&wrapper->m_object);
			Assert.IsType<NetZip.UnicodeZipNetModule>(module);

			// Assert.Same proves the very wrapper object passed in is stored in the module's
			// private m_NetModuleBase field.
			var link = new CModuleNetBaseWrapper((CModuleNetBase*)0x1000);
			Assert.Equal(1, Module1.SetModuleBase(wrapper, link));
			Assert.Same(link, typeof(CCustomerNetModuleBase).GetField("m_NetModuleBase", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module));
		}

		[Fact]
		public void CreateModuleInstance_AndSetModuleBase_ReportTheirFailures()
		{
			// With no type set, creation gives -1; for string it gives -1, and for a class without
			// a default constructor 1001. A class without SetModuleBase is still created,
			// returning 1.
			Assert.Equal(-1, Module1.CreateModuleInstance(wrapper));
			Assert.Equal(-1, Create(typeof(string)));
			Assert.Equal(1001, Create(typeof(ModuleWithoutDefaultConstructor)));
			Assert.Equal(1, Create(typeof(ModuleWithoutSetModuleBase)));
			// The object root now holds the ModuleWithoutSetModuleBase instance, and SetModuleBase
			// with a null link on it gives 1000.
			Assert.Equal(1000, Module1.SetModuleBase(wrapper, new CModuleNetBaseWrapper(null)));
		}

		[Fact]
		public void CallExpressionFunction_CallsTheModuleFunctionOverTheEvaluatorsTable()
		{
			tag_expr_func_CTX* ctx = (tag_expr_func_CTX*)Marshal.AllocHGlobal(sizeof(tag_expr_func_CTX));
			GetInt getint = (c, arg) => Marshal.ReadInt32(arg);
			// Returning -2 for any other context shows whether the bridge passes the same context
			// through to the module.
			RetInt retint = (c, value) => c == (IntPtr)ctx ? value : -2;
			ctx->getint = (void*)Marshal.GetFunctionPointerForDelegate(getint);
			ctx->retint = (void*)Marshal.GetFunctionPointerForDelegate(retint);
			Assert.Equal(1, Create(typeof(ExpressionModule)));
			int argument = 21;
			try
			{
				fixed (char* twice = "Twice", unknown = "Thrice")
				{
					Assert.Equal(42, Module1.CallExpressionFunction1(ctx, &argument, twice));
					// Calling the one-argument Twice with no argument, or calling a name the
					// module lacks, gives -1 instead of an exception.
					Assert.Equal(-1, Module1.CallExpressionFunction0(ctx, twice));
					Assert.Equal(-1, Module1.CallExpressionFunction1(ctx, &argument, unknown));

					Module1.DeleteNetAssemblyWrapper(wrapper, 0);
					// After deletion the type root reads as zero and calls fail with -1. The roots
					// are then initialized again so that Dispose can delete them.
					Assert.Equal(0, *(int*)&wrapper->m_type);
					Assert.Equal(-1, Module1.CallExpressionFunction1(ctx, &argument, twice));
					Module1.InitAssemblyRoot(&wrapper->m_assembly);
					Module1.InitTypeRoot(&wrapper->m_type);
					Module1.InitObjectRoot(&wrapper->m_object);
				}
			}
			finally
			{
				Marshal.FreeHGlobal((IntPtr)ctx);
				// The delegates must stay reachable until the native pointers made from them are
				// no longer used.
				GC.KeepAlive(getint);
				GC.KeepAlive(retint);
			}
		}

		[Fact]
		public void Helpers_KeepTheLayoutsTheNativeHalfReads()
		{
			TypeRoot copy;
			Module1.SetTypeRoot(&wrapper->m_type, typeof(string));
			// The copy is initialized from the original, which is then freed, and it still returns
			// typeof(string), so the copy holds its own reference.
			Module1.InitTypeRoot(&copy, &wrapper->m_type);
			Module1.FreeTypeRoot(&wrapper->m_type);
			Assert.Equal(typeof(string), Module1.GetTypeRoot(&copy));
			Module1.FreeTypeRoot(&copy);
			Module1.InitTypeRoot(&wrapper->m_type);

			CComBool flag;
			// True reads back as -1 and false as 0.
			Assert.Equal(-1, Module1.GetComBool(Module1.InitComBool(&flag, true)));
			Assert.Equal(0, Module1.GetComBool(Module1.InitComBool(&flag, false)));

			byte* database = stackalloc byte[sizeof(CMP_DB_WD)];
			Module1.SetModuleContainer((CMP_DB_WD*)database, (CModuleContainer*)0x1234);
			// The container pointer is expected at byte 120 of the structure, and GetModuleNetName
			// is expected 8 bytes past its start.
			Assert.Equal(0x1234, *(int*)(database + 120));
			Assert.Equal(0x1234, (long)Module1.GetModuleContainer((CMP_DB_WD*)database));
			Assert.Equal(8, (long)Module1.GetModuleNetName((CModuleNet*)database) - (long)database);
		}

		[Fact]
		public void StartUp_FollowsTheProcessNativeAndDomainState()
		{
			Assert.True(Module1.NeedsInitialization());
			Module1.perProcessInitialized = true;
			Assert.False(Module1.NeedsInitialization());
			Module1.__native_dllmain_reason = 2;
			Assert.True(Module1.NeedsInitialization());
			// The static process state is put back to the values the test expects at its start.
			Module1.__native_dllmain_reason = uint.MaxValue;
			Module1.perProcessInitialized = false;

			Module1.domainInitialized = 1;
			Module1.firstProgressState = Progress.State.Completed;
			Assert.True(Module1.IsDomainInitialized());
			Module1.ResetDomainState();
			Assert.False(Module1.IsDomainInitialized());
			Assert.Equal(Progress.State.NotStarted, Module1.firstProgressState);
		}
	}
}
