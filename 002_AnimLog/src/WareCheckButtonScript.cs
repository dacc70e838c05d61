/*
 * Forwards a tap on this object to the linked WareListScripts row's ButtonTap.
 */
using UnityEngine;

public class WareCheckButtonScript : MonoBehaviour
{
	public WareListScripts script = null;
	void ButtonTap()
	{
		script.ButtonTap();
	}
}
