/*
 * Turns the tower ID string set in the inspector into an ACT_TOWER value during Awake, and falls
 * back to TOWER_0_LV2 when the string names no member; SetTowerID can replace the value later and
 * GetTowerID returns it.
 */
using UnityEngine;

using System;					// except
using System.Collections.Generic;	// List
using System.Xml;			// xml読み書きする系の標準


/// <summary>
/// ステージ・エフェクト設定クラス
/// </summary>
public class ActStageSet : MonoBehaviour
{
    public string m_stringTowerID;		//	タワーID（コントローラ側での指定用ステージID）
    public bool m_isLowMemory;			//	LowMemoryモードかどうか

    public int m_kaisou;				//	何階層目にいるか（AutoBattleで使用、0origin）

    protected ACT_TOWER m_enumTowerID;	//	TowerID(実質的に使用するデータの指定用ステージID)

	//--------------------------------------------------------------------------
    void Awake()
    {
        object parse_result = null;
        try
        {
            // Enum.Parse throws an ArgumentException (or its subclass ArgumentNullException) for
            // an empty, null or unknown string, so those inputs leave parse_result null.
            parse_result = System.Enum.Parse(typeof(ACT_TOWER), m_stringTowerID);
        }
        catch (System.ArgumentException)
        {
        }
        if( parse_result != null )
        {
            m_enumTowerID = (ACT_TOWER)parse_result;
        }else{
			//	 とりあえずのデフォルトはステージ0のレベル２
			m_enumTowerID = ACT_TOWER.TOWER_0_LV2;
		}
    }
    //--------------------------------------------------------------------------
	// 別ステージIDを戴く。
	public void SetTowerID(ACT_TOWER _enum_tower_id){
		// A call made before Awake runs is overwritten by Awake's parse.
		m_enumTowerID = _enum_tower_id;
		
	}
    //--------------------------------------------------------------------------
	//	どのステージを読み込んでるかのIDを取得する。
	public ACT_TOWER GetTowerID(){
		return m_enumTowerID;
	}
    //--------------------------------------------------------------------------
}
