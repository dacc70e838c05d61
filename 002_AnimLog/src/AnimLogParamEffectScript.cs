/*
 * Plays the parameter-change effect for the buffs on one object: each queued buff spawns a
 * parameter prefab at the object's position after a staggered delay, keeps it for one unit of
 * scaled time, then destroys it. Add decides for each buff whether it only gets a rise or fall
 * sound or also a ParamEffect is queued. The component's Update advances every queued effect each
 * frame and drops the finished ones. A playback rate set on the component is pushed into every
 * queued effect and into each new one, scaling both the delay and the lifetime.
 */
using UnityEngine;
using System.Collections.Generic;

using static Report;

using BattleScript = AnimLog.Script;

using AnimLog;

[AddComponentMenu("")]
public class AnimLogParamEffectScript : MonoBehaviour {

    public class ParamEffect {
        protected GameObject  m_Instance = null;
        protected float     m_Elapsed = 0f;
        protected float     m_EndSecond = 0f;
        protected Vector3   m_Pos;
        protected AnimLogComponentsScript m_Components;
        protected AnimLog.BufferData m_Buff = null;
        protected float m_PlaybackRate = 1f;

        public void ApplyPlaybackRate(float rate) {
            m_PlaybackRate = rate;

            if( m_Instance!=null ) {
                AnimLog.Util.ApplayPlaybackRate(
                    m_Instance,
                    m_PlaybackRate
                    );
            }
        }

        public void Add(Vector3 pos, AnimLogComponentsScript components, AnimLog.BufferData buff, float delay) {
            // Elapsed starts negative by the delay, so the prefab appears only after the delay has
            // passed. The end comes one unit of scaled time after that point.
            m_Elapsed = (-delay);
            m_EndSecond = 1f;
            m_Pos = pos;
            m_Components = components;
            m_Buff = buff;
        }

        public void Update() {
            float last_elapsed = m_Elapsed;
            m_Elapsed += Time.deltaTime * m_PlaybackRate;
            // The spawn happens on the one frame where elapsed crosses from at or below zero to
            // above it, so it runs once per effect. If a single frame jumps past m_EndSecond, the
            // prefab is created and destroyed in that same frame.
            if (last_elapsed <= 0 && m_Elapsed > 0 ) {
                m_Instance = Instantiate(m_Components.m_Properties.m_Other.m_PrefabPropParameter) as GameObject;
                SceneManager.AppendSceneRoot(m_Instance);
                m_Instance.transform.position = m_Pos;

                AnimLogEffectParameterScript scrp = m_Instance.GetComponent<AnimLogEffectParameterScript>();
                if (scrp != null) {
                    scrp.Init(m_Components, m_Buff);
                }

                AnimLog.Util.ApplayPlaybackRate(
                    m_Instance,
                    m_PlaybackRate
                    );
            }
            if (m_Elapsed >= m_EndSecond) {
                Destroy(m_Instance);
                m_Instance = null;
            }
        }

        public bool Done() {
            // Done needs both the end time reached and the instance gone; Update clears the
            // instance in the same step that reaches the end.
            return (m_Elapsed >= m_EndSecond && m_Instance==null);
        }

        public void Clear() {
            if (m_Instance) {
                Destroy(m_Instance);
                m_Instance = null;
            }
        }

    }

    protected List<ParamEffect> m_Effects = new List<ParamEffect>();
    protected float m_PlaybackRate = 1f;

    public void ApplyPlaybackRate(float rate) {
        m_PlaybackRate = rate;

        for( int i=0; i<m_Effects.Count; i++) {
            m_Effects[i].ApplyPlaybackRate(rate);
        }
    }

    /// <summary>
    /// True while any effect is queued, including effects still waiting out their delay.
    /// </summary>
    public bool isActing {
        get {
            return (m_Effects.Count>0);
        }
    }

    public void Clear()
    {
        foreach (ParamEffect effect in m_Effects) {
            effect.Clear();
        }
        m_Effects.Clear();
    }

    public void Add(int index, AnimLogComponentsScript components, AnimLog.BufferData buff)
    {
        // A zero value only plays a sound, up for ADD or ICON_ADD and down for any other kind, and
        // queues no visual effect.
        if (buff.m_Val == 0) {
            if (buff.m_Kind == BTL_BUF_ACT_KIND.ADD || buff.m_Kind == BTL_BUF_ACT_KIND.ICON_ADD) {
                components.m_Properties.Sounds.m_SE_EffectUp.Play();
            } else {
                components.m_Properties.Sounds.m_SE_EffectDown.Play();
            }
            return;
        }

        // Occupy and range buff types also get only the sound, whatever their value.
        switch (buff.m_Type) {
            case BTL_BUF_TYPE.OCCUPY_UP:
            case BTL_BUF_TYPE.RANGE_UP:
            case BTL_BUF_TYPE.OCCUPY_DOWN:
            case BTL_BUF_TYPE.RANGE_DOWN:
            case BTL_BUF_TYPE.OCCUPY:
            case BTL_BUF_TYPE.RANGE:
                if (buff.m_Kind == BTL_BUF_ACT_KIND.ADD || buff.m_Kind == BTL_BUF_ACT_KIND.ICON_ADD) {
                    components.m_Properties.Sounds.m_SE_EffectUp.Play();
                } else {
                    components.m_Properties.Sounds.m_SE_EffectDown.Play();
                }
                return;
            default:
                break;
        }

        // Effects are staggered by their index in the batch: index 0 starts at once and index 2
        // waits 0.7 of scaled time, which is 0.35 seconds of real time at rate 2.
        float delay = (float)index * 0.35f;

        ParamEffect new_effect = new ParamEffect();
        new_effect.Add(
            transform.position,
            components,
            buff,
            delay
        );

        new_effect.ApplyPlaybackRate(
            m_PlaybackRate
            );

        m_Effects.Add(new_effect);
    }

    // Update is called once per frame
    public void Update () {
        // Iterating backwards lets RemoveAt drop a finished effect without skipping the one after
        // it.
        for (int i=m_Effects.Count-1; i>=0; i--) {
            m_Effects[i].Update();
            if (m_Effects[i].Done()) {
                m_Effects.RemoveAt(i);
            }
        }
    }

}
