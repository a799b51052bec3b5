/*
 * Declares what an evaluation context offers. It can call functions by name, create and test named
 * conditions, report errors, ask questions and process environment text. It can also set a return
 * value of a chosen type, and test or read typed values from a CBaseARGWrapper argument.
 */
namespace EltaVel
{
	/// <summary>
	/// EVAL_CTX を扱うためのクラス。
	/// </summary>
	public interface IEVAL_CTXWrapper
	{
		/// <summary>
		/// 任意の関数を呼び出します。
		/// </summary>
		/// <param name="name">関数名</param>
		/// <param name="arg1">引数その１</param>
		/// <param name="arg2">引数その２</param>
		int Call( string name, string arg1, string arg2 );

		int MkCond( string name, string def );
		int IsCond( string name );
		int TestCond( string name );
		int err_txt( string text1, string text2 );
		int ask( string lbl_dflt, string lbl2, string lbl3, string text );
		int envprep( ref string strout, string strin );
		int envscan( string strin );
		int utex( string idstr, ref string buffer, int buflen );

		string prepalloc( string name );
		int refcount( int action );
		int Dummy9( string name );
		int Dummy10( string name );

		string prep( CBaseARGWrapper arg );

		/// <summary>
		/// The ret setters cover the same types as the checks below, with boolean passed as int and
		/// time as long.
		/// </summary>
		int retvalue( string strin );
		int retrf( CBaseARGWrapper pfk );
		int retsymbol( string str );
		int retint( int i );
		int retlong( long l );
		int retdouble( double d );
		int retstring( string str, int len );
		int retboolean( int b );
		int rettime( long t );

		/// <summary>
		/// Each is_ check has a get reader of the same type further down, so callers can test an
		/// argument's type before reading it.
		/// </summary>
		int is_int( CBaseARGWrapper arg );
		int is_long( CBaseARGWrapper arg );
		int is_double( CBaseARGWrapper arg );
		int is_string( CBaseARGWrapper arg );
		int is_boolean( CBaseARGWrapper arg );
		int is_time( CBaseARGWrapper arg );

		int getint( CBaseARGWrapper arg );
		long getlong( CBaseARGWrapper arg );
		double getdouble( CBaseARGWrapper arg );
		string getstring( CBaseARGWrapper arg );
		int getboolean( CBaseARGWrapper arg );
		long gettime( CBaseARGWrapper arg );
	}
}
