/*
 * Runs a queued server-request pipeline and also provides static clock and time-formatting
 * helpers. Request enqueues a ServerWebRequest and hands it to ServerWebAccessScript. Wakeup arms
 * the state machine, and Update then polls the front request every frame, collecting each finished
 * request's CIResponse until a request marked as terminator closes the batch. The closed batch is
 * copied into the list that GetResponseData returns. After that, either the stored callback method
 * is invoked, or an error dialog is shown and the request's error delegate runs once the player
 * presses OK. The static entry points all go through the instance registered in Awake.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class ServerWebAccessMain : MonoBehaviour {
	

	public Phase ePhase;
	public Queue<ServerWebRequest> queWebRequest;	//!< キュー更新
	public ServerWebRequest oLastRequest;			//!< キューから送信された最新のリクエスト
	public int iCount;								//!< カウント
	public string m_Invoke = string.Empty;			//!< コールバック先メソッド
	
	public MonoBehaviour m_CallbackScript; 			//!< コールバック先スクリプト
	
	/// <summary>
	/// Responses of the batch still in progress; moved into m_ResponseDataFix and cleared when a
	/// terminator request finishes.
	/// </summary>
	private List<CIResponse> m_ResponseData; 		//!< レスポンスデータ
	private List<CIResponse> m_ResponseDataFix; 	//!< 受信レスポンス確定リスト
	/// <summary>
	/// Set by a failure in the current batch and cleared only after the error dialog is
	/// acknowledged in the ERROR phase.
	/// </summary>
	private bool		m_ErrorFlg;					//!< エラーフラグ

	
	// エラー情報格納構造体
	protected class ErrorData {
		public int code;
		public string mes;
		public ServerWebRequest.ErrorDelegate dlgt;
		public ServerConst.RESPONSE_TYPE type;
		
		// コンストラクタ
		public ErrorData(){
			this.mes = string.Empty;
		}

		public void Init()
		{
			this.code = 0;
			this.mes = string.Empty;
			this.dlgt = null;
			type = ServerConst.RESPONSE_TYPE.UNKNOWN;
		}
	}
	
	/// <summary>
	/// Details of the failure that will be reported; reset by Init after the dialog is handled.
	/// </summary>
	protected ErrorData m_errorData;
	
	public enum Phase{
		WAIT = 0,		//!< 待機
		WaitRequest1,	//!< リクエスト待機
		ACCESS_WAIT,	//!< アクセス後の返り値待機
		CONNECT_COMPLETE,//!< 最終的な」コールバック呼び出し
		ERROR_INIT,		//!< エラー初期化
		ERROR,			//!< エラー表示
		MAX
	}

	
	// サーバー時間測定用
	private static long m_ServerTime;
	private static float m_ServerTimeSetTime;
	
	public static long ServerTime {
		get {return m_ServerTime;}
		set {
			m_ServerTime = value;
			m_ServerTimeSetTime = Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// ServerTime advanced by the whole seconds elapsed since it was set: set to 1000 and read 2.7
	/// s later, it gives 1002.
	/// </summary>
	public static long CurrentTime {
		get {
			return ServerTime + (long)(Time.realtimeSinceStartup - m_ServerTimeSetTime);
		}
	}


	
	//リロード時間測定(アプデなど)
	private static long m_ReloadTime;
	private static float m_ReloadTimeSetTime;
	
	public static long ReloadTime {
		// Counts down: set to 60 and read 10.4 s later, it gives 50.
		get { return m_ReloadTime - (long)(Time.realtimeSinceStartup - m_ReloadTimeSetTime); }
		set {
			m_ReloadTime = value;
			m_ReloadTimeSetTime = Time.realtimeSinceStartup;
		}
	}
	
	// 日付フォーマット
	public enum DateStyle {
		NORMAL,
		SHORT_DATE,
		LONG_DATE,
		SHORT_TIME,
		LONG_TIME,
	}

	// 時間処理
	protected static long m_BaseRealTime;
	protected static long m_RealTime;
	private static float m_RealTimeSetTime;
	public static long BaseRealTime {
		get { return m_BaseRealTime; }
		set {
			m_BaseRealTime = value;
			// Setting the base also restarts RealTime from the same value.
			RealTime = value;
		}
	}

	public static long RealTime {
		// Unlike CurrentTime this is in milliseconds: 1.5 s after being set to 5000, it reads
		// 6500.
		get { return m_RealTime + (long)((Time.realtimeSinceStartup - m_RealTimeSetTime) * 1000.0); }
		set {
			m_RealTime = value;
			m_RealTimeSetTime = Time.realtimeSinceStartup;
		}
	}
	protected static long m_BaseGameTime;
	public static long BaseGameTime {
		get { return m_BaseGameTime; }
		// Stored multiplied by 1000 so it matches the millisecond arithmetic in AdjustRTC.
		set { m_BaseGameTime = value * 1000; }
	}

	// サーバーリアクション時の時差調整
	public static void AdjustRTC(long new_server_tm) {
		// Shifts RealTime by how far the server clock moved past the base game time: with
		// BaseGameTime set to 100 (stored as 100000), AdjustRTC(130) gives base real time plus
		// 30000 ms.
		RealTime = m_BaseRealTime + (new_server_tm * 1000 - m_BaseGameTime);
	}

	// 指定した時刻までの残り時間を取得
	public static long GetSecondsRemaining( long time ) {
		// Clamped at zero, so a time already past reads 0 rather than a negative value.
		long value = time - CurrentTime;
		if( value < 0 ) {
			value = 0;
		}
		return value;
	}

	public static long GetSecondsFromCurrent(long time)
	{
		long value = time - CurrentTime;
		
		return value;
	}
	
	// 秒から、h,m,sを求める
	public static string GetStringFromSecond( long second )
	{
		return GetStringFromSecond(second, string.Empty);
	}

	public static string GetStringFromSecond( long second, string format )
	{
		// Example: 3725 gives h=1, leaving 125, then m=2, leaving 5, formatted as 01:02:05 with
		// the default format.
		long h = second / 3600;
		second -= h * 60 * 60;	// 時間
		long m = second / 60;
		second -= m * 60;	// 分
		
		string ret = string.Format( format == string.Empty ? "{0:d2}:{1:d2}:{2:d2}" : format, h, m, second);		// 秒
		
		return ret;
	}

	public static string GetStringFromSecondToDay( long second )
	{
		// Example: 90061 gives d=1 and a remainder of 3661, so it prints 1, the MLTable string,
		// then 01:01:01; under one day, no day part is shown.
		long d = second / 86400;
		second -= d * 60 * 60 * 24;
		long h = second / 3600;
		second -= h * 60 * 60;	// 時間
		long m = second / 60;
		second -= m * 60;	// 分
		
		if (d >= 1) {
			return string.Format("{0:d1}{1} {2:d2}:{3:d2}:{4:d2}", d, MLTable.GetString(1857), h, m, second);
		} else {
			return string.Format("{0:d2}:{1:d2}:{2:d2}", h, m, second);
		}
	}

	protected static DateTime getDateTime(long second) {
		// Unix epoch plus RealTime as milliseconds, then plus the given seconds, so second is an
		// offset from the current RealTime and not an absolute timestamp.
		DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, 0);

		dt = dt.AddMilliseconds(RealTime);

		dt = dt.AddSeconds(second);
		
		return dt;
	}

	protected static string getDateTimeStringWithStyle(DateTime dt, DateStyle style, System.Globalization.CultureInfo cinfo = null) {
		if (cinfo == null) cinfo = System.Globalization.CultureInfo.CurrentCulture;

		// cinfo applies only to the NORMAL case; the four styled cases call DateTime's
		// parameterless formatters, which use the current culture.
		string str = dt.ToString(cinfo);
		switch(style) {
		case DateStyle.SHORT_DATE: str = dt.ToShortDateString(); break;
		case DateStyle.LONG_DATE: str = dt.ToLongDateString(); break;
		case DateStyle.SHORT_TIME: str = dt.ToShortTimeString(); break;
		case DateStyle.LONG_TIME: str = dt.ToLongTimeString(); break;
		default: break;
		}
		
		return str;
	}
	public static string GetDateTimeString(long second, DateStyle style) {
		DateTime dt = getDateTime(second);
		System.Globalization.CultureInfo lang = System.Globalization.CultureInfo.CurrentCulture;

		return getDateTimeStringWithStyle(dt, style, lang);
	}

	// 外から呼びたくないけどどうしてもこうなっちゃう
	protected static ServerWebAccessMain m_instance = null;


	/// <summary>
	/// エラーメッセージ番号(サーバで使われるエラーコードが入る)
	/// </summary>
	protected static int m_latestErrorCode = 0;		//!< 直近のエラーコード	
	public static int LatestErrorCode { 
		get { return m_latestErrorCode; }
		set { m_latestErrorCode = value; }
	}


	/// <summary>
	/// Needs the instance registered in Awake; returns false while the state machine is in an error
	/// phase.
	/// </summary>
	public static bool Wakeup()
	{
		return m_instance._wakeup();
	}

	public static bool Request( ServerWebRequest req)
	{
		return m_instance._request(req);
	}


	// エラーの取扱方法が特殊なコードの判定
	public static	bool	IsThroughErrorCode(int code)
	{
		// Only -4 yields true; the success code, the unknown code and all other codes give false.
		bool	flag = false;
		switch (code) {
		case ServerConst.COMPLETE_CODE:
		case ServerConst.UNKNOWN_CODE:
			break;
		case -4:
			// 本来はエラーですが、強制的にOKカテゴリに収めます.
			flag = true;
			break;
		}
		return flag;
	}

	// エラーのときtrueを返す
	public static	bool	IsErrorErrorCode(int code)
	{
		if( code != ServerConst.COMPLETE_CODE) {
			return true;	// エラー
		}
		return false;	// OK
	}

	// 致命的なエラーかどうか
	public static	bool	IsFatalErrorCode(int code)
	{
		// Examples: -1 and 100 are fatal, while 99 and 10000 are not.
		if( code < 0 ) {
			return true;
		}
		else if( 100 <= code && code < 10000 ) {
			return true;
		}
		return false;
	}


	protected bool _wakeup()
	{
		// An open quit dialog is cancelled and the phase reset to WAIT, so the check below always
		// re-arms.
		if( QuitManager.IsDispQuitDialog() ) {
			QuitManager.ForceCancelQuitDialog();		// キャンセルする
			ePhase = Phase.WAIT;						// 初期化
		}
		
		// Re-arming also resets the frame counter; ERROR_INIT, ERROR and CONNECT_COMPLETE refuse
		// the call.
		if(ePhase == Phase.WAIT  || ePhase == Phase.WaitRequest1) {
			ePhase = Phase.WaitRequest1;
			iCount = 0;
			return true;
		}
		return false;
	}

	// リクエスト
	protected bool _request( ServerWebRequest req){
		// Requests are enqueued before the hand-off, so Update handles them strictly in arrival
		// order.
		queWebRequest.Enqueue (req);

		// バックグラウンドへ
		ServerWebAccessScript.Receive(req);

		return true;
	}

	// 接続完了
	protected void processComplete()
	{
		// 何かコールバックがあったら
		if (m_CallbackScript != null) {
			// MonoBehaviour.Invoke calls the named method on the callback script with zero delay;
			// the name comes from the terminator request.
			m_CallbackScript.Invoke(m_Invoke, 0);
		}
		
		// 受信中のデータがあったら呼び出す
		if (queWebRequest.Count > 0) {
			// Requests queued during this batch start the next batch without another Wakeup.
			ePhase = Phase.WaitRequest1;
		} else {
			ePhase = Phase.WAIT;
		}
	}

//================================================ override

	private void Awake() {
		// Every static entry point dereferences this instance; OnDestroy clears it.
		m_instance = this;

		queWebRequest = new Queue<ServerWebRequest>();

		m_ResponseData = new List<CIResponse>();
		m_ResponseDataFix = new List<CIResponse>();
		m_errorData = new ErrorData();
	}

	
	private void Start() {
		ePhase = Phase.WAIT;
		iCount = 0;
		
		ServerComWork.CreateHeader();
	}
	
	
	private void OnDestroy() {
		m_instance = null;
	}
	
	
	private void Update () {
		switch (ePhase) {
		case Phase.WAIT:
			// 待機中
			break;
		case Phase.WaitRequest1:
			// Peek throws on an empty queue, so this phase expects Request to have queued
			// something. An unfinished request stays at the front and is checked again next frame.
			ServerWebRequest oRequest = queWebRequest.Peek();

			ServerWebRequest.Phase aPhase = oRequest.Check();
			
			// 完了
			if (ServerWebRequest.IsFinalStatus(aPhase)) {
				oRequest = queWebRequest.Dequeue();
				oLastRequest = oRequest;

				// 通信エラー
				if (oRequest.IsError ()) {
					
					// エラー時にコールバック関数を呼ばない
					// 理、通信に失敗している場合は CIResponse の初期化を行わないので無限ループするから
				    
					m_errorData.code   = oRequest.errorCode;
					// Transport failure: no response is added, and these values overwrite any
					// error already recorded for the batch.
					m_errorData.mes    = oRequest.error;
					m_errorData.dlgt   = oRequest.m_errDlgt;
					m_errorData.type   = oRequest.m_RequestType;
					m_ErrorFlg        = true;
					    
					    
				}	
				// サーバから返され何らかのエラー。
				else {
					// レスポンスを受ける
					if (oRequest.m_CallbackScript != null) {	// ネイティブ
						// Requests with a callback script get their response built by setReqest
						// according to the request type; the others use their own response
						// delegate.
						setReqest(oRequest);
					}else if (oRequest.m_respDlgt != null) {		// C#
						m_ResponseData.Add(oRequest.m_respDlgt(oRequest));
					}

					CIResponse response  = m_ResponseData[m_ResponseData.Count - 1];


					response.type			= oRequest.m_RequestType;
					// Only the first server-side error in a batch is recorded; once the flag is
					// set, later error codes are ignored.
					if( ! m_ErrorFlg ) {
						// The error check is skipped only when the request enables pass-through
						// and IsThroughErrorCode accepts the code.
						if( ! oRequest.m_throughErrorEnable || ! IsThroughErrorCode(response.res_code) ) {
							// 何らかのエラー発生 - エラーダイアログを出すのが普通の対処.
							if( IsErrorErrorCode(response.res_code) ) {
								m_errorData.code   = response.res_code;
								m_errorData.mes    = response.error;
								m_errorData.dlgt   = oRequest.m_errDlgt;
								m_errorData.type   = oRequest.m_RequestType;
								
								m_ErrorFlg        = true;
							}
						}
					}	
				}

				
				// 最後のリクエスト
				if(oRequest.m_IsTerminator) {
					// このクラスのコールバック先をセットする
					m_CallbackScript = oRequest.m_CallbackScript;
					m_Invoke         = oRequest.m_Invoke;
					
					
					// レスポンスを確定させる
					m_ResponseDataFix.Clear();
					// Copies the entries before clearing, so GetResponseData keeps this batch
					// until the next terminator replaces it.
					for ( int i = 0 ; i < m_ResponseData.Count; i++) {
						m_ResponseDataFix.Add(m_ResponseData[i]);
					}
					// レスポンスデータを初期化
					m_ResponseData.Clear();
					
					
					// エラー発生時はエラー処理へ
					if (m_ErrorFlg) {
						ePhase = Phase.ERROR_INIT;
					} else {
						// 正常に通信完了
						processComplete();
					}
				}
			}
			break;
			
		case Phase.ERROR_INIT:
			if( UIManager.Exists() ) {
				// Unlocks repeatedly until blockInput is false, so stacked input locks are all
				// released before the dialog appears.
				while( UIManager.instance.blockInput ) {
					UIManager.instance.UnlockInput();
				}
			}


			// Switching phase first makes this block run only once per error.
			ePhase = Phase.ERROR;
			
			ErrorDialog.Context ctxt;
			if( IsFatalErrorCode(m_errorData.code) ) {
				ctxt.fatal = true;
			}
			else {
				ctxt.fatal = false;
			}
			ctxt.text = m_errorData.mes;
			ctxt.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;

			
			ErrorDialog.SetDialog( ctxt );

			IndicatorView.Stop();

			break;
			
		case Phase.ERROR:
			// エラーダイアログが終了したら
			// エラーコードによって処理分け
			if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK) {
				// Waits each frame until the dialog ends with OK, then records the code and passes
				// the request type and fatal flag to the error delegate.
				LatestErrorCode = m_errorData.code;


				if (m_errorData.dlgt != null) {
					m_errorData.dlgt(m_errorData.type, IsFatalErrorCode(m_errorData.code));
				}
				if (queWebRequest.Count > 0) {
					ePhase = Phase.WaitRequest1;
				} else {
					ePhase = Phase.WAIT;
				}
				
				// Clearing the flag and the error data here lets the next batch start clean.
				m_ErrorFlg = false;
				m_errorData.Init();
				
			}
			break;
		case Phase.CONNECT_COMPLETE:
			break;
			
		default:
			break;
		}
		
		// フレームをインクリメント
		iCount ++;
	}


	public static List<CIResponse> GetResponseData()
	{
		return m_instance.m_ResponseDataFix;
	}

	public static bool IsConnecting()
	{
		// Only WaitRequest1 counts as connecting; the error phases are neither connecting nor
		// idle.
		return (m_instance.ePhase == Phase.WaitRequest1 );
	}

	public static bool IsIdle()
	{
		return (m_instance.ePhase == Phase.WAIT );
	}

	/// <summary>
	/// Only the four listed request types produce a response; any other type adds nothing to the
	/// batch.
	/// </summary>
	private void setReqest(ServerWebRequest oRequest) {
		switch(oRequest.m_RequestType) {
		case ServerConst.RESPONSE_TYPE.DebugAuth:
			m_ResponseData.Add(DebugAuth.close(oRequest));
			break;
		case ServerConst.RESPONSE_TYPE.BasePlayerLogin:
			m_ResponseData.Add(BasePlayerLogin.close(oRequest));
			break;
		case ServerConst.RESPONSE_TYPE.SimGotoCity:
			m_ResponseData.Add(SimGotoCity.close(oRequest));
			break;
		case ServerConst.RESPONSE_TYPE.SimFieldMap:
			m_ResponseData.Add(SimFieldMap.close(oRequest));
			break;

		default:
			// 未登録の接続
			break;
		}
	}
}
