/*
 * Holds static state that outlives scene changes for the alliance board screens. This covers the
 * chosen thread and page, where the transition came from, and the fields of a report being shown
 * or written. It also keeps a one-shot flag for arriving from battle history and the alliance ID
 * to query. Values stay until they are overwritten; only the battle-history flag resets itself
 * when it is read.
 */
using UnityEngine;

[AddComponentMenu("")]
public static class AllianceBBSContextScript
{
	public static SIM_AllianceBbs.Thread s_Thread;

	public static int s_Page;

	public enum Transition
	{
		New,
		Writing,
		Content
	};

	//独自通信用
	public static bool s_ShowMode = false;		//データ取得モードかどうか
	public static bool s_RetAdd = false; 		//追加した報告書かどうか
	public static bool s_Detail = false;		//詳細フラグ
	public static int  s_ShowId;				//表示ID
	public static string s_Title;				//件名
	public static string s_BodyText;			//本文
	private static bool s_TransitionAddReport = false;	//戦闘履歴の追加から遷移したかどうかのフラグ.
	/// <summary>
	/// Starts at -1, which RecvAllianceID returns until SendAllianceID is called; reading never
	/// resets it.
	/// </summary>
	private static int s_RequestAllianceID = -1;			//問い合わせ先のアライアンスID はアライアンス詳細から

	public static Transition s_From;


	/// <summary>
	/// 戦闘履歴から遷移したことを、シーンを超えて伝えるためにセットする.
	/// </summary>
	public static void SetTansitionAddReport()
	{
		s_TransitionAddReport = true;
	}

	
	/// <summary>
	/// 戦闘履歴から遷移したかどうかの情報をシーンを超えて受け取る.
	/// 一度参照したら、OFFになる.
	/// </summary>
	/// <returns></returns>
	public static bool RecvTansitionAddReport()
	{
		bool b = s_TransitionAddReport;
		s_TransitionAddReport = false;

		return b;
	}

	/// <summary>
	/// 公開画面に遷移する際に問い合わせ先のアライアンスIDをセットする.
	/// </summary>
	public static void SendAllianceID( int allianceID )
	{
		s_RequestAllianceID = allianceID;
	}

	/// <summary>
	/// セットしてあるアライアンスIDを受け取る。
	/// </summary>
	/// <returns></returns>
	public static int RecvAllianceID()
	{
		int b = s_RequestAllianceID;
		return b;
	}

}
