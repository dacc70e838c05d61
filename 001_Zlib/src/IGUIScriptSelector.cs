/*
 * An interface whose one method takes a script and a method name by reference and returns a
 * MonoBehaviour.
 */
using UnityEngine;

public interface IGUIScriptSelector
{
	MonoBehaviour DrawScriptSelection(MonoBehaviour script, ref string method);
}
