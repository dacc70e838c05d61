/*
 * Builds the popup that reports a strengthened item's result by comparing its state before and
 * after. Start sets up the GenericWindow and fills the title, before and after texts from
 * m_StrengthBefore and m_StrengthAfter. It routes both the OK button and the back key to TapOK,
 * and sets m_bDrawFlag. The first Update then draws the title, m_YajirushiText and info texts into
 * the window's system font sprite once. TapOK unregisters the back handler and destroys the whole
 * popup.
 */
using UnityEngine;

public class StatusEquipStrengthResultWindowScript : MonoBehaviour
{
    public GameObject m_GenericWindow;
    public StatusSystemFont m_TitleText;
    public SpriteText m_BeforeText;
    public StatusSystemFont  m_YajirushiText;
    public SpriteText m_AfterText;
	public StatusSystemFont m_InfoText;
	public SIM_ItemList m_StrengthBefore;
	public SIM_ItemList m_StrengthAfter;

    /// <summary>
    /// Inline color markup placed before a run of text; s_RedWord holds the same color as the
    /// Color32 that Start gives to m_InfoText.
    /// </summary>
    private static string s_WhiteWord = "[#FFFFFFFF]";
    private static string s_RedWord = "[#FF3F3FFF]";
    
    private bool m_bDrawFlag = false;
    private GenericWindow m_gwnd;
    
	// ------------------------------------------------------------
	// Startメソッド
	// ------------------------------------------------------------
	void Start () {
	    // Without a window object Start stops here, so no texts are filled and no back-key handler
	    // is registered.
	    if(m_GenericWindow == null){
	      return;
	    }
	    
	    m_gwnd = m_GenericWindow.GetComponent<GenericWindow>();
	    if(m_gwnd){
	      m_gwnd.m_WindowSize = new Vector2(480f,350f);
	      m_gwnd.m_IsBgPlate = true;
	      m_gwnd.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
	      m_gwnd.m_SystemFontSprite.m_Align
		= FontRenderTexture.EAlign.ALIGN_CENTER_TOP;
	      m_gwnd.m_Text = " ";
	      m_gwnd.m_IsCloseButton = false;
	      SetOkButtonMethodToInvoke( this, "TapOK" );
	
	      m_bDrawFlag = true;
	    }
	    
	    m_TitleText.Text = MLTable.GetString( 2159 );
	    // Passing the before item as both base and item makes every compared value equal. The
	    // before line is therefore all white, except that a reached max level is always shown in
	    // red.
	    m_BeforeText.Text = MakeItemInfo( m_StrengthBefore, m_StrengthBefore );
	    // The after line is compared against the before item, so each value that changed is red;
	    // e.g. level 3 becoming 4 with max 10 yields the level part " [#FF3F3FFF]4[#FFFFFFFF]".
	    m_AfterText.Text = MakeItemInfo( m_StrengthBefore, m_StrengthAfter );
	    // The red info message appears only when the level itself changed, not for an experience
	    // gain alone.
	    if( m_StrengthBefore.level != m_StrengthAfter.level ){
			m_InfoText.Text = MLTable.GetString( 2156 );
			m_InfoText.m_Color = new Color32( 255, 63, 63, 255 );
		}
	    QuitManager.RegisterBackDelegate( TapOK );
	}
	
	// 表示テキストの生成
	private static string MakeItemInfo( SIM_ItemList itemBase, SIM_ItemList item_list )
	{
		string	strInfo = string.Empty;
		if( item_list != null )
		{
			strInfo  = MakeItemLevelString( itemBase, item_list );
			strInfo += "    ";
			strInfo += MakeItemExpString( itemBase, item_list );
		}
		return strInfo;
	}
    public static string MakeItemLevelString( SIM_ItemList itemBase, SIM_ItemList itemList )
    {
        // Starts with the localized level caption. At or above max_level the number is replaced by
        // localized string 2460 in red; otherwise the level is red only when it differs from
        // itemBase.
        string strInfo = MLTable.GetString(1950);
        if (itemList.level < itemList.max_level) {
            strInfo += string.Format( " {0}{1}{2}"
                                      , itemBase.level == itemList.level ? s_WhiteWord : s_RedWord
                                      , itemList.level.ToString()
                                      , s_WhiteWord );
        } else {
            strInfo +=  string.Format( " {0}{1}{2}"
                                       , s_RedWord
                                       , MLTable.GetString(2460)
                                       , s_WhiteWord );
        }

        return strInfo;
    }

    private static string MakeItemExpString( SIM_ItemList itemBase, SIM_ItemList itemList )
    {
        // Shows exp/next_exp with each value red when it differs from itemBase; once level reaches
        // max_level only localized string 2460 is shown, in red.
        string strInfo = MLTable.GetString(2160);
        if( itemList.level < itemList.max_level ) {
            strInfo += string.Format(" {0}{1}{2}/{3}{4}{5}"
                                     , itemBase.exp == itemList.exp ? s_WhiteWord : s_RedWord
                                     , itemList.exp.ToString()
                                     , s_WhiteWord
                                     , itemBase.next_exp == itemList.next_exp ? s_WhiteWord : s_RedWord
                                     , itemList.next_exp.ToString()
                                     , s_WhiteWord );
        } else {
            strInfo += string.Format(" {0}{1}"
                                     , s_RedWord
                                     , MLTable.GetString(2460)
                                     , s_WhiteWord );
        }

        return strInfo;
    }


    // ------------------------------------------------------------
    // SetOkButtonMethodToInvoke
    // ------------------------------------------------------------
    public void SetOkButtonMethodToInvoke( MonoBehaviour cSelf, string cMethodName ){
      if(m_gwnd){
	UIButton okButton = m_gwnd.m_OkButton.GetComponent< UIButton >();
	okButton.scriptWithMethodToInvoke = cSelf;
	okButton.methodToInvoke = cMethodName;
      }
    }


    // ------------------------------------------------------------
    // TapOK
    // ------------------------------------------------------------
    private void TapOK()
    {
        // Unregistered before Destroy so the back key no longer calls into this popup once it is
        // gone.
        QuitManager.UnregisterBackDelegate( TapOK );
        Destroy(this.gameObject);
    }
    


    // ------------------------------------------------------------
    // Updateメソッド
    // ------------------------------------------------------------
    void Update () {
        if(m_bDrawFlag){
            m_bDrawFlag = false;

            if(m_gwnd){
                // The origin is half the window size shifted by this object's position, with x
                // negated; e.g. size 480x350 at position (10,20) gives (230,195).
                Vector2 vCenter = new Vector2(0,0);
                vCenter.x = m_gwnd.Size.x*0.5f;
                vCenter.y = m_gwnd.Size.y*0.5f;
                vCenter += new Vector2(-transform.position.x,transform.position.y);

                SimpleSpriteSystemFont systemFontSprite = m_gwnd.m_SystemFontSprite;
                systemFontSprite.gameObject.SetActive(true);
                systemFontSprite.InitializeTextSettings();
                systemFontSprite.BeginDraw();

                m_TitleText.DrawText( systemFontSprite, vCenter );
                m_YajirushiText.DrawText( systemFontSprite, vCenter );
				m_InfoText.DrawText( systemFontSprite, vCenter );

                systemFontSprite.EndDraw();
            }

        }
    }
}
