/*
 * Holds debug switches as public inspector fields, with no methods, so each one acts only through
 * code that finds this component and reads it.
 */
using UnityEngine;

/// <summary>
/// Debug settings: spheres shown, hit and effect offsets, enemy control and sound off.
/// </summary>

public class ActDebugParam : MonoBehaviour
{
	public	bool	DEBUG_SPHERE;
	public	float	HIT_ADD_OFS_X;
	public	float	HIT_ADD_OFS_Y;
	public	float	HIT_ADD_OFS_Z;
	public	float	HIT_ADD_RADIUS;
	/// <summary>
	/// This start and end pair goes with the offset and radius fields above it, as the EFFPL pair
	/// below goes with its offset, rotation and scale fields.
	/// </summary>
	public	int	HIT_ADD_START_FRAME;
	public	int	HIT_ADD_END_FRAME;
	public	ACT_ST_PARAM	HIT_FORCE_ST_PARAM;
	/// <summary>
	/// Each control flag has its own index field, so one enemy and one boss can be picked
	/// separately.
	/// </summary>
	public	bool	DEBUG_EN_CONTROL;
	public	int	DEBUG_EN_CONTROL_IDX;
	public	bool	DEBUG_ENB_CONTROL;
	public	int	DEBUG_ENB_CONTROL_IDX;
	public	bool	SOUND_BGM_OFF;
	public	bool	SOUND_SE_OFF;
	public	float	EFFPL_ADD_OFS_X;
	public	float	EFFPL_ADD_OFS_Y;
	public	float	EFFPL_ADD_OFS_Z;
	public	float	EFFPL_ADD_OFS_RX;
	public	float	EFFPL_ADD_OFS_RY;
	public	float	EFFPL_ADD_OFS_RZ;
	public	float	EFFPL_ADD_OFS_SX;
	public	float	EFFPL_ADD_OFS_SY;
	public	float	EFFPL_ADD_OFS_SZ;
	public	int	EFFPL_ADD_START_FRAME;
	public	int	EFFPL_ADD_END_FRAME;
	public	float	EFF_ADD_GLOBAL_Z;
}
