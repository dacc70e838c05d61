using UnityEngine;

/// <summary>
/// A floor of a tower: its placement, camera, entrance effect and music.
/// </summary>
[System.Serializable]
public class ActStageData
{
	public	int	placement_id;
	public	ACT_ENSHUTU_TYPE	enshutu;
	public	ACT_CAMERA	camera;
	public	ACT_CAMERA	enshutu_camera;
	public	float	cam_ofs_x;
	public	float	cam_ofs_y;
	public	float	cam_ofs_z;
	public	float	cam_ofs_ang;
	public	BGMManager.RequestID	bgm;
	public	ACT_EFFECT	door_effect;
}
