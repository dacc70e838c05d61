/*
 * Shows a status popup for one map square and keeps its text current. SetStatus copies the square,
 * its user, its alliances and any matching construction entries into m_drawInfo, sets button and
 * panel states, then calls DrawText on the shared system font. DrawText runs the per-row delegates
 * registered in Awake, and each one reads m_drawInfo and writes its text at its anchor. While the
 * window is shown, Update recomputes the countdowns and redraws only when one changes. The search
 * coroutines open a report search window, copy the chosen filters into the report context statics,
 * and switch to the report screen. Hide waits for any such window to close before it deactivates
 * the popup.
 */
using System.Collections;
using System;
using UnityEngine;
using ReportNS;

public class MasuStatusWindow : MonoBehaviour
{
    /// <summary>
    /// The text canvas is 512 by 512. The same size goes to the font's Create, to every anchor Draw
    /// call and to the UV resize in Show, so all of them must change together.
    /// </summary>
    protected const float CANVAS_W = 512;
    protected const float CANVAS_H = 512;

    /// <summary>
    /// Renders every text row into one canvas. Its DrawText runs the delegates registered in Awake.
    /// </summary>
    public SharedSystemFontScript			m_sysFont;
    public GameObject						m_sysFontSprite;
    /// <summary>
    /// Indexed by TextUnit values. Each entry only marks where that row's text is placed.
    /// </summary>
    public GameObject[]						m_sysFontAnchor;
    /// <summary>
    /// Construction-state icon: frame 0 while building, frame 1 while breaking or removing.
    /// </summary>
    public GameObject						m_iconBuild;
    public GameObject						m_iconProtection;
    public GameObject						m_iconRuin;
    public GameObject						m_iconDP;
    public UIButton							m_detailButton;
    public UIButton							m_attackButton;
    public UIButton							m_closeButton;
    public UIButton							m_coordButton;
    public UIButton[]						m_dispatchButton;
    public UIButton							m_plateAlliance;
    public UIButton							m_plateAllianceParent;
    public UIButton							m_plateName;
    public NationalFlag						m_flagAlliance;
    public NationalFlag						m_flagAllianceP;
    /// <summary>
    /// Which panel is active decides which counts are drawn. Either panel allows the sortie count,
    /// but the reinforce and enemy counts need the first one.
    /// </summary>
    [SerializeField] GameObject m_DispatchTop1;
    [SerializeField] GameObject m_DispatchTop2;

    /// <summary>
    /// Created in Awake and parented to the attack button. SetStatus shows it only in tutorial
    /// mode.
    /// </summary>
    protected GameObject					m_ttrlArrow;

    /// <summary>
    /// Each value indexes both m_textUnit and m_sysFontAnchor, and MAX sizes the unit array. A new
    /// row therefore goes before MAX and needs an anchor at the same index.
    /// </summary>
    protected enum TextUnit : int
    {
        BUILD = 0,				// 建造施設．．．
        PROTECTION,				// 保護中，廃村度
        LEVEL,					// レベル
        LAND_NAME,				// 地名

        COORDINATE,				// 座標
        WOOD,					// 生産量 木材
        STONE,					// 生産量 石
        IRON,					// 生産量 鉄

        USER_NAME,				// プレイヤー名
        ALLIANCE,				// 同盟名
        PARENT,					// 臣従先
        SORTIE,					// 出撃数 黄文字
        REINFORCE,				// 援軍数 白文字
        ENEMY,					// 敵対数 赤文字

        BUILD_TIME,				// 建造施設の残り時間
        PROTECTION_TIME,		// 保護中、廃村中の残り時間

        MAX,
    }

    protected TextDataUnit[]		m_textUnit;

    /// <summary>
    /// Snapshot of the square that SetStatus fills and the draw delegates read. Text changes only
    /// after SetStatus, or after a timer change in Update, followed by DrawText.
    /// </summary>
    protected class DrawInfo
    {
        public int x = 0;
        public int y = 0;
        public int level = 1;
        public int wood = 0;
        public int stone = 0;
        public int iron = 0;
        public int ruins_lev = 0;
        public string landName = string.Empty;
        public string userName = string.Empty;
        public string allianceName = string.Empty;
        public string masterAllianceName = string.Empty;
        /// <summary>
        /// End time of protection or ruins. Protection takes precedence because SetStatus writes it
        /// second.
        /// </summary>
        public long countTime = 0;
        public int sortie = 0;
        public int reinforce = 0;
        public int enemy = 0;
        /// <summary>
        /// End time of construction, break or removal, taken from whichever list matched last.
        /// </summary>
        public long buildTime = 0;
        public int sub_type = 0;
        public bool isBuild = false;
        public bool isBreak = false;
        public bool isRemove = false;
        public bool isProtect = false;
        public bool isRuins = false;
        public bool isAllianceRuins = false;	//	同盟公国
        /// <summary>
        /// Cleared for player squares and for natural squares with sub_type 0, which makes the
        /// three resource rows show "-".
        /// </summary>
        public bool isResource = false;         // 生産量表記が必要な描画
        public bool isDP = false;

