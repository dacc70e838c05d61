using UnityEngine;

/// <summary>
/// What a character keeps of the last attack that hit it from one attacker: the attack's unique
/// id, how many hits of it have landed, and the time left before the next hit counts.
/// </summary>
public class ActDamageData
{
	public	int		attack_unique;		//	攻撃のユニークID（-1は未登録）
	public	int		multi_count;		//	同じ攻撃のヒット数
	public	float	wait_timer;			//	次のヒットまでの時間（秒）

	//--------------------------------------------------
	public	ActDamageData()
	{
		attack_unique = -1;
		multi_count = 0;
		wait_timer = 0.0f;
	}

	//--------------------------------------------------
	public static ActDamageData[] CreateWork( int _length )
	{
		ActDamageData[] work_array = new ActDamageData[_length];
		for( int loop = work_array.Length-1 ; loop >= 0 ; -- loop )
		{
			work_array[loop] = new ActDamageData() ;
		}
		return work_array ;
	}
}
