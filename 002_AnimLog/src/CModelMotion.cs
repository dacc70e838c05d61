using UnityEngine;

/// <summary>
/// A moving character model of the action game: its object (loaded from the model table), the
/// transforms of its nodes (ACT_NODE), the character controller that moves it, its position and
/// facing, and the frame of the motion it plays.
/// </summary>
public class CModelMotion
{
	public	GameObject				m_mdl				= null;
	public	Transform[]				m_node_trans		= null;
	public	CharacterController		m_chara_controller	= null;
	public	Vector3					m_pos				= Vector3.zero;
	public	float					m_rot_y				= 0.0f;
	public	Vector3					m_kosi_pos			= Vector3.zero;		// 腰の位置
	public	Vector3					m_mot_local_pos		= Vector3.zero;		// 前フレームのルートの位置
	private	float					m_motion_frame		= 0.0f;
	private	int						m_motion_end_frame	= 0;		// the current motion's length (0 loops)

	//--------------------------------------------------
	//	モデルテーブルのプレハブを出す（無ければ空のオブジェクト）
	public static GameObject Instantiate(ACT_MDL_ID mdl_id)
	{
		string path = ActLoadData.GetFilePath(mdl_id);
		Object prefab = (path != null ? ResourceManager.Load(path) : null);
		GameObject obj = (prefab != null ? (GameObject)Object.Instantiate(prefab) : null);
		if (obj == null) {
			obj = new GameObject(mdl_id.ToString());
		}
		return obj;
	}

	//--------------------------------------------------
	public void Load(ACT_MDL_ID mdl_id)
	{
		Cleanup();
		m_mdl = Instantiate(mdl_id);
		m_chara_controller = m_mdl.GetComponent<CharacterController>();
		if (m_chara_controller == null) {
			m_chara_controller = m_mdl.AddComponent<CharacterController>();
		}
		// ノードは名前で探し、無ければ作る
		m_node_trans = new Transform[(int)ACT_NODE.NONE];
		Transform parent = m_mdl.transform;
		for (int i = 0; i < m_node_trans.Length; i++) {
			string name = ((ACT_NODE)i).ToString();
			Transform node = m_mdl.transform.Find(name);
			if (node == null) {
				node = new GameObject(name).transform;
				node.parent = parent;
				node.localPosition = Vector3.zero;
			}
			m_node_trans[i] = node;
			parent = node;
		}
		m_motion_frame = 0.0f;
		m_mot_local_pos = m_node_trans[(int)ACT_NODE.ROOT].localPosition;
	}

	//--------------------------------------------------
	public bool IsLoadFinish()
	{
		return m_mdl != null;
	}

	//--------------------------------------------------
	//	移動量だけ動かし、向きを反映し、モーションを進める
	public void Exec(Vector3 move)
	{
		if (m_mdl == null) {
			return;
		}
		if (m_chara_controller != null && m_chara_controller.enabled) {
			m_chara_controller.Move(move);
		} else {
			m_mdl.transform.position += move;
		}
		m_pos = m_mdl.transform.position;
		m_mdl.transform.rotation = Quaternion.Euler(0.0f, m_rot_y, 0.0f);
		m_kosi_pos = m_node_trans[(int)ACT_NODE.HARA].position;
		m_motion_frame += Time.deltaTime * 60.0f;
	}

	//--------------------------------------------------
	//	今のモーションのフレーム（60fps）
	public int GetMotionFrame()
	{
		return (int)m_motion_frame;
	}

	//--------------------------------------------------
	//	ノードの位置（ノードが無ければモデルの位置）
	public Vector3 GetNodePos(ACT_NODE node)
	{
		if (m_node_trans == null || node < 0 || (int)node >= m_node_trans.Length) {
			return m_pos;
		}
		return m_node_trans[(int)node].position;
	}

	//--------------------------------------------------
	//	モーションを頭から
	public void ResetMotionFrame()
	{
		m_motion_frame = 0.0f;
	}
	// A new motion from its start, of that length in 60fps frames (0 loops).
	public void SetMotion(int end_frame)
	{
		m_motion_frame = 0.0f;
		m_motion_end_frame = end_frame;
	}

	//--------------------------------------------------
	// Whether the motion is over: no animation is playing and a motion with a length has reached it.
	public bool IsMotionEnd()
	{
		Animation anim = (m_mdl != null ? m_mdl.GetComponent<Animation>() : null);
		if (anim != null && anim.isPlaying) {
			return false;
		}
		return m_motion_end_frame <= 0 || m_motion_frame >= m_motion_end_frame;
	}

	//--------------------------------------------------
	public void Cleanup()
	{
		if (m_mdl != null) {
			Object.Destroy(m_mdl);
		}
		m_mdl = null;
		m_node_trans = null;
		m_chara_controller = null;
	}
}
