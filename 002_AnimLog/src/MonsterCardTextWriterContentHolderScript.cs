/*
 * Holds a writer content on a GameObject so it stays reachable.
 */
using UnityEngine;

public class MonsterCardTextWriterContentHolderScript : MonoBehaviour
{
	public TextWriterScript.Content Content;
}
