using UnityEngine;

/// <summary>
/// The action game's camera, on the main camera object. It follows a target: the transform given
/// (m_targetTransform), or a character and one of its nodes, turned by m_add_ang_y around it, at the
/// distance, height and field of view of its camera data. SetForceCamera switches to another camera
/// data (entrances, door openings) with an offset and angle; while m_targetDoorTime runs, it looks at
/// m_targetDoorTransform instead.
/// </summary>
public class ActCamera : MonoBehaviour
{
	public	ACT_CAMERA				m_mode					= ACT_CAMERA.TARGET;
	public	int						m_state					= 0;			// 0:追従 1:強制カメラ
	public	ActCameraData			m_data					= new ActCameraData();	// 今の値
	public	ActCameraData			m_tgt_data				= new ActCameraData();	// 目標のカメラデータ
	public	float					m_add_ang_y				= 0.0f;			// ターゲットの周りの角度
	public	Vector3					m_force_ofs				= Vector3.zero;
	public	Transform				m_targetTransform		= null;
	public	Transform				m_targetDoorTransform	= null;
	public	float					m_targetDoorTime		= 0.0f;
	public	CActCharaBase			m_target_chara			= null;
	public	ACT_CHARA_TYPE			m_target_chara_type		= ACT_CHARA_TYPE.PLAYER;
	public	int						m_target_chara_idx		= 0;
	public	ACT_NODE				m_target_chara_node		= ACT_NODE.HARA;
	public	CActCharaBase			m_target_chara_lock		= null;			// ロック中のターゲット
	public	ACT_CHARA_TYPE			m_target_chara_type_lock= ACT_CHARA_TYPE.PLAYER;
	public	int						m_target_chara_idx_lock	= 0;
	public	Vector3					debug_veloc				= Vector3.zero;
	public	ActUIControllerScript	UICtrl					= null;

	//--------------------------------------------------
	//	カメラデータを切り替える（ofsはターゲットからのずらし、angはその向き）
	public void SetForceCamera(ACT_CAMERA id, Vector3 ofs, float ang)
	{
		ActCameraData data = ActLoadData.GetActCameraData(id);
		m_mode = id;
		if (data != null) {
			m_tgt_data.Copy(data);
			m_data.Copy(data);
		}
		m_force_ofs = Quaternion.Euler(0.0f, ang, 0.0f) * ofs;
		m_state = 1;
	}

	//--------------------------------------------------
	//	ターゲットの周りの角度を決めて、すぐにその位置に置く
	public void SetForceAngleCameraPos(float ang_y)
	{
		m_add_ang_y = ang_y;
		Exec(1);
	}

	//--------------------------------------------------
	//	Follows its target once a frame, after the characters have moved.
	void LateUpdate()
	{
		Exec(1);
	}

	//--------------------------------------------------
	//	count フレーム分カメラを動かす
	public void Exec(int count)
	{
		for (int i = 0; i < count; i++) {
			ExecOne();
		}
	}

	//--------------------------------------------------
	private void ExecOne()
	{
		Vector3 look = GetLookPos();
		if (m_targetDoorTime > 0.0f && m_targetDoorTransform != null) {
			m_targetDoorTime -= Time.deltaTime;
			look = m_targetDoorTransform.position;
		}
		Quaternion rot = Quaternion.Euler(0.0f, m_add_ang_y, 0.0f);
		Vector3 back = rot * new Vector3(m_data.yoko, m_data.height, -m_data.dist + m_data.okuyuki);
		Vector3 pos = look + back + m_force_ofs;
		debug_veloc = pos - transform.position;
		transform.position = pos;
		transform.LookAt(look);
		Camera cam = GetComponent<Camera>();
		if (cam != null && m_data.fovy_deg > 0.0f) {
			cam.fieldOfView = m_data.fovy_deg;
		}
	}

	//--------------------------------------------------
	private Vector3 GetLookPos()
	{
		if (m_target_chara != null && m_target_chara.m_model != null && m_target_chara.m_model.m_mdl != null
			&& m_target_chara_node != ACT_NODE.INVALID && m_target_chara_node != ACT_NODE.NONE) {
			return m_target_chara.GetNodePos(m_target_chara_node);
		}
		if (m_targetTransform != null) {
			return m_targetTransform.position;
		}
		return transform.position;
	}
}
