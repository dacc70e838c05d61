/// <summary>
/// States of the title scene (TitleControl). START is the value a new title starts in; AUTH and
/// LOGIN replies move it on, and GO_TO_SCENE / GO_TO_REGIST_NAME start the scene change once and
/// go to END.
/// </summary>
public enum TITLE_STATE
{
	START = 0,			//!< ボタン待ち
	AUTH_WAIT,			//!< AUTH応答待ち
	LOGIN_REQ,			//!< LOGIN送信
	LOGIN_WAIT,			//!< LOGIN応答待ち
	GO_TO_SCENE,		//!< 次のシーンへ
	GO_TO_REGIST_NAME,	//!< 名前登録(オープニング)へ
	END,				//!< 遷移済み
	ERROR,				//!< エラーダイアログ待ち
}
