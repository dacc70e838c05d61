using UnityEngine;

/// <summary>
/// The skill up layout (a monster's skills raised with others as materials; no request of the repo
/// carries that synthesis out, so it shows nothing). Its tab of the commanders goes to their
/// awakening, as the awakening's tab of the monsters comes back here.
/// </summary>
public class UnitEditLayoutViewSUScript : UnitEditLayoutBase
{
	void TapTabCommander()
	{
		UnitEditLayoutViewCAScript.RequestChangeLayout();
	}
}
