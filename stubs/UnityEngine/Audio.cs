// Part of the stand-in for the Unity engine: AudioSource, AudioClip and AudioListener (no sound; play state is kept and timed,
// and each clip played is recorded and logged as "[sound] NAME").
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	// Clip data is not decoded; length and format are plain values.
	public sealed class AudioClip : Object
	{
		AudioClip() { }

		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		public int samples { get; set; }
		public int channels { get; set; } = 2;
		public int frequency { get; set; } = 44100;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
		public bool GetData(float[] data, int offsetSamples) { if (data != null) Array.Clear(data, 0, data.Length); return true; }
		public bool SetData(float[] data, int offsetSamples) { return true; }
	}

	// Playing takes the clip's length (scaled by pitch) of game time; a looping source plays until stopped.
	public sealed class AudioSource : Behaviour
	{
		// Play state lives in its own object so that a copy made by Instantiate starts stopped
		// (Instantiate does not copy readonly m_ fields of engine types).
		sealed class RunState
		{
			public bool playing, paused;
			public float startTime;     // Time.time at the start of the current run
			public float startOffset;   // seconds into the clip at startTime
		}
		readonly RunState m_run = new RunState();

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float panStereo { get; set; }
		public int priority { get; set; } = 128;
		public float maxDistance { get; set; } = 500f;

		/// <summary>The names of the clips played since the engine was reset, in order (what the device would have sounded).</summary>
		public static readonly List<string> Played = new List<string>();
		static void Record(AudioClip played)
		{
			if (played == null) return;
			Played.Add(played.name);
			Debug.Log("[sound] " + played.name);
		}

		float ClipLength { get { return clip != null ? clip.length : 0f; } }
		float Elapsed { get { return m_run.startOffset + (Time.time - m_run.startTime) * Math.Abs(pitch); } }

		public bool isPlaying
		{
			get
			{
				if (!m_run.playing || m_run.paused || clip == null) return false;
				if (loop) return true;
				return Elapsed < ClipLength;
			}
		}
		// Seconds into the clip.
		public float time
		{
			get
			{
				if (!m_run.playing) return 0f;
				float len = ClipLength;
				float t = m_run.paused ? m_run.startOffset : Elapsed;
				if (len <= 0f) return 0f;
				return loop ? t % len : Math.Min(t, len);
			}
			set { m_run.startOffset = value; m_run.startTime = Time.time; }
		}
		public int timeSamples
		{
			get { return clip != null ? (int)(time * clip.frequency) : 0; }
			set { if (clip != null && clip.frequency > 0) time = (float)value / clip.frequency; }
		}

		public void Play()
		{
			m_run.playing = true;
			m_run.paused = false;
			m_run.startOffset = 0f;
			m_run.startTime = Time.time;
			Record(clip);
		}
		// The delay is in samples at 44.1 kHz.
		public void Play(ulong delay)
		{
			Play();
			m_run.startOffset = -(float)delay / 44100f;
		}
		public void PlayOneShot(AudioClip clip) { Record(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Record(clip); }
		public void Stop() { m_run.playing = false; m_run.paused = false; m_run.startOffset = 0f; }
		public void Pause()
		{
			if (!m_run.playing || m_run.paused) return;
			m_run.startOffset = Elapsed;
			m_run.paused = true;
		}
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Record(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Record(clip); }
	}

	public enum FFTWindow { Rectangular = 0, Triangle = 1, Hamming = 2, Hanning = 3, Blackman = 4, BlackmanHarris = 5 }

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