        /// <summary>
        /// Resets every field to its default so values from a previously shown square never leak
        /// into the next one. SetStatus calls it first.
        /// </summary>
        public void Init()
        {
            x = 0;
            y = 0;
            level = 1;
            wood = 0;
            stone = 0;
            iron = 0;
            ruins_lev = 0;
            landName = string.Empty;
            userName = string.Empty;
            allianceName = string.Empty;
            masterAllianceName = string.Empty;
            countTime = 0;
            buildTime = 0;
            sub_type = 0;
            isBuild = false;
            isBreak = false;
            isRemove = false;
            isProtect = false;
            isRuins = false;
            isAllianceRuins = false;
            isResource = false;
            isDP = false;
            sortie = 0;
            reinforce = 0;
            enemy = 0;
        }
    }
    /// <summary>
    /// Created in Awake, so SetStatus and Show must not run before Awake.
    /// </summary>
    protected DrawInfo				m_drawInfo;
    /// <summary>
    /// False while hidden. Show uses it to pick the icon only on the transition into view, and
    /// Update refreshes timers only while it is true.
    /// </summary>
    protected bool					m_isShow;
    protected SIM_Field				m_field;
    /// <summary>
    /// Non-null only while a search window opened by CoSearch exists. CoHide polls it to know when
    /// that window is gone.
    /// </summary>
    protected ReportSearchWindowScript		m_SearchWindow;

    /// <summary>
    /// Seconds remaining, recomputed by Update. The build and protection rows format these values
    /// for display.
    /// </summary>
    protected long	m_buildTime;
    protected long	m_protectionTime;

    private bool		m_bSearchLock;
    /// <summary>
    /// 非表示へ移行処理
    /// </summary>
    public void Hide()
    {
        StartCoroutine(CoHide());
    }
    /// <summary>
    /// Yields one frame at a time until CoSearch clears m_SearchWindow, and only then deactivates
    /// the object and clears m_isShow.
    /// </summary>
    IEnumerator CoHide()
    {
        // すでに検索ウィンドウ開いていたらとりあえず消す
        if(m_SearchWindow != null){
            m_SearchWindow.TapClose();
            while(m_SearchWindow != null) yield return null;
        }

        gameObject.SetActive(false);
        m_isShow = false;
    }
    /// <summary>
    /// Every call reactivates the object and refreshes the font material and UVs. The construction
    /// icon is chosen only when the window was hidden, with build first, then break, then removal.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        if (m_isShow == false)
        {
            if (m_drawInfo.isBuild)
            {
                SetIcon(0);
            }
            else if (m_drawInfo.isBreak)
            {
                SetIcon(1);
            }
            else if (m_drawInfo.isRemove)
            {
                SetIcon(1);
            }
            else
            {
                meshEnable(m_iconBuild, false);
            }
        }
        m_isShow = true;
        
        
        // Rebinds the font's material and resizes the sprite UVs to the canvas so the rendered
        // text maps onto this sprite.
        MeshRenderer textRenderer = m_sysFontSprite.GetComponent<MeshRenderer>();
        m_sysFont.ChangeMaterial(textRenderer);

