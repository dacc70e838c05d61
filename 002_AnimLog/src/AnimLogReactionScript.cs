/*
 * A MonoBehaviour that keeps a list of damage and heal reactions and advances each one every
 * frame, removing it once it reports done. Each reaction's clock starts negative by a stagger
 * delay based on how many reactions were already pending. When the clock crosses zero, the
 * reaction tells the monster to act and spawns a number effect; from 1.0 on, it destroys that
 * effect. The stored playback rate is pushed into live reactions and into every new one, and it
 * scales how fast their clocks run.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AnimLogReactionScript : MonoBehaviour
{
	// 現在処理中のリアクションのリスト
	protected List<BaseReaction> m_Reactions = new List<BaseReaction>();

	// バトル速度の比率を保存しておく
	protected float m_PlaybackRate = 1;



	public void ApplyPlaybackRate(float rate)
	{
		// Kept so that reactions added later by Add_Damage or Add_Heal inherit the current rate.
		m_PlaybackRate = rate;
		foreach (BaseReaction br in m_Reactions) {
			br.ApplyPlaybackRate(rate);
		}
	}
	
	//--処理中のリアクションが存在するか
	public bool isActing { get {
		return m_Reactions.Count > 0;
	}}

	public void Add_Damage(AnimLogGroupMonsterScript monster, AnimLogComponentsScript components, int Damage, int HC)
	{
		// Counts pending reactions of both kinds. With two already queued, this damage waits 1.6
		// units of scaled time; at rate 2 that is 0.8 real seconds.
		float delay = m_Reactions.Count * 0.8f;

		DamageReaction reaction = new DamageReaction();
		reaction.Init(monster, components, Damage, HC, delay);
		reaction.ApplyPlaybackRate(m_PlaybackRate);
		m_Reactions.Add(reaction);
	}
	
	public void Add_Heal(AnimLogGroupMonsterScript monster, AnimLogComponentsScript components, int recover)
	{
		// Heals stagger at half the damage spacing, 0.4 per pending reaction.
		float delay = m_Reactions.Count * 0.4f;
		
		HealReaction reaction = new HealReaction();
		reaction.Init(monster, components, recover, delay);
		reaction.ApplyPlaybackRate(m_PlaybackRate);
		m_Reactions.Add(reaction);
	}
	
	public void Update()
	{
		// リアクションが終わったら、そのリアクションは削除する
		for (int i = m_Reactions.Count - 1; i >= 0; i--) {
			m_Reactions[i].Update();
			if (m_Reactions[i].Done()) {
				m_Reactions.RemoveAt(i);
			}
		}
	}
	
	public void Clear()
	{
		foreach (BaseReaction br in m_Reactions) {
			br.Clear();
		}
		m_Reactions.Clear();
	}
	
	
	// リアクション基底クラス
	public abstract class BaseReaction
	{
		public abstract void ApplyPlaybackRate(float rate);
		public abstract void Update();
		public abstract bool Done();
		public abstract void Clear();
	}
	
	// ダメージリアクション
	protected class DamageReaction : BaseReaction
	{
		protected AnimLogGroupMonsterScript m_Monster;
		protected AnimLogComponentsScript m_Components;
		protected int m_Damage;
		protected int m_HC;
		
		protected GameObject m_Instance;
		
		protected float m_Elapsed;
		protected float m_EndTime;
		
		protected float m_PlaybackRate = 1;
		
		
		public override void ApplyPlaybackRate(float rate)
		{
			m_PlaybackRate = rate;
			if (m_Instance != null) {
				AnimLog.Util.ApplayPlaybackRate(m_Instance, m_PlaybackRate);
			}
		}
		
		public void Init(AnimLogGroupMonsterScript mns, AnimLogComponentsScript components, int damage, int hc, float delay)
		{
			// A negative start delays Start until the scaled time has covered the delay. With a
			// delay of 0, the first Update with a positive step triggers it.
			m_Elapsed = -delay;
			m_EndTime = 1.0f;
			m_Monster = mns;
			m_Components = components;
			m_Damage = damage;
			m_HC = hc;
		}
		
		private void Start()
		{	
			// アクターのアクションが始まる
			m_Monster.Act_DamageReaction(m_Damage, m_HC);
			
			// エフェクトをインスタンス化して表示
			m_Instance = GameObject.Instantiate(m_Components.m_Properties.m_Other.m_PrefabPropDamageNumber) as GameObject;
			SceneManager.AppendSceneRoot(m_Instance);
			// Adds the monster position plus 100 units up to whatever position the instantiated
			// prefab already had.
			m_Instance.transform.position += m_Monster.transform.position + new Vector3(0.0f, 100.0f, 0.0f);
			
			AnimLogEffectNumberScript eff = m_Instance.GetComponent<AnimLogEffectNumberScript>();
			if (eff != null) {
				eff.Set(true, m_Damage);
			}
			
			// Needed here because ApplyPlaybackRate skips the effect while m_Instance is still
			// null.
			AnimLog.Util.ApplayPlaybackRate(m_Instance, m_PlaybackRate);
		}

		public override void Update()
		{
			float bak = m_Elapsed;
			
			m_Elapsed += Time.deltaTime * m_PlaybackRate;
			
			// 0に到達した
			if (bak <= 0 && m_Elapsed > 0) {
				Start();
			}
			
			// 消滅チェック
			if (m_Instance != null && m_Elapsed >= m_EndTime) {
				GameObject.Destroy(m_Instance);
				m_Instance = null;
			}
		}
		
		//--終了したか
		public override bool Done()
		{	
			// Both conditions are needed because Update clears the instance at this same
			// threshold.
			return (m_Elapsed >= m_EndTime && m_Instance == null);
		}
		
		public override void Clear()
		{
			// Uses the UnityEngine.Object bool conversion, which is false for both null and
			// destroyed objects.
			if (m_Instance) {
				GameObject.Destroy(m_Instance);
				m_Instance = null;
			}
		}
	}
	
	// 回復リアクション
	public class HealReaction : BaseReaction
	{
		protected AnimLogGroupMonsterScript m_Monster;
		protected AnimLogComponentsScript m_Components;
		protected int m_Recover;
		
		protected GameObject m_Instance;
		
		protected float m_Elapsed;
		protected float m_EndTime;
		
		protected float m_PlaybackRate = 1;
		
		
		public override void ApplyPlaybackRate(float rate)
		{
			m_PlaybackRate = rate;
			if (m_Instance != null) {
				AnimLog.Util.ApplayPlaybackRate(m_Instance, m_PlaybackRate);
			}
		}
		
		public void Init(AnimLogGroupMonsterScript mns, AnimLogComponentsScript components, int recover, float delay)
		{
			m_Elapsed = -delay;
			m_EndTime = 1.0f;
			m_Monster = mns;
			m_Components = components;
			m_Recover = recover;
		}
		
		private void Start()
		{	
			// アクターのアクションが始まる
			m_Monster.Act_Heal(m_Recover);
			
			// エフェクトをインスタンス化して表示
			m_Instance = GameObject.Instantiate(m_Components.m_Properties.m_Other.m_PrefabPropDamageNumber) as GameObject;
			SceneManager.AppendSceneRoot(m_Instance);
			m_Instance.transform.position += m_Monster.transform.position + new Vector3(0.0f, 100.0f, 0.0f);
			
			AnimLogEffectNumberScript eff = m_Instance.GetComponent<AnimLogEffectNumberScript>();
			if (eff != null) {
				// Passes false where the damage reaction passes true.
				eff.Set(false, m_Recover);
			}
			
			AnimLog.Util.ApplayPlaybackRate(m_Instance, m_PlaybackRate);
			// Only the heal reaction plays a sound.
			m_Components.m_Properties.Sounds.m_SE_Recover.Play();
		}

		public override void Update()
		{
			float bak = m_Elapsed;
			
			m_Elapsed += Time.deltaTime * m_PlaybackRate;
			
			// 0に到達した
			if (bak <= 0 && m_Elapsed > 0) {
				Start();
			}
			
			// 消滅チェック
			if (m_Instance != null && m_Elapsed >= m_EndTime) {
				GameObject.Destroy(m_Instance);
				m_Instance = null;
			}
		}
		
		//--終了したか
		public override bool Done()
		{	
			return (m_Elapsed >= m_EndTime && m_Instance == null);
		}
		
		public override void Clear()
		{
			if (m_Instance) {
				GameObject.Destroy(m_Instance);
				m_Instance = null;
			}
		}
	}
}
