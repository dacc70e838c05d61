/*
 * Orbit camera for the main camera. The UI controller's right stick turns a view rotation, with
 * pitch clamped and yaw free. A separate direction rotation eases from a start to a goal. Each
 * LateUpdate places the camera m_CameraLength behind the target plus a height offset, and a sphere
 * cast against layer 18 pulls it closer. The CameraDir setter snaps the direction and camera
 * position at once, and setCamDir starts a new eased turn.
 */
using UnityEngine;

public class ActCameraControllerScript : MonoBehaviour {
	
	public Transform	m_targetTransform;
	private ActUIControllerScript	m_cUICtrl;
	/// <summary>
	/// Height added to the target position; Start replaces it with the height of the point
	/// m_CameraLength along the camera's forward.
	/// </summary>
	Vector3	m_CameraOffset = new Vector3(0, 1.5f, 0);
    [Range(0, 8)]
    public float m_CameraDistMin = 1f;
    [Range(0, 8)]
    public float m_CameraLength = 7f;
    [Range(0, 45)]
    public float m_PitchMin = 5f;
    [Range(0, 45)]
    public float m_PitchMax = 45f;
	
	Quaternion	m_qCamView = Quaternion.identity;
	Quaternion	m_qCamDir = Quaternion.identity;
	Quaternion	m_qCamDirStart = Quaternion.identity;
	Quaternion	m_qCamDirGoal = Quaternion.identity;
	float		m_fCamTime;
	float		m_fCameraAngleVelocity;
		
	public Quaternion CameraDir
	{
		get { return m_qCamDir; }
		set
		{
			m_qCamDir = value;
			// Setting start and goal equal cancels any turn in progress, so LateUpdate's slerp
			// holds this direction.
			m_qCamDirStart = m_qCamDir;
			m_qCamDirGoal = m_qCamDir;
			
			// よばれたときのみキャラの姿勢を更新
			Transform cameraTransform = Camera.main.transform;
			Vector3 target1 = this.transform.position;
			target1 += m_CameraOffset;
			
			Matrix4x4 mtr = Matrix4x4.TRS(Vector3.zero, m_qCamDir, Vector4.one);
			Vector3 cameraDir = mtr.MultiplyVector(Vector3.forward);
			target1 -= cameraDir * m_CameraLength;
			cameraTransform.position = target1;

			m_fCamTime = 0;
		}
	}
	public ActUIControllerScript UICtrl
	{
		get { return m_cUICtrl; }
		set { m_cUICtrl = value; }
	}

	// Use this for initialization
	void Start ()
	{
		m_qCamDir = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
		m_qCamDirStart = m_qCamDir;
		m_qCamDirGoal = m_qCamDir;
		
		// カメラの初期姿勢を補正
		m_qCamView = Camera.main.transform.rotation;

		// カメラの中心位置計算
		Vector3 down = Camera.main.transform.forward * m_CameraLength;
		down += Camera.main.transform.position;
        // Example: camera at y 5 with forward.y -0.5 and length 7 gives down.y = 5 - 3.5 = 1.5, so
        // the offset is (0, 1.5, 0).
        m_CameraOffset = new Vector3(0, down.y, 0);
	}
	
	// Update is called once per frame
	void Update()
	{
	}

    // Update is called once per frame
    void LateUpdate() {
		if (m_cUICtrl)
		{
			// 上下角
			float roll = m_qCamView.eulerAngles.x;
			// Full stick deflection changes pitch by 45 degrees per second; yaw below turns 90
			// degrees per second.
			roll -= m_cUICtrl.AxisRight.y * 180 / 4 * Time.deltaTime;
			if (roll >= m_PitchMax)
				roll = m_PitchMax;
			else if (roll <= m_PitchMin)
				roll = m_PitchMin;
			// Turns the clamped pitch into a change from the current pitch, so AngleAxis applies
			// only that difference.
			roll -= m_qCamView.eulerAngles.x;

			Quaternion qCamVRoll = Quaternion.AngleAxis(roll, Vector3.right);

			// 左右角
			Quaternion qCamVPitch = Quaternion.AngleAxis(m_cUICtrl.AxisRight.x * 360 / 4 * Time.deltaTime, Vector3.up);
			
			// Yaw multiplies on the left about world up, and pitch on the right about the camera's
			// own right axis.
			m_qCamView = qCamVPitch * m_qCamView * qCamVRoll;
		}

		if (m_targetTransform)
		{
			Transform cameraTransform = Camera.main.transform;
			// ローパス
			float t = Mathf.SmoothDamp(0, 1, ref m_fCameraAngleVelocity, 1, float.PositiveInfinity, m_fCamTime);
			m_qCamDir = Quaternion.Slerp(m_qCamDirStart, m_qCamDirGoal, t);
			m_fCamTime += Time.deltaTime * 1.0f;
			cameraTransform.rotation = m_qCamDir * m_qCamView;
			
			Vector3 target1 = m_targetTransform.position; // アバターの位置
			target1 += m_CameraOffset;
			Vector3 target0 = target1 - cameraTransform.forward * m_CameraLength; // 移動前のカメラ位置
			
			// レイキャストで急な回転などに対応
			{
				RaycastHit hit = new RaycastHit();
                int layerMask = 1 << 18; // 壁やブロックにしかヒットしないようにカメラ用物理レイヤーを。
                // A 0.5-radius sphere from the target backward along the view; on a hit the camera
                // comes closer, but no nearer than m_CameraDistMin.
                if (Physics.SphereCast(target1, 0.5f, -cameraTransform.forward, out hit, m_CameraLength, layerMask))
				{
                    // ヒットすると最短Xとの距離が短くなる。
                    target0 = target1 - cameraTransform.forward * Mathf.Max(m_CameraDistMin, hit.distance);
				}
			}

			// カメラ位置決定
			Debug.DrawLine(target1, target0, Color.red, 0, true);
			cameraTransform.position = target0;
		}
    }

	// カメラの方向に対応する補正値をくわえてゆく
	void	setCamDir (Vector3 vec)
	{
		// A new turn starts only after the current one has run over a second and vec is longer
		// than 1; the camera then faces along -vec.
		if (m_fCamTime > 1.0f && vec.sqrMagnitude > 1.0f)
		{
			m_qCamDirStart = m_qCamDir;
			m_qCamDirGoal = Quaternion.LookRotation(-vec);
			m_fCamTime = 0;
		}
	}

    // 回転軸を指定
    void OnDrawGizmos() {
        // Marks the point m_CameraLength along this object's forward in the editor.
        var z = m_CameraLength;
        Vector3 down = transform.position;
        var pos = transform.forward;
        down += pos * z;
        Gizmos.DrawWireSphere(down, 0.1f);
    }
}
