using UnityEngine;

/// <summary>
/// The background music: one global object ("BGMManager", made by bootstrap) whose AudioSource plays the
/// piece asked for, looping, with its clip from "BGM/" and the piece's name (the BGM bundle, else
/// Resources), as the sound effects play through theirs. The object stands where the music is heard
/// from, so it sounds the same wherever the listener is.
/// </summary>
public class BGMManager : MonoBehaviour
{
	public enum RequestID
	{
		BGM_000,
		BGM_010,
		BGM_011,
		BGM_012,
	}

	private static readonly string m_clipPath = "BGM/";

	private static BGMManager s_Instance = null;
	// Kept across instances, so a volume set before the object is there still applies.
	private static float s_Volume = 1.0f;

	private AudioSource m_Source;

	/// <summary>Plays a piece; asking for the piece already playing keeps it going.</summary>
	public static void Play(RequestID id)
	{
		if (s_Instance == null)
		{
			return;
		}
		AudioSource source = s_Instance.m_Source;
		if (source.isPlaying && source.clip != null && source.clip.name == id.ToString())
		{
			return;
		}
		source.clip = ResourceManager.Load(m_clipPath + id, typeof(AudioClip)) as AudioClip;
		source.Play();
	}

	public static void Stop()
	{
		if (s_Instance != null)
		{
			s_Instance.m_Source.Stop();
		}
	}

	/// <summary>Sets the volume, from 0 (silent) to 1.</summary>
	public static void SetVolume(float volume)
	{
		s_Volume = Mathf.Clamp01(volume);
		if (s_Instance != null)
		{
			s_Instance.m_Source.volume = s_Volume;
		}
	}

	public static void SetListeningPosition(Vector3 position)
	{
		if (s_Instance != null)
		{
			s_Instance.transform.position = position;
		}
	}

	public static void SetListeningRotation(Quaternion rotation)
	{
		if (s_Instance != null)
		{
			s_Instance.transform.rotation = rotation;
		}
	}

	private void Awake()
	{
		s_Instance = this;
		m_Source = GetComponent<AudioSource>();
		if (m_Source == null)
		{
			m_Source = gameObject.AddComponent<AudioSource>();
		}
		m_Source.playOnAwake = false;
		m_Source.loop = true;
		m_Source.volume = s_Volume;
	}

	private void OnDestroy()
	{
		if (s_Instance == this)
		{
			s_Instance = null;
		}
	}
}
