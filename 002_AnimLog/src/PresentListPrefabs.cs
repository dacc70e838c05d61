//----------------------------------------------------------------------
// PresentListPrefabs オブジェクト
//----------------------------------------------------------------------

using UnityEngine;


//! PresentListUseより使いやすくシンプルに
public class PresentListPrefabs
{
	/// <summary>
	/// Both prefabs are used by PresentListItemScript.Set to fill the icon slot.
	/// </summary>
	public GameObject m_MonsterCardMiniPrefab;
	public GameObject m_PresentCommanderAwakePrefab;

	//! 初期化
	public void	Init()
	{
		// Each prefab is loaded only while still null, so repeat Init calls and prefabs assigned
		// beforehand are kept.
		if ( m_MonsterCardMiniPrefab == null ){
			m_MonsterCardMiniPrefab = ResourceManager.Load( "SIM/CardMini/Prefabs/MonsterCardMiniPrefab" ) as GameObject;
		}
		if ( m_PresentCommanderAwakePrefab == null ){
			m_PresentCommanderAwakePrefab = ResourceManager.Load( "SIM/CardMini/Prefabs/PresentCommanderAwakePrefab" ) as GameObject;
		}

	}

}
