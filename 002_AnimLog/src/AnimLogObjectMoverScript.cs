/*
 * Plays a move clip on this object and maps its animated local position onto a world path from pos
 * to to. StartMove must run before GetCurrentPos, which applies the stored matrix.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogObjectMoverScript : MonoBehaviour {

	protected Matrix4x4				m_AnimToWorld;

	public Animation
	Anim
	{
		get {
			return GetComponent<Animation>();
		}
	}

	public void
	StartMove(AnimationState transAnim, Vector3 pos, Vector3 to)
	{
		// '移動' のアニメを再生して、始点に移動させておく
		Animation	anim = Anim;

		Vector3 localPos = to - pos;
		Matrix4x4	Dest = Matrix4x4.Scale(localPos);
		Matrix4x4	Src = Matrix4x4.TRS(pos, Quaternion.identity, Vector3.one);

		// Sampling the clip at its end leaves the transform at the clip's final key, which is read
		// below as the scale to undo. The clip is then rewound to the start.
		anim.Play(transAnim.name);
		transAnim.time = transAnim.length;
		anim.Sample();
		transAnim.time = 0.0f;

		// アニメによる座標系の入れ替わりを補正
		// ローカル→ワールド（ローカル座標系を次の座標系に変更して、ワールド座標系で動作させる）
		// ワールド→ローカル
		// ターゲット→アニメ
		//
		//       ローカル→ワールド ターゲット→アニメ
		// こういう順番になるかな

		Vector3	AnimScale = anim.transform.localPosition;
		// Zero axes become 1 to avoid dividing by zero.
		if (AnimScale.x == 0.0f) {
			AnimScale.x = 1.0f;
		}
		if (AnimScale.y == 0.0f) {
			AnimScale.y = 1.0f;
		}
		if (AnimScale.z == 0.0f) {
			AnimScale.z = 1.0f;
		}

		Vector3		trans = new Vector3(1.0f / AnimScale.x, 1.0f / AnimScale.y, 1.0f / AnimScale.z);
		Matrix4x4	TargetToAnim = Matrix4x4.Scale(trans);

		// Example: with pos (0,0,0), to (10,4,0) and a final key of (2,1,1), the end point scales
		// to (1,1,1), then to (10,4,0), and the translation by pos keeps it at to.
		m_AnimToWorld = Src * Dest * TargetToAnim;
	}

	public Vector3
	GetCurrentPos()
	{
		Vector3 pos = transform.localPosition;
		Vector3 tmp = m_AnimToWorld.MultiplyPoint3x4(pos);
		return tmp;
	}

	public bool
	IsEnd()
	{
		Animation anim = Anim;
		// Also reports the move as ended when there is no Animation component.
		if (anim != null && anim.isPlaying) {
			return false;
		} else {
			return true;
		}
	}
}
