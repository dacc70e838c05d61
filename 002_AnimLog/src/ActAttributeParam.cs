using UnityEngine;

/// <summary>
/// Per-element values of a character: added to its attacks, and its weakness.
/// </summary>
[System.Serializable]
public class ActAttributeParam
{
	public	int[]	add_val = new int[(int)ACT_ATTRIBUTE.NUM];
	public	int[]	week_val = new int[(int)ACT_ATTRIBUTE.NUM];
}
