using UnityEngine;

/// <summary>
/// Base values of a character: hit points, attack and defence (physical and magic), hit, dodge and critical.
/// </summary>
[System.Serializable]
public class ActParamData
{
	public	int	hp;
	public	int	physical_at;
	public	int	physical_df;
	public	int	magic_at;
	public	int	magic_df;
	public	int	hit;
	public	int	dodge;
	public	int	critical;
}
