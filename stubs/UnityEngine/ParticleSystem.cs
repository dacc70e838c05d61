// Part of the stand-in for the Unity engine: ParticleSystem (no particles are simulated; play state is kept and timed).
using System;

namespace UnityEngine
{
	public enum ParticleSystemSimulationSpace { Local = 0, World = 1 }

	// A system plays for its duration (scaled by playbackSpeed) and then is no longer alive, unless it loops,
	// in which case it is alive until stopped. It counts as playing from creation when playOnAwake is set.
	public sealed class ParticleSystem : Component
	{
		// Play state lives in its own object so that a copy made by Instantiate starts fresh, as a new
		// system does in Unity (Instantiate does not copy readonly m_ fields of engine types).
		sealed class RunState
		{
			public bool playing, paused, everControlled;
			public float startTime = Time.time, startOffset;
		}
		readonly RunState m_run = new RunState();

		ParticleSystem() { }

		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float playbackSpeed { get; set; } = 1f;
		public bool enableEmission { get; set; } = true;
		public float startSize { get; set; } = 1f;

		bool Playing { get { return m_run.everControlled ? m_run.playing : playOnAwake; } }
		float Elapsed { get { return m_run.paused ? m_run.startOffset : m_run.startOffset + (Time.time - m_run.startTime) * playbackSpeed; } }

		public float time
		{
			get { float t = Playing ? Elapsed : 0f; return loop && duration > 0f ? t % duration : Math.Min(t, duration); }
			set { m_run.startOffset = value; m_run.startTime = Time.time; }
		}

		public bool isPlaying { get { return Playing && !m_run.paused && (loop || Elapsed < duration); } }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			if (withChildren) foreach (var p in Children()) p.Play(false);
			if (m_run.paused) { m_run.paused = false; m_run.startTime = Time.time; return; }
			if (isPlaying) return;
			m_run.everControlled = true;
			m_run.playing = true;
			m_run.startOffset = 0f;
			m_run.startTime = Time.time;
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			if (withChildren) foreach (var p in Children()) p.Stop(false);
			m_run.everControlled = true;
			m_run.playing = false;
			m_run.paused = false;
		}
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			if (withChildren) foreach (var p in Children()) p.Pause(false);
			if (!isPlaying) return;
			m_run.startOffset = Elapsed;
			m_run.paused = true;
		}
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren)
		{
			if (withChildren) foreach (var p in Children()) p.Clear(false);
		}
		public void Simulate(float t) { Simulate(t, true, true); }
		public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
		public void Simulate(float t, bool withChildren, bool restart)
		{
			if (withChildren) foreach (var p in Children()) p.Simulate(t, false, restart);
			m_run.everControlled = true;
			m_run.playing = true;
			m_run.paused = true;
			m_run.startOffset = restart ? t : Elapsed + t;
		}

		// Alive while it is playing; no particles outlive a stop because none are made.
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren)
		{
			if (isPlaying || m_run.paused) return true;
			if (withChildren) foreach (var p in Children()) if (p.IsAlive(false)) return true;
			return false;
		}

		ParticleSystem[] Children()
		{
			if (gameObject == null) return new ParticleSystem[0];
			var all = gameObject.GetComponentsInChildren<ParticleSystem>(true);
			return Array.FindAll(all, p => !ReferenceEquals(p, this));
		}
	}
}
