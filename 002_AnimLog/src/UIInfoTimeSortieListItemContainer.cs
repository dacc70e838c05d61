/*
 * A list row for a sortie or return task. SetParameter stores the field id, unit index, type and
 * batch id, and puts the commander's card texture on m_commanderSprite. PushCancelButton uses the
 * stored values to open a UnitTaskDetail instance under the scene root.
 */
using UnityEngine;

public class UIInfoTimeSortieListItemContainer : UIListItemContainer
{
	private int m_FieldId;
	private int m_UnitIndex;
	private int m_Type;
	private long m_BatchId;
	
	public GameObject m_commanderSprite;
	
// ====================================================

    // 時行者の画像をセットします。
	public void SetParameter(int field_id, int unit_index, int type, long batch_id, int commander_id )
	{
		m_FieldId = field_id;
		m_UnitIndex = unit_index;
		m_Type = type;
		m_BatchId = batch_id;
		CommanderDataBase.Commander cmd = AppGlobal.GetCommander( commander_id );
		var main_texture = ResourceManager.Load("Cards/Frame/Textures/c" + cmd.t_id)  as Texture2D;
		// If the commander's texture fails to load, a fixed fallback card texture is used instead.
		if ( main_texture == null )
		{
			// まだ見えたときに画像が無い。
			main_texture = ResourceManager.Load("Cards/Frame/Textures/c20000100", typeof(Texture2D)) as Texture2D;
		}
        MeshRenderer renderer = m_commanderSprite.GetComponent<MeshRenderer>();
        renderer.material.mainTexture = main_texture;
		main_texture = null;
		
	}
	
	private void PushCancelButton()
	{
        GameObject obj = (GameObject)Instantiate( ResourceManager.Load("SIM/UI/UnitTaskDetail") );
		SceneManager.AppendSceneRoot (obj);
        
        UnitTaskDetail ut  = obj.GetComponent<UnitTaskDetail>();
        ut.LoadUnitTaskDetail( m_FieldId, m_UnitIndex, m_Type, m_BatchId );
    }
}
