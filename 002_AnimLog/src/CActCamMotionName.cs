/*
 * Lists the camera animation clip names, each prefixed "ActMainCamera@", in one public static
 * array of 29 entries.
 */
using System.Xml.Serialization;

public class CActCamMotionName
{
	/// <summary>
	/// Entries are kept in alphabetical order, indices 0 to 28. Any code that refers to an entry by
	/// position depends on this order, so inserting a name moves every later name up one index. The
	/// array is public and not readonly, so its contents can be changed at run time.
	/// </summary>
	public static string[] s_act_cam_motion_name_tbl = new string[] {
		"ActMainCamera@blued_appear_cam",
		"ActMainCamera@blued_dead_cam",
		"ActMainCamera@blued_leave_cam",
		"ActMainCamera@camera_yure_15tate_lp_cam",
		"ActMainCamera@camera_yure_30tate_lp_cam",
		"ActMainCamera@darkd_appear_cam",
		"ActMainCamera@dulla_appear_cam",
		"ActMainCamera@dulla_dead_cam",
		"ActMainCamera@glizm_appear_cam",
		"ActMainCamera@glizm_dead_cam",
		"ActMainCamera@glizm_leave_cam",
		"ActMainCamera@glizr_appear_cam",
		"ActMainCamera@glizr_dead_cam",
		"ActMainCamera@gredm_appear_cam",
		"ActMainCamera@gredm_dead_cam",
		"ActMainCamera@minob_appear_cam",
		"ActMainCamera@minob_dead_cam",
		"ActMainCamera@minob_leave_cam",
		"ActMainCamera@minor_appear_cam",
		"ActMainCamera@minor_dead_cam",
		"ActMainCamera@stage01_door_cam",
		"ActMainCamera@stage02_door_cam",
		"ActMainCamera@stage03_door_cam",
		"ActMainCamera@stage04_door_cam",
		"ActMainCamera@stage05_door_cam",
		"ActMainCamera@stage06_door_cam",
		"ActMainCamera@stage07_door_cam",
		"ActMainCamera@titan_appear_cam",
		"ActMainCamera@titan_dead_cam",
	};
}
