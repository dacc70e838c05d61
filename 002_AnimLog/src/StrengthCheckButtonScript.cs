/*
 * Forwards the row's name and check taps to its StrengthListScripts.
 */
using UnityEngine;

public class StrengthCheckButtonScript : MonoBehaviour {
    public StrengthListScripts script;
 
	private void TapName(){
		script.TapName();
	}
	
	private void TapCheck(){
        script.TapCheck();
	}
}
