/*
 * A panel that moves the world view to typed coordinates and shows saved bookmarks as scroll-list
 * rows. Start connects the two number fields to commit handlers. Each handler parses its field,
 * clamps the value to -1199..1199, writes it back to the field and stores it in AppGlobal's move
 * point. PushMoveButton does the same for both fields, turns the pair into AppGlobal.fieldJumpID
 * and asks the WorldControl camera to jump. SetBookmark keeps the array and the delete callback so
 * OnEnable can rebuild the rows. A row's delete button opens a confirmation window, and OK leads
 * to DeleteBookmarkImp, which updates the rows, the array, the callback and the server.
 */
using UnityEngine;

public class UIInfoMovePoint : UIInfoRoot
{
	/// <summary>
	/// Mathf.Clamp below uses _Min + 1 and _Max - 1, so accepted coordinates run from -1199 to
	/// 1199, not to ±1200.
	/// </summary>
	const float _Max = 1200.0f;
	const float _Min = -1200.0f;
	
	// #2701対策 スクロールバーの位置
	public ArrowSliderScript	m_ArrowSliderObject;
	
	// 入力ボックス
	public UITextField		m_InputFieldX;
	public UITextField		m_InputFieldY;
	
	// 保存したデータ
	public GameObject		m_BookmarkItemPrefab;
	
	public SystemText_ActiveManagerScript m_TextManagerObject;	// TextAreaを持っている場合

	public UICommon			m_UICommon;

	/// <summary>
	/// The last bookmark array and delete callback, kept so OnEnable can rebuild the rows.
	/// m_Bookmark stays null until SetBookmark is first called.
	/// </summary>
	SIM_Bookmark[]					m_Bookmark;
	System.Action<int>				m_OnDelete = null;
	/// <summary>
	/// The background frame, created on the first enable and parented to this panel.
	/// </summary>
	GameObject						m_Window = null;

	void Start()
	{
		// The numbers-and-punctuation keyboard type lets a minus sign be typed for negative
		// coordinates.
		m_InputFieldX.type = TouchScreenKeyboardType.NumbersAndPunctuation;
		m_InputFieldY.type = TouchScreenKeyboardType.NumbersAndPunctuation;
		m_InputFieldX.SetCommitDelegate(InputTextX);
		m_InputFieldY.SetCommitDelegate(InputTextY);
		
		// The fields start from the stored move point, so the panel reopens on the previous
		// target.
		m_InputFieldX.Text = AppGlobal.m_MovePointX.ToString();
		m_InputFieldY.Text = AppGlobal.m_MovePointY.ToString();
	}
	
	private void InputTextX(IKeyFocusable control)
	{
		int val;
		// Text that does not parse as an int (empty, letters, out of int range) becomes 0. The
		// value is then clamped (5000 gives 1199) and echoed back, so the field always shows the
		// stored value.
		if( ! int.TryParse(m_InputFieldX.Text, out val))
		{
			val = 0;
		}
		val = ClipInRegionX(val);
		m_InputFieldX.Text = val.ToString();
		AppGlobal.m_MovePointX = val;
	}

	private void InputTextY(IKeyFocusable control)
	{
		int val;
		if( ! int.TryParse(m_InputFieldY.Text, out val))
		{
			val = 0;
		}
		val = ClipInRegionY(val);
		m_InputFieldY.Text = val.ToString();
		AppGlobal.m_MovePointY = val;
	}

	void Update()
	{
	}

	public void OnEnable()
	{
		// Rebuilds the rows from the stored array on each enable. It does nothing until
		// SetBookmark has stored one.
		if(m_Bookmark != null) SetBookmark(m_Bookmark, m_OnDelete);

		if( ! m_Window)
		{
			// The frame size is 560+144 by 480+96, which is 704 x 576.
			GameObject go = GameObject.Instantiate( ResourceManager.Load("Window/Window04") ) as GameObject;
			go.GetComponent<NinePartsWindow>().m_WindowSize = new Vector2(560+144, 480+96);
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;

			m_Window = go;
		}
	}
	
	void OnDisable ()
	{
	}
	
	/// <summary>
	/// Mathf.Clamp works on floats and the result is cast back to int; for example, -1500 gives
	/// -1199. ClipInRegionY applies the same bounds.
	/// </summary>
	private int ClipInRegionX(int val)
	{
		return (int)Mathf.Clamp(val, _Min + 1, _Max - 1);
	}

	private int ClipInRegionY(int val)
	{
		return (int)Mathf.Clamp(val, _Min + 1, _Max - 1);
	}
	
