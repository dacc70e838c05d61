/*
 * Hosts a generic message window. Awake instantiates the window prefab as a child, copies the
 * inspector settings into it, centres its text, and points its OK, Cancel and Close buttons at
 * TapOK, TapCancel and TapClose. It also registers TapClose as the back-key handler, so the back
 * key acts like Close. Callers poll Status, which stays NONE until the first result arrives.
 */
using UnityEngine;

public class PoleGenericWindowScript : MonoBehaviour
{
	// Exposed
	public GameObject prefabGenericWindow;
	public Vector2    m_WindowSize     = new Vector2( 320, 240 );
	public bool       m_IsBgPlate      = true;
	public string     m_InitialText;
	public GenericWindow.WINDOW_BUTTON_TYPE m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
	public FontRenderTexture.EAlign m_Align = FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE;
	public bool		  m_IsCloseButton  = true; 

	#region [Status]
	public enum STATUS
	{
		NONE,
		// OK
		OK,
		// CANCEL
		CANCEL,
		// CLOSE
		CLOSE,
		// Names other windows' callers give the state before any result (no button tapped yet).
		BUSY = NONE,
		PENDING = NONE,
		PLING = NONE,
		WAITING = NONE,
		SCREEN_DETAIL = NONE,
		MAX = NONE,
	};
	
	// The window's step, read from Status: OPEN while no result has come yet.
	public static class STEP
	{
		public const STATUS OPEN = STATUS.NONE;
	}
	
	// The window's state, read from Status: SHOWING while no result has come yet.
	public static class GenericWindowStatus
	{
		public const STATUS SHOWING = STATUS.NONE;
	}
	
	protected STATUS m_Status;
	
	public STATUS Status
	{
		get { return m_Status; }
	}
	#endregion

	#region [MethodsSub]
	/// <summary>
	/// Makes the button call the named method on this component when tapped. Objects without a
	/// UIButton are left alone, so that result is simply never reported.
	/// </summary>
	private void SetInvokeMethod( GameObject obj, string method )
	{
		if ( null == obj ) { return; }
		
		UIButton button = obj.GetComponent<UIButton>();
		if( null == button ) { return; }
		
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke           = method;
	}
	
	/// <summary>
	/// Places the text area in the middle of the window, with half the spare width to the right and
	/// half the spare height downward. For a 320x240 window and a 280x200 text area, the offset is
	/// (20, -20).
	/// </summary>
	private void Centering( GenericWindow window )
	{
		window.m_SystemFontSpriteOffset.x = (window.m_WindowSize.x - window.m_SystemFontSprite.m_TextAreaSize.x) / 2;
		window.m_SystemFontSpriteOffset.y = (-window.m_WindowSize.y + window.m_SystemFontSprite.m_TextAreaSize.y) / 2;
	}
	#endregion

	#region [MonoBehaviors]
	// Use this for initialization
	public virtual void Awake()
	{
		// 状況を戻す。
		m_Status = STATUS.NONE;
		
		// ウィンドウを生成
		GameObject obj  = Instantiate( prefabGenericWindow ) as GameObject;
		// If the prefab fails to instantiate, Awake returns before pushing the back delegate.
		if ( null == obj ) { return; }
		
		// 親に登録し、位置を合わせる。
		obj.transform.parent        = this.transform;
		obj.transform.localPosition = Vector3.zero;
		
		GenericWindow window = obj.GetComponent<GenericWindow>();
		if ( window ) {
			window.m_WindowSize             = m_WindowSize;
			window.m_IsBgPlate              = m_IsBgPlate;
			window.m_ButtonType             = m_ButtonType;
			window.m_SystemFontSprite.m_WrappingWidth 
				= window.m_SystemFontSprite.m_TextAreaSize.x;
			window.m_SystemFontSprite.m_Align = m_Align;
			window.m_Text					= m_InitialText;
			window.m_IsCloseButton			= m_IsCloseButton;
			Centering( window );
			
			// コールバック取得
			SetInvokeMethod( window.m_OkButton,      "TapOK"     );
			SetInvokeMethod( window.m_CancelButton,  "TapCancel" );
			SetInvokeMethod( window.m_CloseButtonObject, "TapClose" );
		}

		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.TapClose);
	}

	#endregion

	#region [ButtonCallback]
	/// <summary>
	/// Only the first result counts. Later taps return here, so the unregister and pop below run at
	/// most once per window, matching the single push in Awake.
	/// </summary>
	protected void SetResult(STATUS setStatus)
	{
		if (m_Status != STATUS.NONE)
		{
			return;
		}

		this.m_Status = setStatus;

		QuitManager.UnregisterBackDelegate(this.TapClose);
		QuitManager.PopBackDelegate();
	}

	public void TapOK()
	{
		this.SetResult(STATUS.OK);
	}
	
	public void TapCancel()
	{
		this.SetResult(STATUS.CANCEL);
	}
	
	public void TapClose()
	{
		this.SetResult(STATUS.CLOSE);
	}

	#endregion
}
