/*
 * Builds and fills a commander detail window. OpenWindow spawns a framed base window and a skill
 * window, moves the card sprite into place, then fills the awake and experience texts, six
 * formation icons, the species icons and a scrolling list of commands or awakes chosen by the
 * active tab. ChangeCommander reuses an open window for another commander: it clears the card
 * sprite and the list, forces an asset unload and a garbage collection, then runs the same fill
 * steps. Awake pushes a back-key handler on QuitManager, and m_Registerd makes sure that
 * CloseWindow or OnDestroy, whichever runs first, removes it only once.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CommanderCardWindowScript : MonoBehaviour
{
	public GameObject m_BaseWindowPrefab;
	public GameObject m_CardSprite;
	public PackedSprite[] m_SpeciesIcons;
	public PackedSprite[] m_SpeciesChara;
	public PackedSprite m_IconFormationBU;
	public PackedSprite m_IconFormationBC;
	public PackedSprite m_IconFormationBD;
	public PackedSprite m_IconFormationFU;
	public PackedSprite m_IconFormationFC;
	public PackedSprite m_IconFormationFD;
	public SystemText_Active2Script[] m_CommandNames;
	public SpriteText m_ExpNow;
	public SpriteText m_ExpNext;
	public SpriteText m_Awake;
	public GameObject m_ExpTextTop;
	[SerializeField]
	private GameObject m_SkillWindowPrefab;
	/// <summary>
	/// Collider whose size the spawned skill window's NinePartsWindow is linked to, together with
	/// the Z offset below.
	/// </summary>
	[SerializeField]
	private BoxCollider2D m_SkillWindowSize;
	[SerializeField]
	private float m_SkillWindowOffsetZ;
	[SerializeField]
	private GameObject m_SkillTabTop;
	[SerializeField]
	private UIScrollList m_CommandDetailList;
	[SerializeField]
	private GameObject m_CommandDetailListPrefab;
	[SerializeField]
	private SpriteText m_CommandListTitle;

	/// <summary>
	/// Set by OpenWindow or ChangeCommander before any setup method runs, because every setup
	/// method reads it without a null check.
	/// </summary>
	private SIM_Commander m_Commander;
	private System.Action m_CloseWindowDelegate;
	/// <summary>
	/// Rebuilt on every setupCommandList call; slot i holds the row for command or awake i.
	/// </summary>
	private GameObject[] m_CommandDetailListItem;
	/// <summary>
	/// Created per commander by setupCardSprite or ResetupCardSprite and released through its own
	/// Destroy in CloseWindow.
	/// </summary>
	private CommanderCardSpriteData m_CardSpriteData;
	/// <summary>
	/// True from RegistQuitManager until the first UnRegistQuitManager, so that a CloseWindow
	/// followed by OnDestroy pops QuitManager only once.
	/// </summary>
	private bool m_Registerd;

	private void RegistQuitManager()
	{
		m_Registerd = true;
		// The push here and the pop in UnRegistQuitManager wrap the CloseWindow registration, and
		// they are undone in reverse order.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(CloseWindow);
	}

	private void UnRegistQuitManager()
	{
		if (!m_Registerd) {
			return;
		}
		m_Registerd = false;
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();
	}

	private void Awake()
	{
		RegistQuitManager();
		// The prefab field holds a template that setupCommandList clones for each row; it is
		// hidden here, and each clone is reactivated when it is created.
		m_CommandDetailListPrefab.SetActive(false);
	}

	private void OnDestroy()
	{
		UnRegistQuitManager();
	}

	/// <summary>
	/// カード差し替え
	/// </summary>
	/// <param name="commander"></param>
	public void ChangeCommander(SIM_Commander commander) 
	{
		// Only the reference is dropped here; ResetupCardSprite below builds new data for the new
		// commander.
		m_CardSpriteData = null;
		CommanderCardWindowCardSpriteScript _spriteScript = m_CardSprite.GetComponent<CommanderCardWindowCardSpriteScript>();
		//メモリリークの可能性があるので明示的に。
		_spriteScript.Clear();
		//コマンドリストの呼び出しのタイミング上、ここでUIがない可能性があるので
		m_CommandDetailList.ClearList(true);
		//人物差し替えに伴って、ゴミを掃除。
		AppGlobal.UnloadUnusedAssets();
		System.GC.Collect();
		m_Commander = commander;
		// Unlike OpenWindow, the card sprite is not re-parented or moved; only its data is
		// rebuilt.
		ResetupCardSprite();
		setupExperientialVal();
		setupFormation();
		setupSpecies();
		setupCommandList();

	}

	/// <summary>
	/// ウインドウを開く
	/// </summary>
	public void OpenWindow(SIM_Commander commander, System.Action closeWindowDelegate)
	{
		// Stored before the null check, so CloseWindow still runs the callback even when nothing
		// was built.
		m_CloseWindowDelegate = closeWindowDelegate;

		if(commander == null) {
			return;
		}
		m_Commander = commander;
		// The base window is parented under this object, so Destroy(gameObject) in CloseWindow
		// removes it as well.
		GameObject _baseWindow = instantiateBaseWindow(transform);
		GameObject _skillWindow =  instantiateSkillWindow();
		setupCardSprite(transform);
		setupExperientialVal();
		setupFormation();
		setupSpecies();
		setupCommandList();
	}

	/// <summary>
	/// ウインドウを閉じる
	/// </summary>
	public void CloseWindow()
	{
		UnRegistQuitManager();
		// The card sprite was re-parented under this window by setupCardSprite; it is destroyed
		// and nulled explicitly so that no stale reference remains.
		if (m_CardSprite) {
			Destroy(m_CardSprite);
			m_CardSprite = null;
		}
		if (m_CardSpriteData != null) {
			m_CardSpriteData.Destroy();
			m_CardSpriteData = null;
		}
		Destroy (gameObject);

		// Unity defers Destroy until the end of the frame, so the callback still runs while this
		// object is alive.
		if (m_CloseWindowDelegate != null) {
			m_CloseWindowDelegate();
		}
	}

	/// <summary>
	/// ベースウィンドウの生成　コマンダー評価とは別物
	/// </summary>
	/// <param name="parentTransform"></param>
	/// <returns></returns>
	private GameObject instantiateBaseWindow(Transform parentTransform)
	{
		GameObject _baseWindow = Instantiate(m_BaseWindowPrefab) as GameObject;
		_baseWindow.transform.parent = parentTransform;
		_baseWindow.transform.position = parentTransform.position;
		GenericWindow _windowCtl = _baseWindow.GetComponent<GenericWindow>();
		// Fixed 920×605 frame with a background plate, no body text and no standard buttons; only
		// the close button wired below closes it.
		_windowCtl.m_WindowSize = new Vector2(920f, 605f);
		_windowCtl.m_IsBgPlate = true;
		_windowCtl.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		_windowCtl.m_Text = string.Empty;

		// The prefab needs a child named "CloseButton" with a UIButton. Its click reaches
		// CloseWindow by method name, so renaming CloseWindow breaks this link.
		UIButton _closeButton = _baseWindow.transform.FindChild("CloseButton").gameObject.GetComponent<UIButton>();
		_closeButton.scriptWithMethodToInvoke = this;
		_closeButton.methodToInvoke = "CloseWindow";

		return _baseWindow;
	}


	/// <summary>
	/// コマンドスキルウィンドウの生成
	/// </summary>
	/// <returns></returns>
	private GameObject instantiateSkillWindow()
	{
		GameObject _skillWindow = null;

		_skillWindow = Instantiate(m_SkillWindowPrefab) as GameObject;
		if (_skillWindow != null)
		{
			NinePartsWindow _windowCtrl = _skillWindow.GetComponent<NinePartsWindow>();
			if (_windowCtrl != null)
			{
				// Without a NinePartsWindow component, the window is returned without being sized.
				_windowCtrl.LinkBoxCollider(m_SkillWindowSize, m_SkillWindowOffsetZ);
			}

			return _skillWindow;
		}

		return null;
	}

	/// <summary>
	/// カードスプライトを差し替える場合
	/// </summary>
	private void ResetupCardSprite()
	{
		// Same data setup as setupCardSprite, but it leaves the sprite's parent and position as
		// they are.
		m_CardSpriteData = new CommanderCardSpriteData();
		m_CardSpriteData.Initialize(m_Commander);

		CommanderCardWindowCardSpriteScript _spriteScript = m_CardSprite.GetComponent<CommanderCardWindowCardSpriteScript>();
		_spriteScript.Initialize(m_CardSpriteData);
	}

	/// <summary>
	/// カードスプライトの表示
	/// </summary>
	/// <param name="parentTransform"></param>
	private void setupCardSprite(Transform parentTransform)
	{
		m_CardSprite.transform.parent = parentTransform;
		m_CardSprite.transform.position = parentTransform.position;
		// After snapping to the parent's position, the sprite moves 275 units left and 23 up along
		// its own axes.
		m_CardSprite.transform.Translate(-275f, 23f, 0f);

		m_CardSpriteData = new CommanderCardSpriteData();
		m_CardSpriteData.Initialize(m_Commander);

		CommanderCardWindowCardSpriteScript _spriteScript = m_CardSprite.GetComponent<CommanderCardWindowCardSpriteScript>();
		_spriteScript.Initialize(m_CardSpriteData);

	}

	/// <summary>
	/// 指定したゲームオブジェクトの子ツリーを削除する
	/// </summary>
	/// <param name="parentTransform"></param>
	private void destroyChildGameObject(Transform parentTransform)
	{
		// Walks the children from the last index down to 0 and destroys each one.
		for (int child = parentTransform.childCount - 1; child >= 0; child--)
		{
			Destroy(parentTransform.GetChild(child).gameObject);
		}
	}


	/// <summary>
	/// 指定した陣形番号を持っているかチェック
	/// </summary>
	/// <param name="pos"></param>
	/// <returns></returns>
	private bool HasLayout(int pos)
	{

		// Linear scan that requires a non-null layouts array. Example: layouts {0, 4} gives
		// HasLayout(4) true and HasLayout(3) false.
		for (int i = 0; i < m_Commander.layouts.Length; ++i)
		{

			if (m_Commander.layouts[i] == pos)
			{
				return true;
			}

		}
		return false;
	}

	/// <summary>
	/// 陣形
	/// </summary>
	private void setupFormation()
	{
		// Layouts 3–5 light the B icons U/C/D and layouts 0–2 light the F icons U/C/D. With
		// layouts {0, 4}, only FU and BC are lit.
		SetBlock(m_IconFormationBU, HasLayout(3));
		SetBlock(m_IconFormationBC, HasLayout(4));
		SetBlock(m_IconFormationBD, HasLayout(5));
		SetBlock(m_IconFormationFU, HasLayout(0));
		SetBlock(m_IconFormationFC, HasLayout(1));
		SetBlock(m_IconFormationFD, HasLayout(2));
	}


	/// <summary>
	/// ブロック表示と消灯
	/// </summary>
	/// <param name="Sprite"></param>
	private void SetBlock(PackedSprite Sprite, bool flg)
	{
		if (Sprite == null)
		{
			return;
		}

		// Starts animation 0 at frame 0 for a held layout or frame 1 otherwise, then pauses so
		// that frame stays on screen.
		Sprite.PlayAnim(0, (flg ? 0 : 1));
		Sprite.PauseAnim();
		
	}


	/// <summary>
	/// Index 0–9 selects one species field; a missing commander, missing character data or an index
	/// out of range all yield 0.
	/// </summary>
	protected int GetCaracterValue(SIM_Commander commander, int i)
	{
		if (commander == null || commander.character == null)
		{
			return 0;
		}
		switch (i)
		{
		case 0:  return commander.character.insect;
		case 1:  return commander.character.beast;
		case 2:  return commander.character.demihuman;
		case 3:  return commander.character.undead;
		case 4:  return commander.character.spirit;
		case 5:  return commander.character.cryptid;
		case 6:  return commander.character.giant;
		case 7:  return commander.character.devil;
		case 8:  return commander.character.dragon;
		case 9:  return commander.character.unknown;

		default: break;
		}
		return 0;
	}
	/// <summary>
	/// 対応種族
	/// </summary>
	private void setupSpecies()
	{
		// The number of icons sets the loop length; any icon past index 9 reads value 0.
		for (int i = 0; i < m_SpeciesChara.Length; ++i)
		{
			// 編纂ウインドウからコピーした処理。

			int _aniIndex = 0;
			// A value of 1, or any value outside 0–2, shows frame 0. Example: beast value 2 puts
			// m_SpeciesChara[1] on frame 2. Missing character data gives 0, so every icon shows
			// frame 1.
			switch (GetCaracterValue(m_Commander, i))
			{
			case 0:
				_aniIndex = 1;		// 特効
				break;
			case 1:
				_aniIndex = 0;		// 非対応
				break;
			case 2:
				_aniIndex = 2;		// 強特効
				break;
			}

			m_SpeciesChara[i].PlayAnim(0, _aniIndex);
			m_SpeciesChara[i].PauseAnim();
		}
	}


	/// <summary>
	/// 経験値
	/// </summary>
	private void setupExperientialVal()
	{
		// The awake text is set in every case; without uniqData the experience block is hidden and
		// its texts are left as they were.
		m_Awake.Text = m_Commander.awake_point.ToString();
		if (m_Commander.uniqData == null)
		{
			m_ExpTextTop.SetActive(false);
			return;
		}

		// Both texts use the same template, with [VALUE_01] replaced by the current exp and the
		// next-level exp.
		string _str = MLTable.GetString(3471);
		m_ExpNow.Text = _str.Replace("[VALUE_01]", m_Commander.uniqData.exp.ToString());
		_str = MLTable.GetString(3471);
		m_ExpNext.Text = _str.Replace("[VALUE_01]", m_Commander.uniqData.exp_next.ToString());
	}

	/// <summary>
	/// コマンドスキルリストのセットアップ
	/// </summary>
	private void setupCommandList()
	{
		// Only an active tab named "Tab1" shows commands; any other tab, or no tab at all, shows
		// awakes.
		bool bIsCommand = false;
		UIPanelTab panelTab_active = GetActiveListTab();
		if (panelTab_active != null)
		{
			bIsCommand = (panelTab_active.name == "Tab1");
		}

		// Clears the rows left from a previous commander or tab before new ones are added.
		m_CommandDetailList.ClearList(true);

		int _listCount = 0;
		if (bIsCommand)
		{
			m_CommandListTitle.Text = MLTable.GetString(3341);
			if (m_Commander.commands != null && m_Commander.commands.Length > 0)
			{
				_listCount = m_Commander.commands.Length;
			}
		}
		else
		{
			m_CommandListTitle.Text = MLTable.GetString(3625);
			if (m_Commander.awakes != null && m_Commander.awakes.Length > 0)
			{
				_listCount = m_Commander.awakes.Length;
			}
		}

		if (_listCount > 0)
		{
			// Sized to the command or awake count that the loops below walk, so index n matches
			// entry n.
			m_CommandDetailListItem = new GameObject[_listCount];

			// どうも負荷順でソートが入っているようなので、生成のタイミング、登録の順番はバラバラにしておく。
			for (int _instCnt = _listCount - 1; _instCnt >= 0; --_instCnt)
			{
				GameObject _listItem = Instantiate(m_CommandDetailListPrefab) as GameObject;
				// The suffix is the row's index, which matches its slot in
				// m_CommandDetailListItem.
				_listItem.name = "CommanderCardCommandDetail_" + _instCnt.ToString();
				// Parented to this window before AddItem hands the row to the scroll list.
				_listItem.transform.parent = transform;
				_listItem.SetActive(true);

				m_CommandDetailListItem[_instCnt] = _listItem;
			}

			int _listItemNum = 0;

			if (bIsCommand)
			{
				// Falls back to level 1 when the commander has no uniqData.
				int _commanderLevel = 1;
				if (m_Commander.uniqData != null)
				{
					_commanderLevel = m_Commander.uniqData.level;
				}

				foreach (SIM_Commander.Command _commandData in m_Commander.commands)
				{
					GameObject _listItem = m_CommandDetailListItem[_listItemNum];
					// m_CommandNames is indexed by the same counter, so it needs at least as many
					// entries as there are commands.
					_listItem.GetComponentInChildren<CommanderCardWindowListItemScript>().Set(_listItemNum, _commandData, _commanderLevel, ref m_CommandNames[_listItemNum]);
					m_CommandDetailList.AddItem(_listItem);

					++_listItemNum;
				}
			}
			else
			{
				// Uses uniqData.awake when present, otherwise the commander's awake_point.
				int _awake = m_Commander.awake_point;
				if (m_Commander.uniqData != null)
				{
					_awake = m_Commander.uniqData.awake;
				}

				foreach (SIM_Commander.Awake _awakeData in m_Commander.awakes)
				{
					GameObject _listItem = m_CommandDetailListItem[_listItemNum];
					_listItem.GetComponentInChildren<CommanderCardWindowListItemScript>().Set(_listItemNum, _awakeData, _awake, ref m_CommandNames[_listItemNum]);
					m_CommandDetailList.AddItem(_listItem);

					++_listItemNum;
				}
			}
		}
	}

	private UIPanelTab GetActiveListTab()
	{
		// Returns the first tab whose Value is set, otherwise the first tab marked to show at
		// start, otherwise null.
		UIPanelTab[] panelTabList = m_SkillTabTop.GetComponentsInChildren<UIPanelTab>();
		if (panelTabList != null)
		{
			foreach (UIPanelTab panelTab in panelTabList)
			{
				if (panelTab.Value)
				{
					return panelTab;
				}
			}
			foreach (UIPanelTab panelTab in panelTabList)
			{
				if (panelTab.panelShowingAtStart)
				{
					return panelTab;
				}
			}
		}
		return null;
	}
}
