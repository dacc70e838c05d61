using UnityEngine;

/// <summary>
/// The action game's data tables, held by one object loaded from Resources ("ActLoadData") on
/// first use and kept until InstanceRelease. Each getter takes a table's id and gives its row, or
/// null for an id outside the table.
/// </summary>
public class ActLoadData : MonoBehaviour
{
	private	const	string	RESOURCE_NAME = "ActLoadData";

	public	ActEffectPlayData[]		m_effect_play_pl;		//	プレイヤーのエフェクト再生
	public	ActEffectPlayData[]		m_effect_play_en;		//	雑魚敵のエフェクト再生
	public	ActEffectPlayData[]		m_effect_play_enb;		//	ボスのエフェクト再生

	private	static	ActLoadData		s_instance = null;

	//--------------------------------------------------
	private static ActLoadData GetInstance()
	{
		if (s_instance == null) {
			GameObject obj = null;
			Object prefab = Resources.Load(RESOURCE_NAME);
			if (prefab != null) {
				obj = (GameObject)Instantiate(prefab);
			} else {
				obj = new GameObject(RESOURCE_NAME);
			}
			s_instance = obj.GetComponent<ActLoadData>();
			if (s_instance == null) {
				s_instance = obj.AddComponent<ActLoadData>();
			}
			DontDestroyOnLoad(obj);
		}
		return s_instance;
	}

	//--------------------------------------------------
	//	読み込んだデータを捨てる（次に使う時に読み直す）
	public static void InstanceRelease()
	{
		if (s_instance != null) {
			Destroy(s_instance.gameObject);
			s_instance = null;
		}
	}

	//--------------------------------------------------
	private static T GetRow<T>(T[] _table, int _id) where T : class
	{
		if (_table == null || _id < 0 || _id >= _table.Length) {
			return null;
		}
		return _table[_id];
	}

	//--------------------------------------------------
	public static ActEffectPlayData GetActEffectPlayPlayerData(ACT_EFFECT_PLAY_PL _id)
	{
		return GetRow(GetInstance().m_effect_play_pl, (int)_id);
	}
	public static ActEffectPlayData GetActEffectPlayEnemyData(ACT_EFFECT_PLAY_EN _id)
	{
		return GetRow(GetInstance().m_effect_play_en, (int)_id);
	}
	public static ActEffectPlayData GetActEffectPlayEnemyBossData(ACT_EFFECT_PLAY_ENB _id)
	{
		return GetRow(GetInstance().m_effect_play_enb, (int)_id);
	}
}
