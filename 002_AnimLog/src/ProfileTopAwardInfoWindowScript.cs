/*
 * Shows an award's details: Set creates a 384 by 384 generic window as a child, with no buttons,
 * the award's text with line breaks converted, and the award name as the title. The window's close
 * button and the back key both call CloseWindow, which removes the back handler and destroys this
 * whole object.
 */
using UnityEngine;
using ML = MasterLiterature;

[AddComponentMenu("")]
public class ProfileTopAwardInfoWindowScript : MonoBehaviour {
    // ブラシを使用した表示
	public SimpleSpriteSystemFont	m_Title;
    protected SIM_Award m_Award;
    /// <summary>
    /// Centers the text area: the x offset is half the spare width and the y offset is half the
    /// spare height, negated. For a 384 window with a 300 by 200 text area, x is 42 and y is -92.
    /// </summary>
    void Centering( GenericWindow window )
    {
        window.m_SystemFontSpriteOffset.x = ( window.m_WindowSize.x - window.m_SystemFontSprite.m_TextAreaSize.x ) / 2.0f;
        window.m_SystemFontSpriteOffset.y = ( -window.m_WindowSize.y + window.m_SystemFontSprite.m_TextAreaSize.y ) / 2.0f;
    }

    public void Set( SIM_Award award )
    {
        m_Award = award;

        GameObject instance = Instantiate(ResourceManager.Load( "Window/GenericWindow" )) as GameObject;
        if (instance == null)
        {
            return;
        }
        instance.transform.parent = transform;
        instance.transform.position = transform.position;

        GenericWindow window = instance.GetComponent<GenericWindow>();
        window.m_WindowSize = new Vector2( 384, 384 );
        window.m_IsBgPlate = true;
        window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
        window.m_Text = HTMLUtility.ProcessNewLine( m_Award.msg_now_1 );
        Centering( window );

        // CloseButtonイベントハンドラ設定
        UIButton button = window.m_CloseButtonObject.GetComponent<UIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "CloseWindow";

        // タイトル設定
        m_Title.m_Text = m_Award.name;
        m_Title.SetText();
    }

    void Awake()
    {
        QuitManager.RegisterBackDelegate(CloseWindow);
    }

    //! ボタンをタップしたとき.
    private void CloseWindow()
    {
        QuitManager.UnregisterBackDelegate(CloseWindow);
        DestroyObject(gameObject);
    }    
}
