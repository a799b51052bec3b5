// The managed objects that the bridge hands to network modules: the host link (INetModuleBase) and
// the expression evaluator's context and arguments (IEVAL_CTXWrapper, CBaseARGWrapper).
using System;
using System.Runtime.InteropServices;
using EltaVel;
using ATL;

/// <summary>
/// The native evaluator's table of entry points, in the order of IEVAL_CTXWrapper. Each entry is a
/// cdecl function that takes the table itself first; strings are UTF-16 and arguments are the
/// evaluator's own pointers. CEVAL_CTXWrapper gives each entry its signature where it calls it.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct tag_expr_func_CTX
{
	internal void* Call;
	internal void* MkCond;
	internal void* IsCond;
	internal void* TestCond;
	internal void* err_txt;
	internal void* ask;
	internal void* envprep;
	internal void* envscan;
	internal void* utex;
	internal void* prepalloc;
	internal void* refcount;
	internal void* Dummy9;
	internal void* Dummy10;
	internal void* prep;
	internal void* retvalue;
	internal void* retrf;
	internal void* retsymbol;
	internal void* retint;
	internal void* retlong;
	internal void* retdouble;
	internal void* retstring;
	internal void* retboolean;
	internal void* rettime;
	internal void* is_int;
	internal void* is_long;
	internal void* is_double;
	internal void* is_string;
	internal void* is_boolean;
	internal void* is_time;
	internal void* getint;
	internal void* getlong;
	internal void* getdouble;
	internal void* getstring;
	internal void* getboolean;
	internal void* gettime;
}

/// <summary>One argument of an expression function: the evaluator's native argument pointer.</summary>
internal unsafe class CARGWrapper : CBaseARGWrapper
{
	internal readonly void* m_arg;

	internal CARGWrapper(void* arg)
	{
		m_arg = arg;
	}
}

/// <summary>The evaluator's context as a module sees it: each member calls its entry of the table.</summary>
internal unsafe class CEVAL_CTXWrapper : IEVAL_CTXWrapper
{
	private readonly tag_expr_func_CTX* m_ctx;

	internal CEVAL_CTXWrapper(tag_expr_func_CTX* ctx)
	{
		m_ctx = ctx;
	}

	private static void* Arg(CBaseARGWrapper arg) { return ((CARGWrapper)arg).m_arg; }

	private static string Text(char* text) { return text == null ? null : new string(text); }

