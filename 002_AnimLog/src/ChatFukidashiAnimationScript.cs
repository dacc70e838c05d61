/*
 * Fades a speech-bubble sprite in, holds it, fades it out and hides it, driven by a state machine
 * in Update. Start makes the sprite transparent, hides its renderer and parks it in SA_NONE.
 * ReStart moves it to SA_INIT, and Update then steps through START, WAIT, EXIT and END. Each
 * phase's elapsed time is measured in TransitTime_. The optional parent and text objects are shown
 * and hidden alongside the sprite. The text object's material also receives the same fading
 * colour.
 */
using UnityEngine;

public class ChatFukidashiAnimationScript : MonoBehaviour
{
	private SIGN_ANIMATION	SignStatus_;		// 現在のステータス
	private PackedSprite	Sprite_;			// パックされたスプライト
	/// <summary>
	/// Reset to 0 at INIT and at the START-to-WAIT and WAIT-to-EXIT changes, so it measures time
	/// within the current phase.
	/// </summary>
	private	float			TransitTime_;		// アニメーション時間

	public float	MoveDist	= 0;			// 移動距離
	public float	target_y	= 0f;

	private float	StartSecond		= 0.1f;		// スタートの秒数
	private float	WaitSecond		= 2.0f;		// 待機の秒数
	private float	ExitSecond		= 0.2f;		// エンドの秒数

	public GameObject	m_parent_obj;	// 移動制御用Object
	public GameObject	m_text_obj;		// テキストオブジェクト

	public float	move_wait = 0;

	enum SIGN_ANIMATION
	{
		SA_NONE = 0,
		SA_INIT,
		SA_START,
		SA_WAIT,
		SA_EXIT,
		SA_END,
	}

	void Start()
	{
		Sprite_ = this.GetComponent<PackedSprite>();

		// アルファ値を透明にして、まだ見えない状態へ
		Sprite_.SetColor( new Color( 1.0f, 1.0f, 1.0f, 0.0f ));

		TransitTime_ = 0.0f;

		// These durations are divisors in the alpha calculations. A zero is replaced with one
		// second, while a negative value is kept.
		if( StartSecond == 0.0f ){
			StartSecond = 1.0f;
		}
		if( WaitSecond == 0.0f ){
			WaitSecond = 1.0f;
		}
		if( ExitSecond == 0.0f ){
			ExitSecond = 1.0f;
		}

		SignStatus_ = SIGN_ANIMATION.SA_NONE;

		// The bubble stays hidden until ReStart is called.
		this.renderer.enabled = false;
	}

	public void ReStart()
	{
		SignStatus_ = SIGN_ANIMATION.SA_INIT;
	}

	void Update()
	{
		// The sprite's colour is copied here, changed by the current phase, and written back with
		// a clamped alpha at the end.
		Color	color = Sprite_.color;

		// Time also accumulates in NONE and END. INIT resets it before fading begins.
		TransitTime_ += Time.deltaTime;

		switch( SignStatus_ )
		{
		case SIGN_ANIMATION.SA_NONE:
			break;

		case SIGN_ANIMATION.SA_INIT:
			SignStatus_ = SIGN_ANIMATION.SA_START;
			this.renderer.enabled = true;
			if( m_parent_obj != null ){
				m_parent_obj.renderer.enabled = true;
			}
			if( m_text_obj != null ){
				m_text_obj.renderer.enabled = true;
			}

			color.a = 0.0f;
			TransitTime_	= 0.0f;
			break;

		case SIGN_ANIMATION.SA_START:
			// アルファ値を変更して、見えるようにする
			color.a = TransitTime_ / StartSecond;
			// The text receives alpha before clamping. For example, with StartSecond 0.1 and
			// TransitTime_ 0.12, the text gets 1.2 while the sprite gets 1.0.
			if( m_text_obj != null ){
				m_text_obj.renderer.material.SetColor("_Color", color );
			}

			// 指定時間経過したら、次のフレームへ
			if( TransitTime_ >= StartSecond )
			{
				TransitTime_ = 0.0f;
				SignStatus_ = SIGN_ANIMATION.SA_WAIT;
			}
			break;

		case SIGN_ANIMATION.SA_WAIT:
			// A negative WaitSecond keeps the bubble in WAIT, fully shown, until ReStart is
			// called.
			if( WaitSecond < 0 ){
				break;
			}

			// 指定時間経過したら、次のフレームへ
			if( TransitTime_ >= WaitSecond )
			{
				TransitTime_ = 0.0f;
				SignStatus_ = SIGN_ANIMATION.SA_EXIT;
			}
			break;

		case SIGN_ANIMATION.SA_EXIT:
			// アルファ値を変更して、見えなくする
			color.a = 1.0f - TransitTime_ / ExitSecond;
			if( m_text_obj != null ){
				m_text_obj.renderer.material.SetColor("_Color", color );
			}

			// 指定時間経過したら、次のフレームへ
			if( TransitTime_ >= ExitSecond )
			{
				// TransitTime_ is not reset here. END needs no timing.
				SignStatus_ = SIGN_ANIMATION.SA_END;
			}
			break;

		case SIGN_ANIMATION.SA_END:
			// 非表示に
			this.renderer.enabled = false;
			if( m_parent_obj != null ){
				m_parent_obj.renderer.enabled = false;
			}
			if( m_text_obj != null ){
				m_text_obj.renderer.enabled = false;
			}
			break;
		}

		// Colorに戻す前に、Clampを挟んで負数にならないようにする
		color.a = Mathf.Clamp( color.a, 0.0f, 1.0f );

		Sprite_.SetColor (color);

	}
	public bool	IsPlay()
	{
		// True in every state except SA_NONE, including SA_END after the bubble has faded out and
		// been hidden.
		return	(SignStatus_!=SIGN_ANIMATION.SA_NONE)? true : false;
	}
	public void	SetScale( float sx, float sy )
	{
		// The Z scale is always set to 1. The text object, if present, gets the same scale.
		this.gameObject.transform.localScale = new Vector3(sx,sy,1.0f);
		if( m_text_obj != null ){
			m_text_obj.transform.localScale = new Vector3(sx,sy,1.0f);
		}
	}
}