        SimpleSprite textSprite = m_sysFontSprite.GetComponent<SimpleSprite>();
        m_sysFont.ChangeSpriteSizeUVs(textSprite, CANVAS_W, CANVAS_H);
    }

    public bool IsShow()
    {
        return(m_isShow);
    }
    public void SetPosition(Vector3 pos)
    {
        this.transform.position = pos;
    }
    /// <summary>
    /// Points every button, including each dispatch button, at the given manager, so their tap
    /// handlers are looked up on that object rather than on this window.
    /// </summary>
    public void SetupInstance(MonoBehaviour manager)
    {
        setButtonInvoke(m_attackButton, manager);
        setButtonInvoke(m_closeButton, manager);
        setButtonInvoke(m_coordButton, manager);
        setButtonInvoke(m_detailButton, manager);

        setButtonInvoke(m_plateAlliance, manager);
        setButtonInvoke(m_plateAllianceParent, manager);
        setButtonInvoke(m_plateName, manager);

        for (int i = this.m_dispatchButton.Length - 1; i >= 0; --i)
        {
            this.setButtonInvoke(this.m_dispatchButton[i], manager);
        }
    }

    protected void setButtonInvoke(UIButton btn, MonoBehaviour manager)
    {
        btn.scriptWithMethodToInvoke = manager;
    }

    // ステータス領域初期化
    public void SetStatus(SIM_Field fld, SIM_Field_User usr, SIM_Field_Alliance alliance, SIM_Field_Alliance malliance, SIM_BaseBuild[] builds, SIM_BaseBuild[] breaks, SIM_BaseBuild[] removes, bool isTutorial, bool isPreparation, bool isRegistered)
    {
        // Keeps the field for later bookmark checks. Then clears m_drawInfo so nothing from the
        // previous square remains.
        m_field = fld;
        m_drawInfo.Init();

        m_drawInfo.x = fld.x;
        m_drawInfo.y = fld.y;
        m_drawInfo.level = fld.lev;
        m_drawInfo.isResource = true;

        // The lists are scanned in the order build, break, removal, and each scan stops at the
        // first entry on this square. A later list's match overwrites buildTime and sub_type,
        // while the flags accumulate. Show and drawDlgt_BUILD still display build first, then
        // break, then removal.
        for (int i = 0; i < builds.Length; ++i)
        {
            if ((builds[i].lx == fld.x) && (builds[i].ly == fld.y))
            {
                m_drawInfo.isBuild = true;
                m_drawInfo.buildTime = builds[i].tm;
                m_drawInfo.sub_type = builds[i].sub_type;
                m_buildTime = ServerWebAccessMain.GetSecondsRemaining(m_drawInfo.buildTime);
                break;
            }
        }
        for (int i = 0; i < breaks.Length; ++i)
        {
            if ((breaks[i].lx == fld.x) && (breaks[i].ly == fld.y))
            {
                m_drawInfo.isBreak = true;
                m_drawInfo.buildTime = breaks[i].tm;
                m_drawInfo.sub_type = breaks[i].sub_type;
                m_buildTime = ServerWebAccessMain.GetSecondsRemaining(m_drawInfo.buildTime);
                break;
            }
        }
        for (int i = 0; i < removes.Length; ++i)
        {
            if ((removes[i].lx == fld.x) && (removes[i].ly == fld.y))
            {
                m_drawInfo.isRemove = true;
                m_drawInfo.buildTime = removes[i].tm;
                m_drawInfo.sub_type = removes[i].sub_type;
                m_buildTime = ServerWebAccessMain.GetSecondsRemaining(m_drawInfo.buildTime);
                break;
            }
        }

        // A square can be both ruined and protected. The protection block runs second, so
        // countTime and m_protectionTime end up following the protection end time, matching the
        // protection-first order in drawDlgt_PROTECTION.
        if (fld.ruins_lev > 0)
        {
            m_drawInfo.isRuins = true;
            if (fld.ruins_al_flg != 0)
            {
                m_drawInfo.isAllianceRuins = true;
            }
            m_drawInfo.ruins_lev = fld.ruins_lev;
            m_drawInfo.countTime = fld.ruins_limit_tm;
            m_protectionTime = ServerWebAccessMain.GetSecondsRemaining(m_drawInfo.countTime);
        }
        if (fld.protection_tm > 0)
        {
            m_drawInfo.isProtect = true;
            m_drawInfo.countTime = fld.protection_tm;
            m_protectionTime = ServerWebAccessMain.GetSecondsRemaining(m_drawInfo.countTime);
        }

        // 確認ボタン有効無効処理
        UIButton.CONTROL_STATE	detailState = UIButton.CONTROL_STATE.NORMAL;
        // Disables the detail button for types 4, 5 and 6 and leaves it enabled otherwise.
        // isPreparation below then disables it regardless of type. Type 4 also sets the flag that
        // drawDlgt_PROTECTION uses to show the DP icon.
        switch (fld.type)
        {
        case 4:	// 砦、公国
            //期間制砦、期間制公国
            detailState = UIButton.CONTROL_STATE.DISABLED;
            m_drawInfo.isDP = fld.tower_bonus;          // 防衛ポイント取得
            break;
        case 5:	// 本拠地
        case 6:
            //本拠地は隠すので無条件で無効
            detailState = UIButton.CONTROL_STATE.DISABLED;
            break;
        case 2:	// プレイヤーマス
            detailState = UIButton.CONTROL_STATE.NORMAL;
            m_drawInfo.isResource = false;
            break;
        case 3:	// 自然マス
            detailState = UIButton.CONTROL_STATE.NORMAL;
            if(fld.sub_type==0){
                m_drawInfo.isResource = false;
            }
            break;
        default:
            detailState = UIButton.CONTROL_STATE.NORMAL;
            break;
        }
        if (isPreparation)
        {	//	開戦準備中なら無効
            detailState = UIButton.CONTROL_STATE.DISABLED;
        }
        if (m_detailButton != null)
        {
            m_detailButton.SetControlState(detailState);
        }

        // 出撃有効無効処理
        UIButton.CONTROL_STATE	attackState = UIButton.CONTROL_STATE.NORMAL;
        if (isPreparation)
        {	//	開戦準備中なら無効
            attackState = UIButton.CONTROL_STATE.DISABLED;
        }
        if (m_attackButton != null)
        {
            m_attackButton.SetControlState(attackState);
        }

        // 地名
        if (fld.name == String.Empty)
        {	// 地名が空文字
            ushort stringID = 1482;	// 荒野
            switch (fld.type)
            {
            case 0:
            default:
                stringID = 1482;
                break;
            case 1:					// プレイヤー城
                stringID = 1483;
                break;
            case 2:					// プレイヤーマス
                stringID = 1485;
                break;
            case 3:					// 自然地形
                switch (fld.sub_type)
                {
                case 0:            // 平地
                default:
                    stringID = 1486;
                    break;
                case 2:         // 山
                    stringID = 1488;
                    break;
                case 3:            // 川
                    stringID = 1489;
                    break;
                case 4:             // 湖
                    stringID = 1487;
                    break;
                case 1:            // 海
                    stringID = 1490;
                    break;
                }
                break;
            case 4:				// 砦
                stringID = 1491;
                break;
            }
            m_drawInfo.landName = AppGlobal.GetLandName(stringID, m_drawInfo.x, m_drawInfo.y);
        }
        else
        {
            m_drawInfo.landName = fld.name;
        }

        // プレイヤー名（名前なしはプレイヤーマス）
        if (usr != null)
        {
            m_drawInfo.userName = usr.name;
        }
        else
        {
            m_drawInfo.userName = string.Empty;
        }

        // 同盟名
        if (alliance != null)
        {
            m_drawInfo.allianceName = alliance.name;
            m_flagAlliance.Initialize(alliance.nation);
        }
        else
        {
            m_drawInfo.allianceName = string.Empty;
            m_flagAlliance.Initialize(0);
        }

        // 親同盟名
        if (malliance != null)
        {
            m_drawInfo.masterAllianceName = malliance.name;
            m_flagAllianceP.Initialize(malliance.nation);
        }
        else
        {
            m_drawInfo.masterAllianceName = string.Empty;
            m_flagAllianceP.Initialize(0);
        }

        // 生産量
        SIM_FieldMaterial.Item	data = AppGlobal.GetFieldMaterial(fld.lev, fld.vari);
        m_drawInfo.wood = data.wood;
        m_drawInfo.iron = data.iron;
        m_drawInfo.stone = data.stone;

        // With no user, playerCastleIndex stays 0. That falls into the second branch below unless
        // the field type is 5 or 6.
        int playerCastleIndex = 0;
        if (usr != null)
        {
            playerCastleIndex = usr.attr;
        }

        // Three outcomes. Field type 5 or 6, or attr 5 or 6, hides both panels so no counts are
        // drawn. Attr 0, 3 or 7 shows only the second panel, giving the sortie count alone. Any
        // other attr shows the first panel, giving all three counts; for example attr 1 on a type
        // 2 square draws sortie, reinforce and enemy.
        if (this.m_field.type == 5 || this.m_field.type == 6
            || playerCastleIndex == 5 || playerCastleIndex == 6)
        {
            this.m_DispatchTop1.SetActive(false);
            this.m_DispatchTop2.SetActive(false);

        }
        else if (playerCastleIndex == 0
            || playerCastleIndex == 3
            || playerCastleIndex == 7)
        {
            this.m_DispatchTop1.SetActive(false);
            this.m_DispatchTop2.SetActive(true);
        }
        else
        {
            this.m_DispatchTop1.SetActive(true);
            this.m_DispatchTop2.SetActive(false);
        }
        m_drawInfo.sortie = fld.al_sortie_num;
        m_drawInfo.reinforce = fld.al_reinforcement_num;
        m_drawInfo.enemy = fld.al_enemy_num;

        // チュートリアル用アロー
        if (isTutorial)
        {
            m_ttrlArrow.SetActive(true);
        }
        else
        {
            m_ttrlArrow.SetActive(false);
        }

        // Must come after every m_drawInfo field and panel state is set, because the delegates
        // read m_drawInfo and the panels' activeSelf during DrawText.
        m_sysFont.DrawText();

        //	登録済み
        SetRegistered(isRegistered);
    }

    /// <summary>
    /// The coordinate button stays usable only while the square is not registered.
    /// </summary>
    public void SetRegistered(bool isRegistered)
    {
        if (m_coordButton)
        {
            m_coordButton.controlIsEnabled = !isRegistered;
        }
    }
    /// <summary>
    /// Clears the registered state only when the removed field id matches the displayed square.
    /// Before any SetStatus, m_field is null and nothing happens.
    /// </summary>
    public void deleteBookmark(int fieldid)
    {
        if( m_field != null && m_field.id==fieldid ){
            SetRegistered(false);
        }
    }

    /// <summary>
    /// Objects without a MeshRenderer are skipped silently.
    /// </summary>
    protected void meshEnable(GameObject obj, bool f)
    {
        MeshRenderer renderer = obj.GetComponent<MeshRenderer>();
        if (renderer)
        {
            renderer.enabled = f;
        }
    }

    // アイコンの表示を切り替えて指定フレームの描画
    private void SetIcon(int iconFrameNo)
    {
        // Plays the animation at the requested frame and pauses it at once, so the sprite works as
        // a static frame picker.
        meshEnable(m_iconBuild, true);
        PackedSprite icon = m_iconBuild.GetComponent<PackedSprite>();
        icon.PlayAnim(0, iconFrameNo);
        icon.PauseAnim();   // 停止
    }

    // 施設情報を表示し、フラグを切る
    private void EnableBuildTextIcon(SimpleSpriteSystemFont sf, string text, int iconFrameNo)
    {
        // Writes the facility text and the remaining time, which comes from m_buildTime as kept
        // current by Update, then shows the icon frame.
        SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.BUILD], text, CANVAS_W, CANVAS_H);
        SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.BUILD_TIME], ServerWebAccessMain.GetStringFromSecond(m_buildTime), CANVAS_W, CANVAS_H);
        SetIcon(iconFrameNo);
    }

    // 施設建造中
    protected void drawDlgt_BUILD(SimpleSpriteSystemFont sf, Vector2 pos)
    {
        pos.x = 146;
        pos.y = 80;
        if (m_drawInfo.isBuild)
        {	//	建造中
            // A sub_type that maps to tile id 0 returns with no build text drawn, leaving the icon
            // as Show set it.
            int i = AppGlobal.GetTileIdFromFortressType(m_drawInfo.sub_type);
            if (i == 0)
            {
                return;
            }
            CityTileDataBase.Type data = AppGlobal.GetCityTileType(i);
            EnableBuildTextIcon(sf, data.name, 0);
        }
        else if (m_drawInfo.isBreak)
        {	// 除却中
            EnableBuildTextIcon(sf, MLTable.GetString(928), 1);
        }
        else if (m_drawInfo.isRemove)
        {	//	撤去中
            EnableBuildTextIcon(sf, MLTable.GetString(929), 1);
        }
        else
        {	//	なにもなし
            meshEnable(m_iconBuild, false);
        }
    }

    // 保護中、廃村度
    protected void drawDlgt_PROTECTION(SimpleSpriteSystemFont sf, Vector2 pos)
    {
        pos.x = 146;
        pos.y = 56;
        // Protection wins over ruins when both flags are set. Each branch shows its own icon,
        // hides the other, and writes the shared countdown from m_protectionTime.
        if (m_drawInfo.isProtect)
        {	//	保護中
            SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.PROTECTION], MLTable.GetString(1357), CANVAS_W, CANVAS_H);
            meshEnable(m_iconProtection, true);
            meshEnable(m_iconRuin, false);
            SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.PROTECTION_TIME], ServerWebAccessMain.GetStringFromSecond(m_protectionTime), CANVAS_W, CANVAS_H);
        }
        else if (m_drawInfo.isRuins)
        {	//	廃村
            if (m_drawInfo.isAllianceRuins)
            {
                // Alliance ruins use a different string and are drawn in yellow; ordinary ruins
                // use the default color. Both start with the ruin level, so ruins_lev 3 gives
                // "LV.3" followed by the suffix.
                SysFontAnchor.DrawColor(sf, m_sysFontAnchor[(int)TextUnit.PROTECTION], "LV." + m_drawInfo.ruins_lev + MLTable.GetString(1986), CANVAS_W, CANVAS_H, new Color(1.0f, 1.0f, 0.0f));
            }
            else
            {
                SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.PROTECTION], "LV." + m_drawInfo.ruins_lev + MLTable.GetString(1358), CANVAS_W, CANVAS_H);
            }
            meshEnable(m_iconProtection, false);
            meshEnable(m_iconRuin, true);
            SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.PROTECTION_TIME], ServerWebAccessMain.GetStringFromSecond(m_protectionTime), CANVAS_W, CANVAS_H);
        }
        else
        {	//	なにもなし
            meshEnable(m_iconProtection, false);
            meshEnable(m_iconRuin, false);
        }

        // 防衛ポイント表記（保護や廃村と同時に表記される可能性はある）
        meshEnable(m_iconDP, m_drawInfo.isDP);
    }

    // レベル
    protected void drawDlgt_LEVEL(SimpleSpriteSystemFont sf, Vector2 pos)
    {
        SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.LEVEL], "LV." + m_drawInfo.level, CANVAS_W, CANVAS_H);
    }

    // 地名
    protected void drawDlgt_LAND_NAME(SimpleSpriteSystemFont sf, Vector2 pos)
    {
        SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.LAND_NAME], m_drawInfo.landName, CANVAS_W, CANVAS_H);
    }

    // 座標（本城と指定マスの距離）
    protected void drawDlgt_COORDINATE(SimpleSpriteSystemFont sf, Vector2 pos)
    {

        // Distance is the straight line from the player's own home square. For example, home
        // (10,10) and this square (13,14) give 5, so the text ends with "(13,14) [5.00]".
        int field_id = AppGlobal.fieldID;   // 自分の本拠地の座標を参照する
        Vector2 home = new Vector2(ServerUtility.MapFieldId2Lx(field_id), ServerUtility.MapFieldId2Ly(field_id));
        Vector2 point = new Vector2(m_drawInfo.x, m_drawInfo.y);
        float length = (point-home).magnitude;
        SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.COORDINATE], MLTable.GetString(1359) + " (" + m_drawInfo.x + "," + m_drawInfo.y + ") [" + length.ToString("f2") + "]", CANVAS_W, CANVAS_H);
    }

    // 生産量	木材
    protected void drawDlgt_WOOD(SimpleSpriteSystemFont sf, Vector2 pos)
    {
        string data = string.Empty;
        // The wood, iron and stone rows share this rule: the number when isResource is set,
        // otherwise "-".
        if (m_drawInfo.isResource)
        {
            data = m_drawInfo.wood.ToString();
        }
        else
        {
            data = "-";
        }
        SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.WOOD], data, CANVAS_W, CANVAS_H);
    }

    // 生産量	鉄
    protected void drawDlgt_IRON(SimpleSpriteSystemFont sf, Vector2 pos)
    {
        string data = string.Empty;
        if (m_drawInfo.isResource)
        {
            data = m_drawInfo.iron.ToString();
        }
        else
        {
            data = "-";
        }
		SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.IRON], data, CANVAS_W, CANVAS_H);
    }

    // 生産量	石
    protected void drawDlgt_STONE(SimpleSpriteSystemFont sf, Vector2 pos)
    {
        string data = string.Empty;
        if (m_drawInfo.isResource)
        {
            data = m_drawInfo.stone.ToString();
        }
        else
        {
            data = "-";
        }
        SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.STONE], data, CANVAS_W, CANVAS_H);
    }

    // プレイヤー名（名前なしはプレイヤーマス）
    protected void drawDlgt_USER_NAME(SimpleSpriteSystemFont sf, Vector2 pos)
    {
		// An empty name draws nothing, so the rows for a missing user, alliance or parent stay
		// blank.
		if (m_drawInfo.userName != String.Empty)
		{
        	SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.USER_NAME], m_drawInfo.userName, CANVAS_W, CANVAS_H);
		}
    }

    // 同盟名
    protected void drawDlgt_ALLIANCE(SimpleSpriteSystemFont sf, Vector2 pos)
    {
		if (m_drawInfo.allianceName != String.Empty)
		{
	       SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.ALLIANCE], m_drawInfo.allianceName, CANVAS_W, CANVAS_H);
		}
    }

	// 親同盟
    protected void drawDlgt_PARENT(SimpleSpriteSystemFont sf, Vector2 pos)
    {
		if (m_drawInfo.masterAllianceName != String.Empty)
		{
       	 	SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.PARENT], m_drawInfo.masterAllianceName, CANVAS_W, CANVAS_H);
		}
    }

    // 出撃数
    protected void drawDlgt_SORTIE(SimpleSpriteSystemFont sf, Vector2 pos)
    {
        // Reads the activeSelf flags that SetStatus sets, so the panels and the drawn counts only
        // agree because SetStatus toggles the panels before DrawText.
        if (this.m_DispatchTop1.activeSelf || this.m_DispatchTop2.activeSelf)
        {
            SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.SORTIE], m_drawInfo.sortie.ToString(), CANVAS_W, CANVAS_H);
        }
    }

    // 援軍数
    protected void drawDlgt_REINFORCE(SimpleSpriteSystemFont sf, Vector2 pos)
    {
        if (this.m_DispatchTop1.activeSelf)
        {
            SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.REINFORCE], m_drawInfo.reinforce.ToString(), CANVAS_W, CANVAS_H);
        }

    }

    // 敵対数
    protected void drawDlgt_ENEMY(SimpleSpriteSystemFont sf, Vector2 pos)
    {
        if (this.m_DispatchTop1.activeSelf)
        {
            SysFontAnchor.Draw(sf, m_sysFontAnchor[(int)TextUnit.ENEMY], m_drawInfo.enemy.ToString(), CANVAS_W, CANVAS_H);
        }

    }

    // 固定位置
    protected Vector2 nextPosDlgt()
    {
        // Every unit uses this delegate, so rows are placed by their anchors rather than by a
        // running position.
        return(Vector2.zero);
    }


    void Awake()
    {
        {
            //	SpriteText のテキスト表示が MyMasuStatusWindow より前面になる
            //	これを防ぐため Z 座標を引き下げる
            Vector3 localPosition = m_sysFontSprite.transform.localPosition;
            localPosition.z = -0.3f;
            m_sysFontSprite.transform.localPosition = localPosition;
        }

        // Builds one delegate pair per row, indexed by TextUnit, so the draw methods can reach
        // their anchors through the same index.
        m_textUnit = new TextDataUnit[(int)TextUnit.MAX];
        m_textUnit[(int)TextUnit.BUILD] = new TextDataUnit((int)TextUnit.BUILD, drawDlgt_BUILD, nextPosDlgt);
        m_textUnit[(int)TextUnit.PROTECTION] = new TextDataUnit((int)TextUnit.PROTECTION, drawDlgt_PROTECTION, nextPosDlgt);
        m_textUnit[(int)TextUnit.LEVEL] = new TextDataUnit((int)TextUnit.LEVEL, drawDlgt_LEVEL, nextPosDlgt);
        m_textUnit[(int)TextUnit.LAND_NAME] = new TextDataUnit((int)TextUnit.LAND_NAME, drawDlgt_LAND_NAME, nextPosDlgt);
        m_textUnit[(int)TextUnit.COORDINATE] = new TextDataUnit((int)TextUnit.COORDINATE, drawDlgt_COORDINATE, nextPosDlgt);
        m_textUnit[(int)TextUnit.WOOD] = new TextDataUnit((int)TextUnit.WOOD, drawDlgt_WOOD, nextPosDlgt);
        m_textUnit[(int)TextUnit.IRON] = new TextDataUnit((int)TextUnit.IRON, drawDlgt_IRON, nextPosDlgt);
        m_textUnit[(int)TextUnit.STONE] = new TextDataUnit((int)TextUnit.STONE, drawDlgt_STONE, nextPosDlgt);
        m_textUnit[(int)TextUnit.USER_NAME] = new TextDataUnit((int)TextUnit.USER_NAME, drawDlgt_USER_NAME, nextPosDlgt);
        m_textUnit[(int)TextUnit.ALLIANCE] = new TextDataUnit((int)TextUnit.ALLIANCE, drawDlgt_ALLIANCE, nextPosDlgt);
        m_textUnit[(int)TextUnit.PARENT] = new TextDataUnit((int)TextUnit.PARENT, drawDlgt_PARENT, nextPosDlgt);

        m_textUnit[(int)TextUnit.SORTIE] = new TextDataUnit((int)TextUnit.PARENT, drawDlgt_SORTIE, nextPosDlgt);
        m_textUnit[(int)TextUnit.REINFORCE] = new TextDataUnit((int)TextUnit.PARENT, drawDlgt_REINFORCE, nextPosDlgt);
        m_textUnit[(int)TextUnit.ENEMY] = new TextDataUnit((int)TextUnit.PARENT, drawDlgt_ENEMY, nextPosDlgt);

        // Must exist before any DrawText runs, since every delegate reads it.
        m_drawInfo = new DrawInfo();
        m_sysFont.Create((int)CANVAS_W, (int)CANVAS_H);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.BUILD]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.PROTECTION]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.LEVEL]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.LAND_NAME]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.COORDINATE]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.WOOD]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.IRON]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.STONE]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.USER_NAME]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.ALLIANCE]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.PARENT]);

        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.SORTIE]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.REINFORCE]);
        m_sysFont.AddTextDataUnit(m_textUnit[(int)TextUnit.ENEMY]);

        // Anchor meshes are hidden because the anchors serve only as text positions.
        foreach (GameObject obj in m_sysFontAnchor)
        {
            meshEnable(obj, false);
        }

        // Loads and instantiates one arrow per window and places it just in front of the attack
        // button. SetStatus toggles its visibility.
        GameObject ttrlArrow = ResourceManager.Load("SIM/UI/TutorialArrow") as GameObject;
        m_ttrlArrow = GameObject.Instantiate(ttrlArrow) as GameObject;
        GameObject attackButton = m_attackButton.gameObject;
        if (attackButton != null)
        {
            m_ttrlArrow.transform.parent = attackButton.transform;
            m_ttrlArrow.transform.localPosition = new Vector3(0f, 0f, -0.1f);
        }
    }

    void Update()
    {
        // Recomputes the remaining seconds from the stored end times. The canvas is redrawn only
        // when a value changes, not on every frame.
        if (m_isShow)
        {
            bool isUpdate = false;
            if ((m_drawInfo.isProtect) || (m_drawInfo.isRuins))
            {
                long oldValue = m_protectionTime;
                m_protectionTime = ServerWebAccessMain.GetSecondsRemaining(m_drawInfo.countTime);
                if (m_protectionTime != oldValue)
                {
                    isUpdate = true;
                }
            }
            if ((m_drawInfo.isBuild) || (m_drawInfo.isBreak) || (m_drawInfo.isRemove))
            {
                long oldValue = m_buildTime;
                m_buildTime = ServerWebAccessMain.GetSecondsRemaining(m_drawInfo.buildTime);
                if (m_buildTime != oldValue)
                {
                    isUpdate = true;
                }
            }
            if (isUpdate)
            {
                m_sysFont.DrawText();
            }
        }
    }
    private enum SearchMode
    {
        Location,
        User,
    }
    private void TapSearch_Location()
    {
        // Both entry points start the same coroutine with different modes. CoSearchMng clears
        // m_bSearchLock after CoSearch ends on any path, including a cancel or a failed load.
        StartCoroutine(CoSearchMng(SearchMode.Location));
    }
    private void TapSearch_User()
    {
        StartCoroutine(CoSearchMng(SearchMode.User));
    }
    IEnumerator CoSearchMng(SearchMode mode)
    {
        yield return StartCoroutine(CoSearch(mode));
        m_bSearchLock = false;
    }
    IEnumerator CoSearch(SearchMode mode)
    {
        GameObject SearchWindow = (GameObject)Instantiate(ResourceManager.Load("SIM/UI/ReportSearchWindow"));
        // A null result ends the search without touching the report filters or m_SearchWindow.
        if(SearchWindow == null){
            yield break;
        }
        SearchWindow.transform.localPosition = new Vector3(0,0,-5);

        SceneManager.AppendSceneRoot(SearchWindow);

        // Storing the script in m_SearchWindow lets CoHide close this window and wait for it.
        ReportSearchWindowScript	Script = m_SearchWindow = SearchWindow.GetComponent<ReportSearchWindowScript>();
        Script.Mode = CNetUserListRequest.MODE.ALLIANCE;
        // Location mode starts with the location filter on and the player filter off. User mode
        // starts with the player filter and both attack and defense on. Both prefill the name and
        // coordinates so they can be toggled in the window.
        switch(mode){
        case SearchMode.Location:
            Script.EnablePlayer		= false;
            Script.PlayerName		= m_drawInfo.userName;
            Script.Attack			= false;
            Script.Defense			= false;
            Script.EnableLocation	= true;
            Script.LocationX		= m_drawInfo.x;
            Script.LocationY		= m_drawInfo.y;
            break;
        case SearchMode.User:
            Script.EnablePlayer		= true;
            Script.PlayerName		= m_drawInfo.userName;
            Script.Attack			= true;
            Script.Defense			= true;
            Script.EnableLocation	= false;
            Script.LocationX		= m_drawInfo.x;
            Script.LocationY		= m_drawInfo.y;
            break;
        }
        // Status 0 means the window is still open. The loop yields one frame at a time until the
        // window reports a result.
        while(Script.Status == 0){
            yield return null;
        }
        PoleGenericWindowScript.STATUS	ret = Script.Status;
        int LocationID = 0;
        // Only an OK result writes the filters. Name type is 3 for attack and defense, 2 for
        // attack only, 1 for defense only, and 0 otherwise or when the player filter is off.
        // Coordinate type is 2 when location is enabled, else 0, and the coordinates are copied
        // either way.
        if(ret==PoleGenericWindowScript.STATUS.OK){
            if(!Script.EnablePlayer){
                ReportContextScript.m_FilterNameType = 0;
            }else{
                ReportContextScript.m_FilterName = Script.PlayerName;
                if(Script.Attack && Script.Defense){
                    ReportContextScript.m_FilterNameType = 3;
                }else if(Script.Attack){
                    ReportContextScript.m_FilterNameType = 2;
                }else if(Script.Defense){
                    ReportContextScript.m_FilterNameType = 1;
                }else{
                    ReportContextScript.m_FilterNameType = 0;
                }
            }
            if(Script.EnableLocation){
                ReportContextScript.m_FilterCoordType = 2;
            }else{
                ReportContextScript.m_FilterCoordType = 0;
            }
            ReportContextScript.m_FilterCoordX = Script.LocationX;
            ReportContextScript.m_FilterCoordY = Script.LocationY;
            // Converts the chosen coordinates to a map field id, later handed to the report screen
            // through reportFromMapID.
            LocationID = ServerUtility.GetMapFieldId(Script.LocationX,Script.LocationY);
        }
        // Destroys the window and clears m_SearchWindow for every result, which releases CoHide's
        // wait, before a non-OK result stops here.
        Destroy(SearchWindow);
        SearchWindow	= null;
        m_SearchWindow	= null;
        if(ret!=PoleGenericWindowScript.STATUS.OK){
            yield break;
        }
        // If the scene has no UICommon, the filters stay set but no screen change occurs.
        UICommon uic = (UICommon)FindObjectOfType(typeof(UICommon));
        if(uic){
            AllianceContextScript.s_AllianceID = -1;					// 読み込みリミット情報を初期化
            ReportContextScript.SetAllianceMode(true);					// 同盟用モード変更
            ReportContextScript.DestroyFlg = false;						// 戦闘報告画面を消さない
            AppGlobal.SetReportFromMap(true);							// 戦闘報告画面から遷移してきたフラグを立てる
            AppGlobal.reportFromMapID = LocationID;
            uic.PushReportButton();										// フォーカス先を指定
        }
        yield break;
    }
}