	public int Call(string name, string arg1, string arg2) { fixed (char* n = name, a = arg1, b = arg2) return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char*, char*, char*, int>)m_ctx->Call)(m_ctx, n, a, b); }
	public int MkCond(string name, string def) { fixed (char* n = name, d = def) return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char*, char*, int>)m_ctx->MkCond)(m_ctx, n, d); }
	public int IsCond(string name) { fixed (char* n = name) return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char*, int>)m_ctx->IsCond)(m_ctx, n); }
	public int TestCond(string name) { fixed (char* n = name) return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char*, int>)m_ctx->TestCond)(m_ctx, n); }
	public int err_txt(string text1, string text2) { fixed (char* a = text1, b = text2) return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char*, char*, int>)m_ctx->err_txt)(m_ctx, a, b); }
	public int ask(string lbl_dflt, string lbl2, string lbl3, string text) { fixed (char* a = lbl_dflt, b = lbl2, c = lbl3, t = text) return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char*, char*, char*, char*, int>)m_ctx->ask)(m_ctx, a, b, c, t); }

	/// <summary>The entry may point strout at another string; that string is read back.</summary>
	public int envprep(ref string strout, string strin)
	{
		fixed (char* o = strout, i = strin)
		{
			char* text = o;
			int result = ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char**, char*, int>)m_ctx->envprep)(m_ctx, &text, i);
			strout = Text(text);
			return result;
		}
	}

	public int envscan(string strin) { fixed (char* i = strin) return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char*, int>)m_ctx->envscan)(m_ctx, i); }

	/// <summary>The entry fills a buffer of buflen characters, which starts as a copy of buffer.</summary>
	public int utex(string idstr, ref string buffer, int buflen)
	{
		char[] chars = new char[buflen + 1];
		if (buffer != null)
			buffer.CopyTo(0, chars, 0, Math.Min(buffer.Length, buflen));
		fixed (char* id = idstr, b = chars)
		{
			int result = ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char*, char*, int, int>)m_ctx->utex)(m_ctx, id, b, buflen);
			buffer = new string(b);
			return result;
		}
	}

	public string prepalloc(string name) { fixed (char* n = name) return Text(((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char*, char*>)m_ctx->prepalloc)(m_ctx, n)); }
	public int refcount(int action) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, int, int>)m_ctx->refcount)(m_ctx, action); }
	public int Dummy9(string name) { fixed (char* n = name) return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char*, int>)m_ctx->Dummy9)(m_ctx, n); }
	public int Dummy10(string name) { fixed (char* n = name) return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char*, int>)m_ctx->Dummy10)(m_ctx, n); }
	public string prep(CBaseARGWrapper arg) { return Text(((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, void*, char*>)m_ctx->prep)(m_ctx, Arg(arg))); }
	public int retvalue(string strin) { fixed (char* i = strin) return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char*, int>)m_ctx->retvalue)(m_ctx, i); }
	public int retrf(CBaseARGWrapper pfk) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, void*, int>)m_ctx->retrf)(m_ctx, Arg(pfk)); }
	public int retsymbol(string str) { fixed (char* s = str) return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char*, int>)m_ctx->retsymbol)(m_ctx, s); }
	public int retint(int i) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, int, int>)m_ctx->retint)(m_ctx, i); }
	public int retlong(long l) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, long, int>)m_ctx->retlong)(m_ctx, l); }
	public int retdouble(double d) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, double, int>)m_ctx->retdouble)(m_ctx, d); }
	public int retstring(string str, int len) { fixed (char* s = str) return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, char*, int, int>)m_ctx->retstring)(m_ctx, s, len); }
	public int retboolean(int b) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, int, int>)m_ctx->retboolean)(m_ctx, b); }
	public int rettime(long t) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, long, int>)m_ctx->rettime)(m_ctx, t); }
	public int is_int(CBaseARGWrapper arg) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, void*, int>)m_ctx->is_int)(m_ctx, Arg(arg)); }
	public int is_long(CBaseARGWrapper arg) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, void*, int>)m_ctx->is_long)(m_ctx, Arg(arg)); }
	public int is_double(CBaseARGWrapper arg) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, void*, int>)m_ctx->is_double)(m_ctx, Arg(arg)); }
	public int is_string(CBaseARGWrapper arg) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, void*, int>)m_ctx->is_string)(m_ctx, Arg(arg)); }
	public int is_boolean(CBaseARGWrapper arg) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, void*, int>)m_ctx->is_boolean)(m_ctx, Arg(arg)); }
	public int is_time(CBaseARGWrapper arg) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, void*, int>)m_ctx->is_time)(m_ctx, Arg(arg)); }
	public int getint(CBaseARGWrapper arg) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, void*, int>)m_ctx->getint)(m_ctx, Arg(arg)); }
	public long getlong(CBaseARGWrapper arg) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, void*, long>)m_ctx->getlong)(m_ctx, Arg(arg)); }
	public double getdouble(CBaseARGWrapper arg) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, void*, double>)m_ctx->getdouble)(m_ctx, Arg(arg)); }
	public string getstring(CBaseARGWrapper arg) { return Text(((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, void*, char*>)m_ctx->getstring)(m_ctx, Arg(arg))); }
	public int getboolean(CBaseARGWrapper arg) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, void*, int>)m_ctx->getboolean)(m_ctx, Arg(arg)); }
	public long gettime(CBaseARGWrapper arg) { return ((delegate* unmanaged[Cdecl]<tag_expr_func_CTX*, void*, long>)m_ctx->gettime)(m_ctx, Arg(arg)); }
}

/// <summary>
/// The host link handed to a module by SetModuleBase: Substitute and CallFunction go to the native
/// module base, with each string in a native string object for the call.
/// </summary>
internal unsafe class CModuleNetBaseWrapper : INetModuleBase
{
	private readonly CModuleNetBase* m_moduleBase;

	internal CModuleNetBaseWrapper(CModuleNetBase* moduleBase)
	{
		m_moduleBase = moduleBase;
	}

	public int Substitute(string TextIn, ref string TextOut)
	{
		CStringT textIn, textOut;
		fixed (char* i = TextIn, o = TextOut)
		{
			Module1.qt(&textIn, i);
			Module1.qt(&textOut, o);
		}
		try
		{
			int result = Module1.rm(m_moduleBase, &textIn, &textOut);
			TextOut = new string(Module1.qp((CSimpleStringT*)&textOut));
			return result;
		}
		finally
		{
			Module1.qu(&textIn);
			Module1.qu(&textOut);
		}
	}

	public string Substitute(string TextIn)
	{
		string textOut = string.Empty;
		Substitute(TextIn, ref textOut);
		return textOut;
	}

	public int CallFunction(string FuncName, string Arg)
	{
		CStringT name, arg;
		fixed (char* n = FuncName, a = Arg)
		{
			Module1.qt(&name, n);
			Module1.qt(&arg, a);
		}
		try
		{
			return Module1.rn(m_moduleBase, &name, &arg);
		}
		finally
		{
			Module1.qu(&name);
			Module1.qu(&arg);
		}
	}
}
