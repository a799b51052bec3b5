/*
 * Defines four repeatable attributes that attach plain strings to code: a description for classes,
 * a description for methods, three condition strings plus a right string for methods, and a
 * default-argument string for methods. Each keeps its constructor arguments in private fields
 * behind read-write properties, so reflection code can read them through GetCustomAttributes.
 */
using System;
//	[NMI]カスタムのNME_PSXXX.DLL作成時に使用する
//	カスタム属性クラス

namespace EltaVel
{
	using System;
	/// <summary>
	/// ネットワークモジュールインターフェースが持つ
	/// 属性クラス。属性: ここではクラスに付加する新たなデータを指します。
	/// </summary>
	[System.AttributeUsage( System.AttributeTargets.Class, 
		AllowMultiple = true)]
	public class PSPClassAttribute : System.Attribute
	{
		/// <summary>
		/// 属性クラスの親クラスアトリビュート
		/// </summary>
		/// <param name="str">str</param>
		public PSPClassAttribute( string str )
		{
			m_desc = str;
		}

		/// <summary>
		/// The constructor always overwrites this Empty initializer and stores str as given,
		/// including null.
		/// </summary>
		private string	m_desc = string.Empty;
		/// <summary>
		/// クラスが持っている属性値
		/// </summary>
		public string Desc{
			get { return m_desc; }
			set { m_desc = value; }
		}
	}

	/// <summary>
	/// ネットワークモジュールインターフェースが持つ
	/// 属性クラスの親クラス。属性: ここではクラスに付加する新たなデータを指します。
	/// </summary>
	[System.AttributeUsage( System.AttributeTargets.Method, 
											AllowMultiple = true)]
	public class PSPMethodAttribute : System.Attribute
	{
		public PSPMethodAttribute( string str )
		{
			m_desc = str;
		}

		private string	m_desc = string.Empty;
		/// <summary>
		/// 属性データ用    ベタ文字列
		/// </summary>
		public string Desc{
			get { return m_desc; }
			set { m_desc = value; }
		}
	}

	///	<summary>
	/// 条件付きメソッドの属性
	/// </summary>
	[System.AttributeUsage( System.AttributeTargets.Method, 
		AllowMultiple = true)]
	public class	PSPMethodCondAttribute : System.Attribute
	{
		/// <summary>
		/// Positional arguments fill cond slots 0, 1 and 2 in order, so ("a", "b", "c", "r") gives
		/// cond {"a", "b", "c"} and right "r".
		/// </summary>
		public PSPMethodCondAttribute( string strCon1, string strCon2, string strCon3 , string strRight )
		{
			m_cond[0] = strCon1;
			m_cond[1] = strCon2;
			m_cond[2] = strCon3;

			m_right = strRight;
		}

		string[] m_cond = new string[]{ string.Empty , string.Empty, string.Empty };

		/// <summary>
		/// 条件文字列
		/// </summary>
		public string[]	cond{
			// The getter returns the stored array itself, so callers can change its elements. The
			// setter may replace it with an array of any length, which drops the three-slot
			// layout.
			get { return m_cond; }
			set{ m_cond = value; }
		}

		string m_right = string.Empty;

		public string right{
			get { return m_right; }
			set { m_right = value; }
		}
	}

	///	<summary>
	/// 引数属性のアトリビュート
	/// </summary>
	[System.AttributeUsage( System.AttributeTargets.Method, 
		AllowMultiple = true)]
	public class	PSPMethodDefArgAttribute : System.Attribute
	{
		public PSPMethodDefArgAttribute( string strarg )
		{
			m_arg = strarg;
		}

		private string m_arg = string.Empty;
		/// <summary>
		/// ベタ文字列
		/// </summary>
		public string arg{
			get { return m_arg; }
			set { m_arg = value; }
		}
	}
}
