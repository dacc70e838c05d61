/*
 * Base row for the ruin list. It declares the callback types that rows use, and BaseSet fills the
 * icon, title, damage, remaining time, discovery and attack markers and attack count from m_Ruin.
 * Subclasses store the ruin in Set, then call BaseSet. Each frame, Update redraws the remaining
 * time and, once that time is negative, calls the refresh callback. Its Access coroutine polls
 * m_Mode the same way the list screen's does, but uses no input blocker.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class RuinListItemScript : MonoBehaviour 
{
    public delegate void Callback(SIM_RuinsList.Ruin ruin);
    public delegate void GetPrizeCallback(SIM_RuinsList.Ruin ruin);
    public delegate void RequestRuinsListCallback();

	protected enum EXEC_MODE : byte 
	{
		EM_NORMAL = 0,          
		EM_SERVER_REQUEST,		//Server request.
		EM_ERROR,
	}

	protected EXEC_MODE m_Mode;

    protected SIM_RuinsList.Ruin m_Ruin;
    protected PackedSprite m_TowerIcon;

    public SpriteText m_RuinTitle;
    public SpriteText m_RuinDamage;
    public SpriteText m_RuinDestructionLimeLimit;
    public SpriteText m_Discovery;
    public SpriteText m_Attacked;
    public SpriteText m_AttackCountTitle;
    public SpriteText m_AttackCount;

    /// <summary>
    /// Set by the list screen; Update calls it to ask for a refetch.
    /// </summary>
    private RequestRuinsListCallback m_RequestRuinsListCallback;

    protected readonly string BUTTON_HELP = "BUTTON_HELP";
    protected readonly string BUTTON_CORPORATION_REQUEST = "BUTTON_CORPORATION_REQUEST";
    protected readonly string INSCRIPTION_CLAIM_HELP = "INSCRIPTION_CLAIM_HELP";
    protected readonly string INSCRIPTION_NO_DAMAGE = "INSCRIPTION_NO_DAMAGE";

    /// <summary>
    /// The base versions do nothing; subclasses override the form they need.
    /// </summary>
    public virtual void Set(SIM_RuinsList.Ruin ruin, Callback coord_dlgt) { }

    public virtual void Set(SIM_RuinsList.Ruin ruin, GetPrizeCallback collaboration_dlgt, Callback coord_dlgt) { }

	public virtual void SetRequestRuinsListCallback(RequestRuinsListCallback request_ruins_list_dlgt)
	{
		m_RequestRuinsListCallback = request_ruins_list_dlgt;
	}

	/// <summary>
	/// m_Ruin must be set before this runs, since every step reads it.
	/// </summary>
	protected void BaseSet()
	{
        InitIcon();
        SetRuinTitle();
        SetRuinDamage();
        SetRuinLimit();
        SetDiscovery();
        SetAttacked();
        SetAttackCount();
	}

    /// <summary>
    /// Alliance ruins use the event tower prefab. The icon is placed under this row's parent at the
    /// local origin, and status picks the sprite frame: 2 → 1, 3 → 2, 4 → 3, and 0, 1 or any other
    /// value → 0.
    /// </summary>
    protected void InitIcon()
    {
        string prefab_name = "SIM/Ruin/";
        if (m_Ruin.alliance_flg != 0)
            prefab_name += "RuinIconEventTowerPrefab";
        else
            prefab_name += "RuinIconTowerPrefab";
        UnityEngine.Object prefab = ResourceManager.Load(prefab_name);
        GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
        if (obj != null)
        {
            obj.gameObject.transform.parent = gameObject.transform.parent;
            obj.gameObject.transform.localPosition = Vector3.zero;
            m_TowerIcon = obj.GetComponent<PackedSprite>();
            int pattern;
            switch (m_Ruin.status)
            {
	        case 0: //警備なし.
            default: //0以外.
                pattern = 0;
                break;
	        case 2: //警備中.
                pattern = 1;
                break;
	        case 3: //被害所.(0以外).
		        pattern = 2;
                break;
	        case 4: //完全占領.
                pattern = 3;
		        break;
            }
            SpriteUtility.SetPattern(m_TowerIcon, pattern);
        }
    }

    protected void SetRuinTitle()
    {
        // Server names mark line breaks with <BR>.
        m_RuinTitle.Text = m_Ruin.name.Replace("<BR>", "\n");
    }

    protected void SetRuinDamage()
    {
        // Damage percent is (hp_max − hp) / hp_max, truncated: hp 150 of 200 gives 0.25, shown as
        // 25. Status 2 appends it only when hp is below hp_max; status 3 shows it alone.
        switch (m_Ruin.status)
        {
	        case 0: //警備なし.
	        case 1: //検索中.
                m_RuinDamage.Text = MLTable.GetString(1556);
		        break;
	        case 2: //警備中.
                m_RuinDamage.Text = MLTable.GetString(1868);
                if (m_Ruin.hp < m_Ruin.hp_max)
                {
                    float damage = (float)(m_Ruin.hp_max - m_Ruin.hp)/(float)m_Ruin.hp_max;
                    m_RuinDamage.Text += MLTable.GetString(1553).Replace("[DAMAGE_01]", ((int)(damage * 100)).ToString());
                }
		        break;
	        case 3: //被害中.
                {
                    float damage = (float)(m_Ruin.hp_max - m_Ruin.hp)/(float)m_Ruin.hp_max;
                    m_RuinDamage.Text = MLTable.GetString(1553).Replace("[DAMAGE_01]", ((int)(damage * 100)).ToString());
                }
		        break;
	        case 4: //完全占領.
                m_RuinDamage.Text = MLTable.GetString(1552);
		        break;
	        default:
                m_RuinDamage.Text = "unknown";
		        break;
        }
    }

    protected void SetRuinLimit()
    {
        // Clamped at zero, so an expired ruin reads as no time left rather than a negative count.
        long remaining_second = GetDestructionSecondsRemaining();
        if (remaining_second < 0)
        {
            remaining_second = 0;
        }
        m_RuinDestructionLimeLimit.Text = ServerWebAccessMain.GetStringFromSecondToDay(remaining_second);
    }

    protected void SetDiscovery()
    {
        // Both markers show only for alliance ruins whose own flag is set.
        m_Discovery.gameObject.SetActive(m_Ruin.alliance_flg != 0 && m_Ruin.is_discovery != 0);
    }

    protected void SetAttacked()
    {
        m_Attacked.gameObject.SetActive(m_Ruin.alliance_flg != 0 && m_Ruin.is_attack != 0);
    }

    protected void SetAttackCount()
    {
        // Non-alliance rows hide both the count and its title.
        if (m_Ruin.alliance_flg != 0)
            m_AttackCount.Text = m_Ruin.battle_count.ToString();
        else
        {
            m_AttackCount.gameObject.SetActive(false);
            m_AttackCountTitle.gameObject.SetActive(false);
        }
    }

    void Update()
	{
        // GetDestructionSecondsRemaining returns 0 before Set, so nothing fires then. Once the
        // limit passes, the callback is called on every frame while the value stays negative.
        if (GetDestructionSecondsRemaining() < 0)
		{
			if (m_RequestRuinsListCallback != null)
			{
				m_RequestRuinsListCallback();
			}
        }

        SetRuinLimit();
	}

	/// ヘルプリクエスト
    private IEnumerator RequestHelp(long ruins_id)
    {
		yield return null;
    }

    /// 拠点侵略サーバー要求
    /// dlgt: 応答処理用デリゲート.
    public IEnumerator Access(ServerWebRequest.ResponseDelegate dlgt, long ruins_id)
    {
        // A call made while a request is pending returns at once. Only the indicator is shown, and
        // the handler dlgt must set m_Mode back to EM_NORMAL to end the wait.
        if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            yield break;
        }

        m_Mode = EXEC_MODE.EM_SERVER_REQUEST;

		//Start to wait for request.
		IndicatorView.Start();

		ServerWebAccessMain.Wakeup();
        ServerWebRequest req = RuinNetAccessScript.callDelegate(true, dlgt, ruins_id);
		ServerWebAccessMain.Request(req);

        while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
        {
            yield return null;
        }
        while (m_Mode == EXEC_MODE.EM_ERROR)
        {
            yield return null;
        }
        IndicatorView.Stop();
    }

    //拠点侵略終了までの残り秒数.
    long GetDestructionSecondsRemaining()
    {
        // With no ruin the result is 0, which Update treats as not expired.
        if (m_Ruin == null) return 0;
        return ServerWebAccessMain.GetSecondsRemaining(m_Ruin.limit_tm);
    }
}
