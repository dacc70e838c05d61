using UnityEngine;

/// <summary>
/// Status values: the durability against each and how fast each recovers.
/// </summary>
[System.Serializable]
public class ActStParamData
{
	public	int[]	attack		= new int[(int)ACT_ST_PARAM.NUM];
	public	float[]	durability	= new float[(int)ACT_ST_PARAM.NUM];
	public	float[]	recover		= new float[(int)ACT_ST_PARAM.NUM];
}
