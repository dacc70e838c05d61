using UnityEngine;

/// <summary>
/// The root of the "Report" scene (the battle-report list). Only the list mode its list items
/// and the report select window use is here.
/// </summary>
public class ReportApplicationScript : MonoBehaviour
{
	/// <summary>
	/// What the report list shows: ordinary battle reports, or arena reports (whose items have no
	/// location link). NORMAL is 0, the items' default.
	/// </summary>
	public enum MODE
	{
		NORMAL,
		ARENA,
	}
}
