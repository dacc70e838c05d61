using UnityEngine;

/// <summary>
/// Control settings: stick and button sizes, targeting and timings.
/// </summary>

public class ActControlParam : MonoBehaviour
{
	public	int	FRAME_RATE = 60;
	public	float	STICK_RADIUS;
	public	float	STICK_GAP_RADIUS;
	public	float	BUTTON_RADIUS;
	public	float	TGT_BUTTON_RADIUS;
	public	float	TGT_LONG_PUSH_TIME;
	public	float	TGT_MIN_RADIUS;
	public	float	TGT_BASE_RADIUS;
	public	float	TGT_ADD_RADIUS_RATE;
	public	float	TGT_Z_EVAL;
	public	float	CAMERA_FRONT_DOUBLE_TAP_TIME;
	public	int	SUPER_ARMOR_STAGGER;
}
