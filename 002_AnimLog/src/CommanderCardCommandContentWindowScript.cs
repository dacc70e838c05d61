/*
 * Shows a pop-up with the name and description of one commander command or awakening. Each public
 * OpenWindow overload chooses a text rule and a value. The protected OpenWindow then hooks
 * CloseWindow into QuitManager's back handling, builds the generic frame, sets the name and adds
 * one list item holding the description. It adds an arrow slider only when that text is taller
 * than the list. CloseWindow undoes the QuitManager registration in reverse order and destroys the
 * whole object.
 */
using UnityEngine;

public class CommanderCardCommandContentWindowScript : MonoBehaviour
{
    //=============================================================================
    // public Exported
    //=============================================================================

	public GameObject			m_ArrowSliderPrefab;
	
	public UIScrollList			m_ScrollList;
	public SimpleSpriteSystemFont	m_NameText;

    //=============================================================================
    // private (non-static) methods.
    //=============================================================================

	protected delegate string DESC_REPLACE( string _desc, int _val_00 );
	
	protected void OpenWindow( int _command_id, DESC_REPLACE _delegate_desc_replace, int _val_00 )
	{
		//保留しているデリゲートを破棄し、新しく作成したデリゲート（クラス内メソッドのCloseWindow()）を登録
		QuitManager.PushBackDelegate();
		// Pushing before registering keeps the previous back handler, so CloseWindow can bring it
		// back with PopBackDelegate.
		QuitManager.RegisterBackDelegate(CloseWindow);
	
		// ウインドウのプレハブ化
		instantiateBaseWindow( this.transform );

		CommanderCommandDataBase.Command commandData = AppGlobal.GetCommanderCommand( _command_id );
		
		m_NameText.m_Text = commandData.name;
		
		// 内容のプレハブとスクロールバーのプレハブをそれぞれ生成する。
		GameObject go = instantiateListItem( _delegate_desc_replace(commandData.desc,_val_00) );
		m_ScrollList.AddItem( go );

		// The slider is created only when the content extends past the visible height; shorter
		// descriptions show without one.
		if( m_ScrollList.ContentExtents > m_ScrollList.viewableArea.y )
		{
			instantiateArrowSlider( this.transform );
		}
	}


	/// <summary>
	/// For example, a desc of "Power +&lt;val_00&gt;%" with a value of 15 becomes "Power +15%". The
	/// &lt;cblu&gt; and &lt;cdef&gt; tags are removed, not turned into colour.
	/// </summary>
	protected string DescReplaceCommand	( string _desc, int _val_00 )	{ return _desc.Replace( "<val_00>", _val_00.ToString() ).Replace( "<cblu>", string.Empty ).Replace( "<cdef>", string.Empty ); }
	protected string DescReplaceAwake	( string _desc, int _val_00 )	{ return _desc; }
		
	/// <summary>
	/// Commands substitute their rate into the text, while the Awake overload passes 0 and uses the
	/// text unchanged.
	/// </summary>
	public void OpenWindow( SIM_Commander.Command _command ) { OpenWindow( _command.id, DescReplaceCommand, _command.rate ); }
	public void OpenWindow( SIM_Commander.Awake _awake ) { OpenWindow( _awake.id, DescReplaceAwake, 0 ); }

	public void CloseWindow()
	{
		//直前に登録したデリゲート（クラス内メソッドのCloseWindow()）を破棄し、再度デリゲートをpush
		QuitManager.UnregisterBackDelegate(CloseWindow);
		// Unregistering comes before the pop, so this handler is gone before the earlier one is
		// restored.
		QuitManager.PopBackDelegate();
		
		Destroy( this.gameObject );
	}

	private void instantiateBaseWindow( Transform parentTransform )
	{
		UnityEngine.Object prefab = ResourceManager.Load( "Window/GenericWindow" );
	
		GameObject go = Instantiate( prefab ) as GameObject;
		go.transform.parent = parentTransform;
		go.transform.position = parentTransform.position;

		GenericWindow genericWindow = go.GetComponent<GenericWindow>();

		genericWindow.m_WindowSize = new Vector2( 644, 495 );
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		genericWindow.m_Text = string.Empty;

		// The close button calls CloseWindow by its name string, so renaming that method stops the
		// button from closing the window.
		UIButton button = go.transform.FindChild( "CloseButton" ).GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "CloseWindow";
	}
	
	public GameObject instantiateListItem( string text )
	{
		UnityEngine.Object prefab = ResourceManager.Load( "SIM/CommanderCardWindow/Prefabs/CommanderCardCommandContentWindowListItemPrefab" );
		
		GameObject go = Instantiate( prefab ) as GameObject;
		
		// <BR> markers become real newlines before drawing. The list's visible width is passed on
		// as the item's wrapping width.
		text = text.Replace( "<BR>", "\n" );
		
		CommanderCardCommandContentWindowListItemScript listItem = go.GetComponent<CommanderCardCommandContentWindowListItemScript>();
		listItem.Setup( text, m_ScrollList.viewableArea.x );
		
		return go;
	}

	private void instantiateArrowSlider( Transform parentTransform )
	{
		UnityEngine.GameObject go = Instantiate( m_ArrowSliderPrefab ) as UnityEngine.GameObject;
		go.transform.parent = parentTransform;
		go.transform.position = parentTransform.position;
		
		ArrowSliderScript script = go.GetComponent<ArrowSliderScript>();
		
		script.m_SnapScrollList = true;
		script.m_AutoLength = m_ScrollList.viewableArea.y;
		script.ScrollList = m_ScrollList;
		
		// The slider and all of its children take the window's layer.
		GameObjectUtility.SetLayerRecursively( go.transform, parentTransform.gameObject.layer );
	}

}
