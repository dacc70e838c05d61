using UnityEngine;

/// <summary>
/// One effect played with a motion: which effect, on which node and how, from which frame to
/// which, with its offset, turn, scale and speed.
/// </summary>
[System.Serializable]
public class ActEffectPlayData
{
	public	ACT_EFFECT			eff_id;				//	エフェクトID
	public	ACT_NODE			eff_node;			//	付けるノード
	public	ACT_EFF_NODE		eff_node_type;		//	ノードへの付け方
	public	int					eff_start_frame;	//	再生開始フレーム
	public	int					eff_end_frame;		//	終了フレーム（0は最後まで）
	public	int					fade;				//	終了時のフェード
	public	int					force;				//	0以外は一括クリアされない
	public	int					slow_off;			//	0以外はスロー中に再生しない
	public	int					no_chara_scale;		//	0以外はキャラのスケールをかけない
	public	float				global_z;			//	カメラからの奥行きずらし
	public	float				off_x;
	public	float				off_y;
	public	float				off_z;
	public	ACT_EFF_ROT_TYPE	rot_type;			//	向きの付け方
	public	float				rx;
	public	float				ry;
	public	float				rz;
	public	float				sx;
	public	float				sy;
	public	float				sz;
	public	float				speed;				//	再生スピード
}
