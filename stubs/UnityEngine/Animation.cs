// Part of the stand-in for the Unity engine: Animation, AnimationState, AnimationClip and their enums (states are kept and timed, nothing moves).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	// A named clip of a given length; it has no curves.
	public sealed class AnimationClip : Object
	{
		public AnimationClip() { }
		public float length { get; set; }
		public WrapMode wrapMode { get; set; } = WrapMode.Default;
		public bool legacy { get; set; } = true;
		public Bounds localBounds { get; set; }
	}

	// The play state of one clip on one Animation. Time advances with Time.time while the state is enabled.
	public sealed class AnimationState
	{
		readonly Animation m_owner;
		float m_time;          // time at the moment m_stamp was taken
		float m_stamp;         // Time.time when m_time was last fixed
		float m_speed = 1f;
		bool m_enabled;

		internal AnimationState(Animation owner, string name, AnimationClip clip)
		{
			m_owner = owner;
			this.name = name;
			this.clip = clip;
			wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
		}

		public string name { get; set; }
		public AnimationClip clip { get; private set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float weight { get; set; } = 1f;
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }

		internal WrapMode EffectiveWrap
		{
			get
			{
				WrapMode w = wrapMode;
				if (w == WrapMode.Default && m_owner != null) w = m_owner.wrapMode;
				return w == WrapMode.Default ? WrapMode.Once : w;
			}
		}

		public bool enabled
		{
			get { return m_enabled; }
			set { Fix(); m_enabled = value; }
		}
		public float speed
		{
			get { return m_speed; }
			set { Fix(); m_speed = value; }
		}
		// The unwrapped play time in seconds.
		public float time
		{
			get
			{
				if (!m_enabled) return m_time;
				float t = m_time + (Time.time - m_stamp) * m_speed;
				// A clip that plays once stops at its end.
				if (EffectiveWrap == WrapMode.Once && m_speed >= 0f && t >= length) return length;
				return t;
			}
			set { m_time = value; m_stamp = Time.time; }
		}
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		void Fix() { m_time = time; m_stamp = Time.time; }

		// Whether the state is still running: looping modes run until stopped, Once runs until its end.
		internal bool Running
		{
			get
			{
				if (!m_enabled) return false;
				WrapMode w = EffectiveWrap;
				if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
				float t = m_time + (Time.time - m_stamp) * m_speed;
				return m_speed >= 0f ? t < length : t > 0f;
			}
		}

		internal void Start() { m_time = 0f; m_stamp = Time.time; m_enabled = true; }
		internal void Halt() { m_enabled = false; m_time = 0f; m_stamp = Time.time; }

		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }
	}

	// The legacy animation component. Clips are added by name; asking for a state by a name that has no clip
	// makes an empty (zero-length) one, so code written against real assets keeps running.
	public sealed class Animation : Behaviour, IEnumerable
	{
		// Clip list survives Instantiate (lists are copied); the play states belong to each instance.
		List<string> m_clipNames = new List<string>();
		List<AnimationClip> m_clips = new List<AnimationClip>();
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		readonly List<string> m_order = new List<string>();

		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; } = WrapMode.Default;
		public Bounds localBounds { get; set; }
		// Plays the default clip once the object is made (see Engine.ComponentAdded).
		public bool playAutomatically { get; set; } = true;

		AnimationState Find(string name, bool create)
		{
			if (name == null) return null;
			AnimationState st;
			if (m_states.TryGetValue(name, out st)) return st;
			AnimationClip c = null;
			int i = m_clipNames.IndexOf(name);
			if (i >= 0) c = m_clips[i];
			else if (clip != null && clip.name == name) c = clip;
			if (c == null && !create) return null;
			st = new AnimationState(this, name, c ?? new AnimationClip { name = name });
			m_states[name] = st;
			m_order.Add(name);
			return st;
		}
		void EnsureStates()
		{
			if (clip != null) Find(clip.name, true);
			foreach (var n in m_clipNames) Find(n, true);
		}

		public AnimationState this[string name] { get { return Find(name, true); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			int i = m_clipNames.IndexOf(newName);
			if (i >= 0) m_clips[i] = clip;
			else { m_clipNames.Add(newName); m_clips.Add(clip); }
			m_states.Remove(newName);
			m_order.Remove(newName);
		}
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(clip, newName); }
		public void RemoveClip(string clipName)
		{
			int i = m_clipNames.IndexOf(clipName);
			if (i >= 0) { m_clipNames.RemoveAt(i); m_clips.RemoveAt(i); }
			m_states.Remove(clipName);
			m_order.Remove(clipName);
		}
		public void RemoveClip(AnimationClip clip)
		{
			for (int i = m_clips.Count - 1; i >= 0; i--) if (m_clips[i] == clip) RemoveClip(m_clipNames[i]);
		}

		// True while any state is running.
		public bool isPlaying
		{
			get
			{
				if (!enabled) return false;
				foreach (var st in m_states.Values) if (st.Running) return true;
				return false;
			}
		}
		public bool IsPlaying(string name)
		{
			AnimationState st = Find(name, false);
			return st != null && st.Running;
		}

		// Plays the default clip.
		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode)
		{
			if (clip == null) return false;
			return Play(clip.name, mode);
		}
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState st = Find(animation, true);
			if (st == null) return false;
			foreach (var other in m_states.Values)
				if (other != st && (mode == PlayMode.StopAll || other.layer == st.layer)) other.Halt();
			st.Start();
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState st = Find(animation, true);
			st.weight = targetWeight;
			if (!st.enabled) st.Start();
		}
		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
		public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }
		// Nothing really queues: the clip starts now.
		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
		{
			Play(animation, mode);
			return Find(animation, true);
		}
		public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue, mode); }

		public void Stop() { foreach (var st in m_states.Values) st.Halt(); }
		public void Stop(string name) { AnimationState st = Find(name, false); if (st != null) st.Halt(); }
		public void Rewind() { foreach (var st in m_states.Values) st.time = 0f; }
		public void Rewind(string name) { AnimationState st = Find(name, false); if (st != null) st.time = 0f; }
		// There are no curves to apply.
		public void Sample() { }

		// Enumerates the AnimationStates, one per clip.
		public IEnumerator GetEnumerator()
		{
			EnsureStates();
			var list = new List<AnimationState>();
			foreach (var n in m_order) list.Add(m_states[n]);
			return list.GetEnumerator();
		}
	}
}
