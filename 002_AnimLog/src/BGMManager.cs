using UnityEngine;

/// <summary>
/// The background music: one global object ("BGMManager", made by bootstrap) that holds the
/// requested piece, whether it plays, its volume and where it is heard from. No sound is made
/// here; the request is kept so the current piece and volume can be read back.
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

	private static RequestID s_Request = RequestID.BGM_000;
	private static bool s_IsPlaying = false;
	private static float s_Volume = 1.0f;
	private static Vector3 s_ListeningPosition = Vector3.zero;
	private static Quaternion s_ListeningRotation = Quaternion.identity;

	public static RequestID Request { get { return s_Request; } }
	public static bool IsPlaying { get { return s_IsPlaying; } }
	public static float Volume { get { return s_Volume; } }

	/// <summary>Plays a piece; asking for the piece already playing keeps it going.</summary>
	public static void Play(RequestID id)
	{
		if (s_IsPlaying && s_Request == id)
		{
			return;
		}
		s_Request = id;
		s_IsPlaying = true;
		Debug.Log("BGMManager: play " + id);
	}

	public static void Stop()
	{
		if (s_IsPlaying)
		{
			s_IsPlaying = false;
			Debug.Log("BGMManager: stop " + s_Request);
		}
	}

	/// <summary>Sets the volume, from 0 (silent) to 1.</summary>
	public static void SetVolume(float volume)
	{
		s_Volume = Mathf.Clamp01(volume);
	}

	public static void SetListeningPosition(Vector3 position)
	{
		s_ListeningPosition = position;
	}

	public static void SetListeningRotation(Quaternion rotation)
	{
		s_ListeningRotation = rotation;
	}
}