	public void PushMoveButton()
	{
		// Parses the fields at press time, so the move uses the text currently shown, with the
		// same 0-on-failure and clamp rules as the commit handlers.
		int new_x;
		if( ! int.TryParse(m_InputFieldX.Text, out new_x))
		{
			new_x = 0;
		}
		int new_y;
		if( ! int.TryParse(m_InputFieldY.Text, out new_y))
		{
			new_y = 0;
		}
		
		new_x = ClipInRegionX(new_x);
		new_y = ClipInRegionY(new_y);

		AppGlobal.m_MovePointX = new_x;
		AppGlobal.m_MovePointY = new_y;

		// 入力された値をAppGlobalに用意しているfieldJumpIDに代入
		AppGlobal.fieldJumpID = ServerUtility.GetMapFieldId(new_x, new_y);
		
		// 入力された値までフィールドを移動させる(スクロール付)
		GameObject obj = GameObject.Find("WorldControl");
		// If WorldControl or its WorldCameraControl is missing, no jump happens, but fieldJumpID
		// has already been updated.
		if(obj != null)
		{
			WorldCameraControl cam = obj.GetComponent<WorldCameraControl>();
			if(cam != null)	cam.JumpFields();
		}
	}
	
	
	/// <summary>
	/// Clears the list, then adds one prefab row per bookmark, giving each row its position in the
	/// array as its index. DeleteBookmarkImp later uses that index to renumber the rows after a
	/// deleted one. An empty array leaves the list empty.
	/// </summary>
	public void SetBookmark(SIM_Bookmark[] bookmark, System.Action<int> ondelete)
	{
		m_Bookmark = bookmark;
		m_OnDelete = ondelete;

		m_ScrollList.ClearList(true);
		
		int i = 0;
		foreach(SIM_Bookmark data in m_Bookmark)
		{
			GameObject	obj = GameObject.Instantiate(m_BookmarkItemPrefab) as GameObject;
			
			UIInfoMovePointListItemContainer item = obj.GetComponent<UIInfoMovePointListItemContainer>();
			item.SetParameter(this, i, data.field_id, data.name, m_TextManagerObject);
			
			i++;
			
			// アイテム追加
			m_ScrollList.AddItem(obj);
		}
		
		// スクロールバーの大きさの調整
		m_ArrowSliderObject.AdjustSlider();
	}


	// プレハブで選択したアイテム(ブックマーク削除)
	public void DeleteBookmarkImp(int index, int fieldId)
	{
		// Rows after the deleted one move up one place, so their m_Index drops by one to stay
		// equal to their position.
		for(int i=index+1; i<m_ScrollList.Count; i++)
		{
			UIInfoMovePointListItemContainer item = m_ScrollList.GetItem(i) as UIInfoMovePointListItemContainer;
			item.m_Index --;
		}
		
		if(m_Bookmark != null)
		{
			// Builds an array one entry shorter, skipping entries whose field_id matches. The j <
			// tmp.Length check keeps the copy in bounds. For example, ids {10,20,30} with 20
			// deleted give {10,30}.
			SIM_Bookmark[] tmp = new SIM_Bookmark[m_Bookmark.Length - 1];
			
			int j = 0;
			for(int i = 0; i < m_Bookmark.Length; i++)
			{
				if(m_Bookmark[i].field_id == fieldId) continue;
				
				if(j < tmp.Length) tmp[j++] = m_Bookmark[i];
			}
			
			m_Bookmark = tmp;
		}

		// Removes the scroll-list row whose m_FieldId matches the deleted id.
		for(int i=0; i<m_ScrollList.Count; i++)
		{
			UIInfoMovePointListItemContainer item = (m_ScrollList.GetItem(i) as IUIObject).gameObject.GetComponent<UIInfoMovePointListItemContainer>();
			if(item != null && item.m_FieldId == fieldId)
			{
				m_ScrollList.RemoveItem(i, true);
			}
		}
		
		// スクロールバーの大きさの調整
		m_ArrowSliderObject.AdjustSlider();
		
		if( m_OnDelete != null )
		{
			m_OnDelete(fieldId);
		}
		
		// ブックマークの削除通信を送る
		SimIndicator.Start(true);
	    // The local rows and array are already updated when the busy indicator starts and the
	    // delete request is sent. DeleteBookmark_dlgt receives the reply.
	    ServerWebAccessMain.Wakeup();
		ServerWebRequest request = SimFieldBookmarkDelete.callDelegate(
			true, DeleteBookmark_dlgt, index);
		ServerWebAccessMain.Request(request);
	
	}
	
	// ブックマークを削除するサーバイベント
	private CIResponse DeleteBookmark_dlgt(ServerWebRequest req)
	{
		// On any non-zero res_code only FadeManager.SetClear runs. The parsed response is returned
		// to the request pipeline either way.
		SimFieldBookmarkDelete.Response response = new SimFieldBookmarkDelete.Response();
		response.Parse(req.stReturn);

		// 成功した場合なにもしない
		if(response.res_code == 0)
		{
		}
		// 失敗した場合
		else	FadeManager.SetClear();
		
		return response;
	}
	
	/// <summary>
	/// The row chosen in DeleteBookmark, held until the window's OK button calls PushDeleteOK.
	/// </summary>
	int m_deleteFieldId=0;
	int m_deleteIndex=0;
	
	public void DeleteBookmark(UIInfoMovePointListItemContainer item)
	{
		m_deleteFieldId=item.m_FieldId;
		m_deleteIndex=item.m_Index;

		// The shared SimWindow calls the OK and Cancel handlers by method name, so the strings
		// must match PushDeleteOK and PushDeleteCancel.
		string text = MLTable.GetString(81);
		SimWindow window = GameObject.Find("SimUI").GetComponent<SimUI>().m_SimWindow;
		window.Open(text, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL, false);
		window.SetOkButtonMethodToInvoke(this, "PushDeleteOK");
		window.SetCancelButtonMethodToInvoke(this, "PushDeleteCancel");
	}


	//10_d_0001 ブックマーク削除OKボタン
	protected void PushDeleteOK()
	{
		// The window is closed before deletion and the server request begin.
		SimWindow window = GameObject.Find("SimUI").GetComponent<SimUI>().m_SimWindow;
		window.Close();

		DeleteBookmarkImp(m_deleteIndex, m_deleteFieldId);
	}

	//10_d_0002 ブックマーク削除Cancelボタン
	protected void PushDeleteCancel()
	{
		SimWindow window = GameObject.Find("SimUI").GetComponent<SimUI>().m_SimWindow;
		window.Close();
	}
}
