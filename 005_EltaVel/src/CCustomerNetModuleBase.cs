namespace EltaVel
{
	/// <summary>
	/// 共通 ネットワークモジュールインターフェース
	/// <para>呼ぶ側に INetModuleBase をインスタンスにセットして使用します。</para>
	/// </summary>
	/// <remarks>顧客側からこれを呼ぶ事は無いはずです。</remarks>
	public class CCustomerNetModuleBase
	{
		//	成り代わるインターフェース "NME_PSXXX.DLL" の
		//		'メソッド CallFunction' を呼び出す為のインスタンス
		private INetModuleBase m_NetModuleBase;
		/// <summary>
		/// 成り代わり用のコードを持つインスタンスをセットします。
		/// </summary>
		/// <param name="moduleBase">成り代わり用のコードを持つインスタンス</param>
		public void SetModuleBase(INetModuleBase moduleBase)
		{
			// Substitute and CallFunction forward here without a null check, so this must be
			// called first. Until then, or after passing null, they throw NullReferenceException.
			// A later call replaces the target for every call that follows.
			m_NetModuleBase = moduleBase;
		}

		/// <summary>
		/// 特定の文字列を置換します。
		/// </summary>
		/// <param name="TextIn">置換えられる文字列</param>
		/// <param name="TextOut">置換えた文字列</param>
		/// <returns>0: 正常終了 / 0以外: エラー</returns>
		public int Substitute(string TextIn, ref string TextOut)
		{
			//	成り代わり先の関数を呼ぶ
			return m_NetModuleBase.Substitute( TextIn, ref TextOut ); 
		}

		/// <summary>
		/// 任意のファンクションを呼び出します。
		/// </summary>
		/// <param name="FuncName">ファンクション名</param>
		/// <param name="Arg">引数</param>
		/// <returns>0: 正常終了 / 0以外: エラー</returns>
		public int CallFunction(string FuncName, string Arg)
		{
			//	成り代わり先の関数を呼ぶ
			return m_NetModuleBase.CallFunction( FuncName, Arg );
		}

		/// <summary>
		/// 特定の文字列を置換します。
		/// </summary>
		/// <param name="TextIn">置換えられる文字列</param>
		/// <returns>置換えた文字列</returns>
		public string Substitute(string TextIn)
		{
			//	成り代わり先の関数を呼ぶ
			return m_NetModuleBase.Substitute( TextIn ); 
		}
	}
}
