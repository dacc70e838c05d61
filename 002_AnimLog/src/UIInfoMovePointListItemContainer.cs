/*
 * One bookmark row. UIInfoMovePoint.SetBookmark fills it with its list index, field id and name,
 * and the name is drawn through the shared text manager. The bookmark button sets
 * AppGlobal.fieldJumpID and asks the WorldControl camera to jump. The delete button passes the row
 * back to its panel for confirmation, and the panel lowers m_Index when an earlier row is removed.
 */
using UnityEngine;

public class UIInfoMovePointListItemContainer : UIListItemContainer {
    
	public UIButton m_DeleteButton;
	public SystemText_Active2Script m_SystemFontObject;
	
	public int					m_FieldId;							// フィールドID
	public int					m_Index;							// リストオブジェクトの番号
	
	private UIInfoMovePoint		m_MovePointObject =null;	
	
	
	public void SetParameter(UIInfoMovePoint obj, int index, int field_id, string name, SystemText_ActiveManagerScript texture)
	{
		m_Index = index;
		m_FieldId = field_id;
		
		
		// ﾌﾟﾚﾊﾌﾞ削除用
		m_MovePointObject = obj;

		m_SystemFontObject.Manager = texture;
		m_SystemFontObject.Text = name;
	}

	public void PushBookmarkButton()
	{
		// 次に移動できるフィールドを、ブックマークのフィールドに更新する
		AppGlobal.fieldJumpID = m_FieldId;

		// 入力された値までフィールドを移動させる(スクロール付)
		GameObject obj = GameObject.Find("WorldControl");
		if(obj != null)
		{
			WorldCameraControl cam = obj.GetComponent<WorldCameraControl>();
			if(cam != null)	cam.JumpFields();
		}
	}
	
	// 削除ボタンを押した際の処理
	public void PushDeleteButton()
	{
		m_MovePointObject.DeleteBookmark(this);
		
	}


}
