using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The replay's shared assets: sounds, caption prefabs, effect prefabs and the other small
/// prefabs (damage number, miss, parameter, poison). Filled in the scene; Setup runs before
/// playback.
/// </summary>
[AddComponentMenu("")]
public class AnimLogPropertiesScript : MonoBehaviour
{
	[Serializable]
	public class SoundProperties
	{
		public AudioSource	m_SE_Barrier;
		public AudioSource	m_SE_BarrierBK;
		public AudioSource	m_SE_EffectDown;
		public AudioSource	m_SE_EffectUp;
		public AudioSource	m_SE_Miss;
		public AudioSource	m_SE_Poison;
		public AudioSource	m_SE_Recover;
		public AudioSource	m_SE_Stun;
		public AudioSource	m_SE_TrapDelete;
		public AudioSource	m_SE_TrapExec;
		public AudioSource	m_SE_TrapSet;
	}

	[Serializable]
	public class CaptionProperties
	{
		public GameObject	m_PrefabBattleStart;
		public GameObject	m_PrefabStartUp;
		public GameObject	m_PrefabTurn;
		public GameObject	m_PrefabWin;
		public GameObject	m_PrefabLose;
		public GameObject	m_PrefabDraw;
	}

	[Serializable]
	public class EffectProperties
	{
		/** 効果タイプ（SIM_ReportBattleDetail.BTL_EFF）ごとの弾 */
		public GameObject[]	m_PrefabBullets;
		/** 効果タイプごとの技エフェクト */
		public GameObject[]	m_PrefabAttackEffects;
		public GameObject	m_PrefabHit;
		/** AnimLogEffectCutinScript を持つカットイン */
		public GameObject	m_PrefabCutIn;
	}

	[Serializable]
	public class OtherProperties
	{
		public GameObject	m_PrefabPropDamageNumber;
		public GameObject	m_PrefabPropMiss;
		public GameObject	m_PrefabPropParameter;
		public GameObject	m_PrefabPropPoison;
	}

	public SoundProperties		m_Sounds = new SoundProperties();
	public CaptionProperties	m_Captions = new CaptionProperties();
	public EffectProperties		m_Effects = new EffectProperties();
	public OtherProperties		m_Other = new OtherProperties();

	public SoundProperties Sounds { get { return m_Sounds; } }
	public CaptionProperties Captions { get { return m_Captions; } }
	public EffectProperties Effects { get { return m_Effects; } }

	/// <summary>
	/// Gives every sound slot the scene left empty a silent AudioSource of its own, so the actions
	/// can play any sound without a null check. Runs one frame.
	/// </summary>
	public IEnumerator Setup()
	{
		if (m_Sounds == null) m_Sounds = new SoundProperties();
		foreach (System.Reflection.FieldInfo field in typeof(SoundProperties).GetFields())
		{
			if (field.FieldType != typeof(AudioSource)) continue;
			if (field.GetValue(m_Sounds) as AudioSource != null) continue;
			AudioSource src = gameObject.AddComponent<AudioSource>();
			src.playOnAwake = false;
			field.SetValue(m_Sounds, src);
		}
		yield return null;
	}

	/// <summary>
	/// The prefab of one effect type; null when the list is missing or too short.
	/// </summary>
	public static GameObject Pick(GameObject[] prefabs, int index)
	{
		if (prefabs == null || index < 0 || index >= prefabs.Length) return null;
		return prefabs[index];
	}
}
