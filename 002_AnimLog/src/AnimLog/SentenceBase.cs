/*
 * The base for per-command parsers. Accept passes the arguments straight to AcceptImp, where each
 * subclass reads them and writes the results into m_Context.
 */
namespace AnimLog
{
	/** 戦闘スクリプト１行（コマンド）の解析クラス */
	public abstract class SentenceBase
	{
		/** 解析結果を書き込む共有コンテキスト */
		public SentenceContext m_Context;

		/** 行頭のコマンド名 */
		public abstract string Code();

		/** コマンド名を除いた引数の数 */
		public abstract int NumArgument();

		/** arguments[0] はコマンド名、以降が引数 */
		public abstract void AcceptImp( string[] arguments );

		public void Accept( string[] arguments )
		{
			AcceptImp( arguments );
		}
	}
}
