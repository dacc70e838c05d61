/*
 * Shows a battle unit's status effects as a row of icons and plays the matching sound and break
 * effects. Add makes at most one icon per status field through CreateInstance and counts stacks
 * for six statuses. Delete removes an icon once its stack falls to zero, while In only plays a
 * sound. Every icon change goes through AddInstance or RemoveInstance, which rebuild the layout
 * with PlaceIcons. Update rotates overflow icons through one shared slot each second and destroys
 * break effects once their animation and particles stop. Act_Die resets all six counters and every
 * icon field at once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An empty menu path hides this component from Unity's Add Component menu.
/// </summary>
[AddComponentMenu("")]
public class AnimLogStatusIconsScript : MonoBehaviour {

	/// <summary>
	/// Index in m_Icons of the icon shown in the shared slot. PlaceIcons sets it to the first
	/// shared index, or to the icon count when every icon fits, and Update advances it; -1 means
	/// nothing has been placed yet.
	/// </summary>
	protected int m_IconNow = -1;     // 表示アイコン
	/// <summary>
	/// Seconds left before Update advances m_IconNow. It starts at 0, so the first Update with
	/// overflow advances at once.
	/// </summary>
	protected float m_IconTimer;         // 表示時間
	protected float m_IconTimerMax = 1f; // 表示時間MAX
	/// <summary>
	/// With more than 3 icons, indices 0 and 1 get their own places and index 2 onward share the
	/// third place. With 3 or fewer icons, each icon has its own place.
	/// </summary>
	protected int m_BlinkingStartIcon = 3;    // 点滅開始Index

	/// <summary>
	/// Stack counters: Add raises them and Delete lowers them, and the shared icon is cleared only
	/// when the count drops to zero or below. Two barrier Adds therefore need two Deletes before
	/// the icon goes.
	/// </summary>
	protected int m_BarrierCount;      // 魔法障壁重複数
	protected int m_GuardCount;        // かばう体制重複数
	/// <summary>
	/// All ten ILLNESS variants feed this one counter and share one icon, as do the four NOTSKILL
	/// variants below.
	/// </summary>
	protected int m_IllnessCount;      // 封印（スキル無効）重複数
	protected int m_NotSkillCount;     // 封印（スキル使用不可）重複数
	protected int m_PoisonCount;       // 毒・猛毒重複数
	protected int m_AvoidCount;        // 回避上昇重複数

	/// <summary>
	/// Horizontal spacing in local units: icon i is placed at x = i * 48, so the shared third slot
	/// sits at x = 96.
	/// </summary>
	private static float IconWidth = 48f;

	/// <summary>
	/// Icons in creation order. Positions come from the list index, so removing one shifts every
	/// later icon one place left on the next layout.
	/// </summary>
	private List<GameObject> m_Icons = new List<GameObject>();
	/// <summary>
	/// One-shot break effects, tracked so that Update can destroy each one when it stops playing.
	/// </summary>
	private List<GameObject> m_Anims = new List<GameObject>();

	/// <summary>
	/// Prefabs assigned in the inspector; each one is cloned into the m_Instance field of the same
	/// name.
	/// </summary>
	public GameObject m_PrefabBarrier;      // 魔法障壁
	public GameObject m_PrefabGuard;        // かばう態勢
	public GameObject m_PrefabStun;    // 行動不能
	public GameObject m_PrefabConfusion;    // 混乱
	public GameObject m_PrefabPoison;       // 毒・猛毒
	public GameObject m_PrefabIllness;      // 封印（スキル無効）
	public GameObject m_PrefabNotSkill; // 封印（スキル使用不可）
	public GameObject m_PrefabAvoid;        // 回避上昇
	public GameObject m_PrefabCharm;	    // 魅惑
	public GameObject m_PrefabReduction;	// 減退
	public GameObject m_PrefabBlind;		// 暗闇
	public GameObject m_PrefabPre;			// 奔放
	public GameObject m_PrefabSlow;		    // 鈍足
	public GameObject m_PrefabResurrection;	// 復活
	public GameObject m_PrefabHealing;		// 回復
	public GameObject m_PrefabDoubleAttack;	// 追撃
	public GameObject m_PrefabDoubleSkill;	// 追術
	public GameObject m_PrefabArmor;		// 魔法鎧
	public GameObject m_PrefabArmorSkill;	// 魔術鎧
	public GameObject m_PrefabDoubleAction;	// 二回攻撃
	public GameObject m_PrefabCopy;			// バリアコピー
	public GameObject m_PrefabPersistentBuff;	// 永続バフ
	public GameObject m_PrefabPersistentDebuff;	// 永続デバフ
	public GameObject m_PrefabPreventDebuff;	// デバフ無効
	public GameObject m_PrefabTurn;			// 行動順減退
	public GameObject m_PrefabRaceInsect;	// 特攻虫
	public GameObject m_PrefabRaceBeast;	// 特攻獣
	public GameObject m_PrefabRaceDemihuman;	// 特攻亜人
	public GameObject m_PrefabRaceUndead;	// 特攻アンデッド
	public GameObject m_PrefabRaceSpirit;	// 特攻蟲魔
	public GameObject m_PrefabRaceCryptid;	// 特攻幻獣
	public GameObject m_PrefabRaceGiant;	// 特攻巨大
	public GameObject m_PrefabRaceDevil;	// 特攻魔神
	public GameObject m_PrefabRaceDragon;	// 特攻竜族
	public GameObject m_PrefabRaceAll;	    // 弱点特攻
	public GameObject m_PrefabRaceQuestion;	// ？？？特攻
	public GameObject m_PrefabCounter;      // 偽クリーチャー（属性反撃）
	public GameObject m_PrefabDeath;        // 偽クリーチャー（死亡）

	/// <summary>
	/// Null while that status has no icon; a non-null instance is also an entry in m_Icons.
	/// </summary>
	protected GameObject m_InstanceBarrier;
	protected GameObject m_InstanceGuard;
	protected GameObject m_InstanceStun;
	protected GameObject m_InstanceConfusion;
	protected GameObject m_InstancePoison;
	protected GameObject m_InstanceIllness;
	protected GameObject m_InstanceNotSkill;
	protected GameObject m_InstanceAvoid;
	protected GameObject m_InstanceCharm;
	protected GameObject m_InstanceReduction;
	protected GameObject m_InstanceBlind;
	protected GameObject m_InstancePre;
	protected GameObject m_InstanceSlow;
	protected GameObject m_InstanceResurrection;
	protected GameObject m_InstanceHealing;
	protected GameObject m_InstanceDoubleAttack;
	protected GameObject m_InstanceDoubleSkill;
	protected GameObject m_InstanceArmor;
	protected GameObject m_InstanceArmorSkill;
	protected GameObject m_InstanceDoubleAction;
	protected GameObject m_InstanceCopy;
	protected GameObject m_InstancePersistentBuff;
	protected GameObject m_InstancePersistentDebuff;
	protected GameObject m_InstancePreventDebuff;
	protected GameObject m_InstanceTurn;
	protected GameObject m_InstanceRaceInsect;
	protected GameObject m_InstanceRaceBeast;
	protected GameObject m_InstanceRaceDemihuman;
	protected GameObject m_InstanceRaceUndead;
	protected GameObject m_InstanceRaceSpirit;
	protected GameObject m_InstanceRaceCryptid;
	protected GameObject m_InstanceRaceGiant;
	protected GameObject m_InstanceRaceDevil;
	protected GameObject m_InstanceRaceDragon;
	protected GameObject m_InstanceRaceAll;
	protected GameObject m_InstanceRaceQuestion;
	protected GameObject m_InstanceCounter;
	protected GameObject m_InstanceDeath;

	/// <summary>
	/// Break effects spawned by Delete: one for the barrier, and one of two mirrored ones for guard
	/// depending on facing.
	/// </summary>
	public GameObject m_PrefabObjBarrierBk;
	public GameObject m_PrefabObjGuardBkL;
	public GameObject m_PrefabObjGuardBkR;

	// 全てクリア
	public void Clear() { }

	// エフェクト追加
	private void AddAnimInstance(GameObject instance, Vector3 vec) {
		// Instantiate(...) as GameObject yields null when the clone isn't a GameObject, so a null
		// here is ignored rather than tracked.
		if (instance == null)
			return;

		// Effects go under the parent of the icon row when it has one, so their local offsets are
		// relative to that object; without a parent they fall back to this transform.
		Transform idol = transform.parent;
		if (idol == null)
			idol = transform;

		instance.transform.parent = idol;
		instance.transform.localPosition = vec;
		// Tracking here lets Update destroy the effect when it ends, and keeps isActing true until
		// then.
		m_Anims.Add(instance);
	}

	// アイコン追加
	private void AddInstance(GameObject instance) {
		if (instance == null)
			return;

		// Icons start at the row origin; PlaceIcons then sets only x, leaving y and z at zero.
		instance.transform.parent = transform;
		instance.transform.localPosition = Vector3.zero;
		m_Icons.Add(instance);
		// The layout is rebuilt after each add, because the icon count decides whether the shared
		// slot is used.
		PlaceIcons();
	}

	// アイコンを削除
	private void RemoveInstance(GameObject instance) {
		if (instance == null)
			return;

		// Unparenting takes the icon out of this row at once, while Unity's Destroy takes effect
		// later in the frame.
		instance.transform.parent = null;
		m_Icons.Remove(instance);
		Destroy(instance);
		// If the shown index now points past the list, it is reset and the timer zeroed.
		// PlaceIcons below assigns m_IconNow again, so the lasting effect is the zeroed timer,
		// which makes the next Update with overflow advance immediately.
		if (m_IconNow > m_Icons.Count - 1) {
			m_IconNow = -1;
			m_IconTimer = 0;
		}
		PlaceIcons();
	}

	// アイコン並び替え
	private void PlaceIcons() {

		// 左側にアイコンを並べる
		int iconArrangedLastIndex = m_Icons.Count;
		// Example: with 5 icons the limit becomes 2, so icons 0 and 1 get their own places; with 3
		// icons it stays 3 and all three are laid out side by side.
		if (m_Icons.Count > m_BlinkingStartIcon)
			iconArrangedLastIndex = m_BlinkingStartIcon - 1;

		// Only x is changed; each fixed icon is placed at i * IconWidth and forced visible.
		for (int i = 0; i < iconArrangedLastIndex; ++i) {
			Vector3 vec = m_Icons[i].transform.localPosition;
			vec.x = i * IconWidth;
			m_Icons[i].transform.localPosition = vec;
			m_Icons[i].SetActive(true);
		}
		// Rotation starts at the first shared icon. When all icons fit, this equals the count, one
		// past the last index, so no icon matches it in the second loop.
		m_IconNow = iconArrangedLastIndex;

		// 残りのアイコンは同じ位置に重ね、表示を切り替える
		for (int i = iconArrangedLastIndex; i < m_Icons.Count; ++i) {
			// All shared icons are stacked at the same x and only the one at m_IconNow stays
			// active. With 5 icons, indices 2, 3 and 4 sit at x = 96 and index 2 is shown first.
			Vector3 vec = m_Icons[i].transform.localPosition;
			vec.x = iconArrangedLastIndex * IconWidth;
			m_Icons[i].transform.localPosition = vec;
			if (i == m_IconNow)
				m_Icons[i].SetActive(true);
			else
				m_Icons[i].SetActive(false);
		}
	}

	// エフェクト再生中チェック
	public bool isActing {
		get {
			// True while any break effect is tracked, including one already destroyed elsewhere,
			// until the next Update prunes it.
			return m_Anims.Count > 0;
		}
	}

	// エフェクト動作
	void Update() {
		// アニメーション演出
		for (int i = m_Anims.Count - 1; i >= 0; i--) {
			// The loop runs backwards so that RemoveAt does not shift entries still to be visited.
			GameObject obj = m_Anims[i];

			// Objects destroyed elsewhere compare equal to null under Unity's equality and are
			// simply dropped from the list.
			if (obj == null) {
				m_Anims.RemoveAt(i);
				continue;
			}

			// 再生中なら待つ
			if (!AnimLog.Action.Utl.isPlaying(obj)
				&& !AnimLog.Action.Utl.isPlayingParticle(obj)) {
				// An effect is destroyed only when both its animation and its particles have
				// stopped.
				m_Anims.RemoveAt(i);
				Destroy(obj);
			}
		}

		//　アイコンアニメーション
		if (m_Icons.Count > m_BlinkingStartIcon) {

			// The timer runs only while there are more icons than m_BlinkingStartIcon, that is,
			// while the shared slot holds more than one icon.
			m_IconTimer -= Time.deltaTime;

			if (m_IconTimer <= 0) {
				m_IconTimer = m_IconTimerMax;

				// Example with 5 icons: PlaceIcons leaves m_IconNow at 2, and each expiry moves it
				// to 3, then 4, then past the last index, where it wraps back to 2, so each icon
				// shows for 1 second.
				m_IconNow++;
				if (m_IconNow > m_Icons.Count - 1)
					m_IconNow = m_BlinkingStartIcon - 1; // 点滅開始アイコン以降
			}

			// Visibility is reapplied every frame over index 2 onward, so exactly one shared icon
			// is active.
			for (int i = m_BlinkingStartIcon - 1; i < m_Icons.Count; ++i) {
				if (i == m_IconNow)
					m_Icons[i].SetActive(true);
				else
					m_Icons[i].SetActive(false);
			}
		} else if (m_IconNow == -1) {
			// This runs only when there is no overflow and m_IconNow is still -1; after any
			// layout, PlaceIcons has already set it to the icon count.
			m_IconNow = m_BlinkingStartIcon - 1; // 点滅開始アイコン以降
		}
	}

	/// <summary>
	/// ref lets the clone be stored in the caller's field. A clone is made only while that field is
	/// null, so repeated Adds of one status keep a single icon.
	/// </summary>
	private void CreateInstance(ref GameObject instance, GameObject prefab) {
		if (instance == null) {
			instance = Instantiate(prefab) as GameObject;
			AddInstance(instance);
		}
	}

	// アイコン追加
	public void Add(AnimLogComponentsScript components, Report.BTL_BUF_TYPE type) {
		// For each type, Add may raise a stack counter, ensures the icon exists and plays a sound.
		// Barrier, guard and both armors use the barrier sound, stun uses the stun sound, debuffs
		// use EffectDown and buffs use EffectUp.
		switch (type) {
			case Report.BTL_BUF_TYPE.BARRIER:	// 魔法障壁
				// The counter rises on every Add, even when the icon already exists.
				m_BarrierCount++;
				CreateInstance(ref m_InstanceBarrier, m_PrefabBarrier);
				// Every branch dereferences components for its sound, so components must be
				// non-null whatever the type.
				components.m_Properties.Sounds.m_SE_Barrier.Play();
				break;
			case Report.BTL_BUF_TYPE.GUARD:		// かばう態勢
				m_GuardCount++;
				CreateInstance(ref m_InstanceGuard, m_PrefabGuard);
				components.m_Properties.Sounds.m_SE_Barrier.Play();
				break;
			case Report.BTL_BUF_TYPE.STUN:		// 行動不能
				// Uncounted statuses: repeated Adds still leave one icon, and a single Delete
				// removes it.
				CreateInstance(ref m_InstanceStun, m_PrefabStun);
				components.m_Properties.Sounds.m_SE_Stun.Play();
				break;
			case Report.BTL_BUF_TYPE.ILLNESS:      // 封印
			// The variants share one counter, so the icon stays until as many Deletes of any
			// variant have arrived.
			case Report.BTL_BUF_TYPE.ILLNESS_ATTACK:
			case Report.BTL_BUF_TYPE.ILLNESS_DEFENCE:
			case Report.BTL_BUF_TYPE.ILLNESS_INTELLI:
			case Report.BTL_BUF_TYPE.ILLNESS_SPEED:
			case Report.BTL_BUF_TYPE.ILLNESS_RANGE:
			case Report.BTL_BUF_TYPE.ILLNESS_BARRIER:
			case Report.BTL_BUF_TYPE.ILLNESS_GUARD:
			case Report.BTL_BUF_TYPE.ILLNESS_COUNTER:
			case Report.BTL_BUF_TYPE.ILLNESS_PURSUIT:
				m_IllnessCount++;
				CreateInstance(ref m_InstanceIllness, m_PrefabIllness);
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.NOTSKILL_ACTIVE:   // スキル使用不可
			case Report.BTL_BUF_TYPE.NOTSKILL_ABILITY:
			case Report.BTL_BUF_TYPE.NOTSKILL_STARTUP:
			case Report.BTL_BUF_TYPE.NOTSKILL_PASSIVE:
				m_NotSkillCount++;
				CreateInstance(ref m_InstanceNotSkill, m_PrefabNotSkill);
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.POISON:           // 猛毒
			case Report.BTL_BUF_TYPE.DEADLY_POISON:
				m_PoisonCount++;
				CreateInstance(ref m_InstancePoison, m_PrefabPoison);
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.AVOID:            // 回避上昇
				m_AvoidCount++;
				CreateInstance(ref m_InstanceAvoid, m_PrefabAvoid);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.CONFUSION:         // 混乱
				CreateInstance(ref m_InstanceConfusion, m_PrefabConfusion);
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.CHARM:         // 魅惑
				CreateInstance(ref m_InstanceCharm, m_PrefabCharm);
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.REDUCTION:         // 減退
				CreateInstance(ref m_InstanceReduction, m_PrefabReduction);
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.BLIND:         // 暗闇
				CreateInstance(ref m_InstanceBlind, m_PrefabBlind);
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.PRE:         // 奔放
				CreateInstance(ref m_InstancePre, m_PrefabPre);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.SLOW:         // 鈍足
				CreateInstance(ref m_InstanceSlow, m_PrefabSlow);
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.RESURRECTION:         // 復活
				CreateInstance(ref m_InstanceResurrection, m_PrefabResurrection);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.HEALING:         // 回復
				CreateInstance(ref m_InstanceHealing, m_PrefabHealing);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.DOUBLE_ATTACK:         // 追撃
				CreateInstance(ref m_InstanceDoubleAttack, m_PrefabDoubleAttack);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.DOUBLE_SKILL:         // 追術
				CreateInstance(ref m_InstanceDoubleSkill, m_PrefabDoubleSkill);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.ARMOR:         // 魔法鎧
				CreateInstance(ref m_InstanceArmor, m_PrefabArmor);
				components.m_Properties.Sounds.m_SE_Barrier.Play();
				break;
			case Report.BTL_BUF_TYPE.ARMOR_SKILL:         // 魔術鎧
				CreateInstance(ref m_InstanceArmorSkill, m_PrefabArmorSkill);
				components.m_Properties.Sounds.m_SE_Barrier.Play();
				break;
			case Report.BTL_BUF_TYPE.DOUBLE_ACTION:         // 二回攻撃
				CreateInstance(ref m_InstanceDoubleAction, m_PrefabDoubleAction);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.COPY:         // バリアコピー
				CreateInstance(ref m_InstanceCopy, m_PrefabCopy);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.PERSISTENT_BUFF:         // 永続バフ
				CreateInstance(ref m_InstancePersistentBuff, m_PrefabPersistentBuff);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.PERSISTENT_DEBUFF:         // 永続デバフ
				CreateInstance(ref m_InstancePersistentDebuff, m_PrefabPersistentDebuff);
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.PREVENT_DEBUFF:         // デバフ無効
				CreateInstance(ref m_InstancePreventDebuff, m_PrefabPreventDebuff);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.TURN:         // 行動順減退
				CreateInstance(ref m_InstanceTurn, m_PrefabTurn);
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.RACE_INSECT:         // 特攻虫
				CreateInstance(ref m_InstanceRaceInsect, m_PrefabRaceInsect);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.RACE_BEAST:         // 特攻獣
				CreateInstance(ref m_InstanceRaceBeast, m_PrefabRaceBeast);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.RACE_DEMIHUMAN:         // 特攻亜人
				CreateInstance(ref m_InstanceRaceDemihuman, m_PrefabRaceDemihuman);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.RACE_UNDEAD:         // 特攻アンデッド
				CreateInstance(ref m_InstanceRaceUndead, m_PrefabRaceUndead);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.RACE_SPIRIT:         // 特攻蟲魔
				CreateInstance(ref m_InstanceRaceSpirit, m_PrefabRaceSpirit);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.RACE_CRYPTID:         // 特攻幻獣
				CreateInstance(ref m_InstanceRaceCryptid, m_PrefabRaceCryptid);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.RACE_GIANT:         // 特攻巨大
				CreateInstance(ref m_InstanceRaceGiant, m_PrefabRaceGiant);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.RACE_DEVIL:         // 特攻魔神
				CreateInstance(ref m_InstanceRaceDevil, m_PrefabRaceDevil);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.RACE_DRAGON:         // 特攻竜族
				CreateInstance(ref m_InstanceRaceDragon, m_PrefabRaceDragon);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.RACE_ALL:         // 弱点特攻
				CreateInstance(ref m_InstanceRaceAll, m_PrefabRaceAll);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.RACE_QUESTION:         // ？？？特攻
				CreateInstance(ref m_InstanceRaceQuestion, m_PrefabRaceQuestion);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.DECOY_COUNTER:     // 偽クリーチャー（属性反撃）
				CreateInstance(ref m_InstanceCounter, m_PrefabCounter);
				// This runs on every Add of this type and resets the scale to one even when the
				// icon already existed.
				m_InstanceCounter.transform.localScale = Vector3.one;
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.DECOY_DEATH:       // 偽クリーチャー（死亡）
				CreateInstance(ref m_InstanceDeath, m_PrefabDeath);
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			default:
				// Types not listed get a sound only, with no icon or counter change.
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
		}
	}

	// 効果発動演出
	public void In(AnimLogComponentsScript components, Report.BTL_BUF_TYPE type) {
		// In only plays a sound; no counter or icon changes, so it can be called while the status
		// is already shown.
		switch (type) {
			case Report.BTL_BUF_TYPE.BARRIER:	// 魔法障壁
				components.m_Properties.Sounds.m_SE_Barrier.Play();
				break;
			case Report.BTL_BUF_TYPE.GUARD:		// かばう態勢
				components.m_Properties.Sounds.m_SE_Barrier.Play();
				break;
			case Report.BTL_BUF_TYPE.STUN:		// 行動不能
				components.m_Properties.Sounds.m_SE_Stun.Play();
				break;
			case Report.BTL_BUF_TYPE.ILLNESS:      // 封印
			case Report.BTL_BUF_TYPE.ILLNESS_ATTACK:
			case Report.BTL_BUF_TYPE.ILLNESS_DEFENCE:
			case Report.BTL_BUF_TYPE.ILLNESS_INTELLI:
			case Report.BTL_BUF_TYPE.ILLNESS_SPEED:
			case Report.BTL_BUF_TYPE.ILLNESS_RANGE:
			case Report.BTL_BUF_TYPE.ILLNESS_BARRIER:
			case Report.BTL_BUF_TYPE.ILLNESS_GUARD:
			case Report.BTL_BUF_TYPE.ILLNESS_COUNTER:
			case Report.BTL_BUF_TYPE.ILLNESS_PURSUIT:
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.NOTSKILL_ACTIVE:   // スキル使用不可
			case Report.BTL_BUF_TYPE.NOTSKILL_ABILITY:
			case Report.BTL_BUF_TYPE.NOTSKILL_STARTUP:
			case Report.BTL_BUF_TYPE.NOTSKILL_PASSIVE:
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.POISON:           // 猛毒
			case Report.BTL_BUF_TYPE.DEADLY_POISON:
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.AVOID:            // 回避上昇
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.CONFUSION:         // 混乱
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.CHARM:         // 魅惑
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.REDUCTION:         // 減退
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.BLIND:         // 暗闇
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.PRE:         // 奔放
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.SLOW:         // 鈍足
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.RESURRECTION:         // 復活
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.HEALING:         // 回復
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.DOUBLE_ATTACK:         // 追撃
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.DOUBLE_SKILL:         // 追術
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.ARMOR:         // 魔法鎧
				components.m_Properties.Sounds.m_SE_Barrier.Play();
				break;
			case Report.BTL_BUF_TYPE.ARMOR_SKILL:         // 魔術鎧
				components.m_Properties.Sounds.m_SE_Barrier.Play();
				break;
			case Report.BTL_BUF_TYPE.DOUBLE_ACTION:         // 二回攻撃
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.COPY:         // バリアコピー
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.PERSISTENT_BUFF:         // 永続バフ
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.PERSISTENT_DEBUFF:         // 永続デバフ
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.PREVENT_DEBUFF:         // デバフ無効
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.TURN:         // 行動順減退
				components.m_Properties.Sounds.m_SE_EffectDown.Play();
				break;
			case Report.BTL_BUF_TYPE.RACE_INSECT:         // 特攻虫
			case Report.BTL_BUF_TYPE.RACE_BEAST:         // 特攻獣
			case Report.BTL_BUF_TYPE.RACE_DEMIHUMAN:         // 特攻亜人
			case Report.BTL_BUF_TYPE.RACE_UNDEAD:         // 特攻アンデッド
			case Report.BTL_BUF_TYPE.RACE_SPIRIT:         // 特攻蟲魔
			case Report.BTL_BUF_TYPE.RACE_CRYPTID:         // 特攻幻獣
			case Report.BTL_BUF_TYPE.RACE_GIANT:         // 特攻巨大
			case Report.BTL_BUF_TYPE.RACE_DEVIL:         // 特攻魔神
			case Report.BTL_BUF_TYPE.RACE_DRAGON:         // 特攻竜族
			case Report.BTL_BUF_TYPE.RACE_ALL:         // 弱点特攻
			case Report.BTL_BUF_TYPE.RACE_QUESTION:         // ？？？特攻
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
			case Report.BTL_BUF_TYPE.DECOY_COUNTER:     // 偽クリーチャー（属性反撃）
				// Both decoy types play the stun sound here, whereas Add plays EffectUp for them.
				components.m_Properties.Sounds.m_SE_Stun.Play();
				break;
			case Report.BTL_BUF_TYPE.DECOY_DEATH:       // 偽クリーチャー（死亡）
				components.m_Properties.Sounds.m_SE_Stun.Play();
				break;
			default:
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
		}
	}

	// アイコン削除
	private void ClearInstance(ref GameObject instance) {
		// Nulling through ref lets the next CreateInstance build a fresh icon; a null field makes
		// this a no-op.
		if (instance != null) {
			RemoveInstance(instance);
			instance = null;
		}
	}
	public void Delete(AnimLogComponentsScript components, Report.BTL_BUF_TYPE type) {
		// Counted types lower their counter and clear the icon at zero or below. Every other
		// listed type clears its icon at once, and only barrier and guard spawn a break effect.
		switch (type) {
			case Report.BTL_BUF_TYPE.BARRIER:	// 魔法障壁
				m_BarrierCount--;
				// Example: two barrier Adds bring the count to 2. The first Delete leaves 1 and
				// keeps the icon; the second brings it to 0 and removes the icon.
				if (m_BarrierCount <= 0) {
					ClearInstance(ref m_InstanceBarrier);
				}
				// 魔法障壁
				if (m_PrefabObjBarrierBk != null) {
					// The break effect and the BarrierBK sound happen on every barrier Delete,
					// even when the count is still above zero and the icon stays.
					AddAnimInstance(Instantiate(m_PrefabObjBarrierBk) as GameObject,
									new Vector3(0f, 0f, -20));
				}
				components.m_Properties.Sounds.m_SE_BarrierBK.Play();
				break;
			case Report.BTL_BUF_TYPE.GUARD:		// かばう態勢
				m_GuardCount--;
				if (m_GuardCount <= 0) {
					ClearInstance(ref m_InstanceGuard);
				}
				// かばう態勢
				if (transform.lossyScale.x > 0) {
					if (m_PrefabObjGuardBkL != null) {
						AddAnimInstance(Instantiate(m_PrefabObjGuardBkL) as GameObject,
										new Vector3(70f, 0, -20f));
					}
				} else {
					if (m_PrefabObjGuardBkR != null) {
						AddAnimInstance(Instantiate(m_PrefabObjGuardBkR) as GameObject,
										new Vector3(70f, 0, -20f));
					}
				}
				components.m_Properties.Sounds.m_SE_BarrierBK.Play();
				break;
			case Report.BTL_BUF_TYPE.STUN:		// 行動不能
				// Uncounted statuses are cleared on the first Delete, with no sound.
				ClearInstance(ref m_InstanceStun);
				break;
			case Report.BTL_BUF_TYPE.ILLNESS:
			case Report.BTL_BUF_TYPE.ILLNESS_ATTACK:
			case Report.BTL_BUF_TYPE.ILLNESS_DEFENCE:
			case Report.BTL_BUF_TYPE.ILLNESS_INTELLI:
			case Report.BTL_BUF_TYPE.ILLNESS_SPEED:
			case Report.BTL_BUF_TYPE.ILLNESS_RANGE:
			case Report.BTL_BUF_TYPE.ILLNESS_BARRIER:
			case Report.BTL_BUF_TYPE.ILLNESS_GUARD:
			case Report.BTL_BUF_TYPE.ILLNESS_COUNTER:
			case Report.BTL_BUF_TYPE.ILLNESS_PURSUIT:
				m_IllnessCount--;
				if (m_IllnessCount <= 0) {
					ClearInstance(ref m_InstanceIllness);
				}
				break;
			case Report.BTL_BUF_TYPE.NOTSKILL_ACTIVE:   // スキル使用不可
			case Report.BTL_BUF_TYPE.NOTSKILL_ABILITY:
			case Report.BTL_BUF_TYPE.NOTSKILL_STARTUP:
			case Report.BTL_BUF_TYPE.NOTSKILL_PASSIVE:
				m_NotSkillCount--;
				if (m_NotSkillCount <= 0) {
					ClearInstance(ref m_InstanceNotSkill);
				}
				break;
			case Report.BTL_BUF_TYPE.POISON:           // 猛毒
			case Report.BTL_BUF_TYPE.DEADLY_POISON:
				m_PoisonCount--;
				if (m_PoisonCount <= 0) {
					ClearInstance(ref m_InstancePoison);
				}
				break;
			case Report.BTL_BUF_TYPE.AVOID:            // 回避上昇
				m_AvoidCount--;
				if (m_AvoidCount <= 0) {
					ClearInstance(ref m_InstanceAvoid);
				}
				break;
			case Report.BTL_BUF_TYPE.CONFUSION:		// 混乱
				ClearInstance(ref m_InstanceConfusion);
				break;
			case Report.BTL_BUF_TYPE.CHARM:		// 魅惑
				ClearInstance(ref m_InstanceCharm);
				break;
			case Report.BTL_BUF_TYPE.REDUCTION:		// 減退
				ClearInstance(ref m_InstanceReduction);
				break;
			case Report.BTL_BUF_TYPE.BLIND:		// 暗闇
				ClearInstance(ref m_InstanceBlind);
				break;
			case Report.BTL_BUF_TYPE.PRE:		// 奔放
				ClearInstance(ref m_InstancePre);
				break;
			case Report.BTL_BUF_TYPE.SLOW:		// 鈍足
				ClearInstance(ref m_InstanceSlow);
				break;
			case Report.BTL_BUF_TYPE.RESURRECTION:		// 復活
				ClearInstance(ref m_InstanceResurrection);
				break;
			case Report.BTL_BUF_TYPE.HEALING:		// 回復
				ClearInstance(ref m_InstanceHealing);
				break;
			case Report.BTL_BUF_TYPE.DOUBLE_ATTACK:		// 追撃
				ClearInstance(ref m_InstanceDoubleAttack);
				break;
			case Report.BTL_BUF_TYPE.DOUBLE_SKILL:		// 追術
				ClearInstance(ref m_InstanceDoubleSkill);
				break;
			case Report.BTL_BUF_TYPE.ARMOR:		// 魔法鎧
				ClearInstance(ref m_InstanceArmor);
				break;
			case Report.BTL_BUF_TYPE.ARMOR_SKILL:		// 魔術鎧
				ClearInstance(ref m_InstanceArmorSkill);
				break;
			case Report.BTL_BUF_TYPE.DOUBLE_ACTION:		// 二回攻撃
				ClearInstance(ref m_InstanceDoubleAction);
				break;
			case Report.BTL_BUF_TYPE.COPY:		// バリアコピー
				ClearInstance(ref m_InstanceCopy);
				break;
			case Report.BTL_BUF_TYPE.PERSISTENT_BUFF:		// 永続バフ
				ClearInstance(ref m_InstancePersistentBuff);
				break;
			case Report.BTL_BUF_TYPE.PERSISTENT_DEBUFF:		// 永続デバフ
				ClearInstance(ref m_InstancePersistentDebuff);
				break;
			case Report.BTL_BUF_TYPE.PREVENT_DEBUFF:		// デバフ無効
				ClearInstance(ref m_InstancePreventDebuff);
				break;
			case Report.BTL_BUF_TYPE.TURN:		// 行動順減退
				ClearInstance(ref m_InstanceTurn);
				break;
			case Report.BTL_BUF_TYPE.RACE_INSECT:			// 特攻虫
				ClearInstance(ref m_InstanceRaceInsect);
				break;
			case Report.BTL_BUF_TYPE.RACE_BEAST:			// 特攻獣
				ClearInstance(ref m_InstanceRaceBeast);
				break;
			case Report.BTL_BUF_TYPE.RACE_DEMIHUMAN:		// 特攻亜人
				ClearInstance(ref m_InstanceRaceDemihuman);
				break;
			case Report.BTL_BUF_TYPE.RACE_UNDEAD:			// 特攻アンデッド
				ClearInstance(ref m_InstanceRaceUndead);
				break;
			case Report.BTL_BUF_TYPE.RACE_SPIRIT:			// 特攻蟲魔
				ClearInstance(ref m_InstanceRaceSpirit);
				break;
			case Report.BTL_BUF_TYPE.RACE_CRYPTID:			// 特攻幻獣
				ClearInstance(ref m_InstanceRaceCryptid);
				break;
			case Report.BTL_BUF_TYPE.RACE_GIANT:			// 特攻巨大
				ClearInstance(ref m_InstanceRaceGiant);
				break;
			case Report.BTL_BUF_TYPE.RACE_DEVIL:			// 特攻魔神
				ClearInstance(ref m_InstanceRaceDevil);
				break;
			case Report.BTL_BUF_TYPE.RACE_DRAGON:			// 特攻竜族
				ClearInstance(ref m_InstanceRaceDragon);
				break;
			case Report.BTL_BUF_TYPE.RACE_ALL:			// 弱点特攻
				ClearInstance(ref m_InstanceRaceAll);
				break;
			case Report.BTL_BUF_TYPE.RACE_QUESTION:			// ？？？特攻
				ClearInstance(ref m_InstanceRaceQuestion);
				break;
			case Report.BTL_BUF_TYPE.DECOY_COUNTER:		// 偽クリーチャー（属性反撃）
				ClearInstance(ref m_InstanceCounter);
				break;
			case Report.BTL_BUF_TYPE.DECOY_DEATH:		// 偽クリーチャー（死亡）
				ClearInstance(ref m_InstanceDeath);
				break;
			default:
				// Types not listed play EffectUp and change nothing else.
				components.m_Properties.Sounds.m_SE_EffectUp.Play();
				break;
		}
	}

	// クリーチャー死亡：すべて削除
	public void Act_Die() {
		// The counters are zeroed first, so a later Add starts each stack again from 1.
		m_BarrierCount = 0;
		m_GuardCount = 0;
		m_IllnessCount = 0;
		m_NotSkillCount = 0;
		m_PoisonCount = 0;
		m_AvoidCount = 0;
		// RemoveInstance skips null fields, so statuses that were never added are passed over;
		// each removal rebuilds the layout.
		RemoveInstance(m_InstanceBarrier);
		RemoveInstance(m_InstanceGuard);
		RemoveInstance(m_InstanceStun);
		RemoveInstance(m_InstanceConfusion);
		RemoveInstance(m_InstancePoison);
		RemoveInstance(m_InstanceIllness);
		RemoveInstance(m_InstanceNotSkill);
		RemoveInstance(m_InstancePoison);
		RemoveInstance(m_InstanceAvoid);
		RemoveInstance(m_InstanceCharm);
		RemoveInstance(m_InstanceReduction);
		RemoveInstance(m_InstanceBlind);
		RemoveInstance(m_InstancePre);
		RemoveInstance(m_InstanceSlow);
		RemoveInstance(m_InstanceResurrection);
		RemoveInstance(m_InstanceHealing);
		RemoveInstance(m_InstanceDoubleAttack);
		RemoveInstance(m_InstanceDoubleSkill);
		RemoveInstance(m_InstanceArmor);
		RemoveInstance(m_InstanceArmorSkill);
		RemoveInstance(m_InstanceDoubleAction);
		RemoveInstance(m_InstanceCopy);
		RemoveInstance(m_InstancePersistentBuff);
		RemoveInstance(m_InstancePersistentDebuff);
		RemoveInstance(m_InstancePreventDebuff);
		RemoveInstance(m_InstanceTurn);
		RemoveInstance(m_InstanceRaceInsect);
		RemoveInstance(m_InstanceRaceBeast);
		RemoveInstance(m_InstanceRaceDemihuman);
		RemoveInstance(m_InstanceRaceUndead);
		RemoveInstance(m_InstanceRaceSpirit);
		RemoveInstance(m_InstanceRaceCryptid);
		RemoveInstance(m_InstanceRaceGiant);
		RemoveInstance(m_InstanceRaceDevil);
		RemoveInstance(m_InstanceRaceDragon);
		RemoveInstance(m_InstanceRaceAll);
		RemoveInstance(m_InstanceRaceQuestion);
		RemoveInstance(m_InstanceCounter);
		RemoveInstance(m_InstanceDeath);
		// RemoveInstance does not null the fields, so this second pass is what lets later Adds
		// create fresh icons. m_Anims is left alone, so running break effects finish and isActing
		// can stay true.
		m_InstanceBarrier = null;
		m_InstanceGuard = null;
		m_InstanceStun = null;
		m_InstanceConfusion = null;
		m_InstancePoison = null;
		m_InstanceIllness = null;
		m_InstanceNotSkill = null;
		m_InstancePoison = null;
		m_InstanceAvoid = null;
		m_InstanceCharm = null;
		m_InstanceReduction = null;
		m_InstanceBlind = null;
		m_InstancePre = null;
		m_InstanceSlow = null;
		m_InstanceResurrection = null;
		m_InstanceHealing = null;
		m_InstanceDoubleAttack = null;
		m_InstanceDoubleSkill = null;
		m_InstanceArmor = null;
		m_InstanceArmorSkill = null;
		m_InstanceDoubleAction = null;
		m_InstanceCopy = null;
		m_InstancePersistentBuff = null;
		m_InstancePersistentDebuff = null;
		m_InstancePreventDebuff = null;
		m_InstanceTurn = null;
		m_InstanceRaceInsect = null;
		m_InstanceRaceBeast = null;
		m_InstanceRaceDemihuman = null;
		m_InstanceRaceUndead = null;
		m_InstanceRaceSpirit = null;
		m_InstanceRaceCryptid = null;
		m_InstanceRaceGiant = null;
		m_InstanceRaceDevil = null;
		m_InstanceRaceDragon = null;
		m_InstanceRaceAll = null;
		m_InstanceRaceQuestion = null;
		m_InstanceCounter = null;
		m_InstanceDeath = null;
	}
}
