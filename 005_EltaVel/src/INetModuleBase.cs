namespace EltaVel
{
	/// <summary>
	/// 生成するネットワークインターフェースのベースインターフェース
	/// <para>なりかわり用のクラスがこのインターフェースを実装してください。</para>
	/// <para>このインターフェースにはロジック側が配置する共通インターフェースを定義しています。</para>
	/// </summary>
	public interface INetModuleBase
	{
		///<summary>
		/// 特定の文字列を置換します。
		/// <para>元々の TextOutの内容にTextIn を展開したものが積まれてきます。</para>
		/// </summary>
		/// <param name="TextIn">置換えられる文字列</param>
		/// <param name="TextOut">置換えた文字列</param>
		/// <returns>0: 正常終了 / 0以外: エラー</returns>
		int Substitute( string TextIn, ref string TextOut );

		/// <summary>
		/// 特定の文字列を置換します。
		/// </summary>
		/// <param name="TextIn">置換えられる文字列</param>
		/// <returns>置換えた文字列</returns>
		string Substitute( string TextIn );

		/// <summary>
		/// 任意のファンクションを呼び出します。
		/// </summary>
		/// <param name="FuncName">ファンクション名</param>
		/// <param name="Arg">引数</param>
		/// <returns>0: 正常終了 / 0以外: エラー</returns>
		int CallFunction(string FuncName, string Arg);
	}
}
