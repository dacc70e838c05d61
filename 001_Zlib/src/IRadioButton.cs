using UnityEngine;

public interface IRadioButton
{
	bool Value{get;set;}
	/// <summary>
	/// Declared so a MonoBehaviour's own name satisfies it.
	/// </summary>
	string name{get;set;} // just to make this type inherit MonoBehaviour
}
