/*
 * Wraps Unity's PlayerPrefs so each setting is read with a fixed default when never stored, and
 * written through a typed setter. Enums and flags are stored as ints and volumes as floats;
 * several settings have only a getter here. A setting's getter and setter must use the same key
 * constant, since the key string is the only link to the saved value.
 */
using UnityEngine;

/// <summary>
/// The player's saved settings (account, world, language, options), kept in PlayerPrefs under the
/// keys below. Setters change the stored value; Save writes PlayerPrefs out.
/// </summary>
public class UserPreferences
{
	/// <summary>
	/// Renaming any of these strings makes values saved under the old key unreachable, and the
	/// getters fall back to their defaults.
	/// </summary>
	public const string KEY_KCID				= "kc_id";
	public const string KEY_PASSWORD			= "password";
	public const string KEY_UUID				= "uuid";
	public const string KEY_WORLD_ID			= "world_id";
	public const string KEY_WORLD_NAME			= "world_name";
	public const string KEY_LANGUAGE			= "language";
	public const string KEY_LOW_MEMORY			= "low_memory";
	public const string KEY_NOAH_REVIEW_COUNT	= "noah_review_display_count";
	public const string KEY_ANIMATION_LOG_SPEED	= "animation_log_speed";
	public const string KEY_CARD_PACK_DRAW_ANIM	= "card_pack_draw_anim";
	public const string KEY_SYN_ANIM			= "syn_anim";
	public const string KEY_DISP_SIMPLE_MAP		= "disp_simple_map";
	public const string KEY_PUSH_SETTINGS		= "push_settings";
	public const string KEY_VOLUME_MASTER		= "volume_master";
	public const string KEY_VOLUME_SE			= "volume_se";

	// アカウント
	public string GetKCID()		{ return PlayerPrefs.GetString(KEY_KCID, string.Empty); }
	public string GetPassword()	{ return PlayerPrefs.GetString(KEY_PASSWORD, string.Empty); }
	public void SetKCID(string kcid)			{ PlayerPrefs.SetString(KEY_KCID, kcid); }
	public void SetPassword(string password)	{ PlayerPrefs.SetString(KEY_PASSWORD, password); }

	// 端末識別子(未作成なら空文字)
	public string GetUUID()				{ return PlayerPrefs.GetString(KEY_UUID, string.Empty); }
	public void SetUUID(string uuid)	{ PlayerPrefs.SetString(KEY_UUID, uuid); }

	// ワールド(0は未選択)
	public int GetWorldID()			{ return PlayerPrefs.GetInt(KEY_WORLD_ID, 0); }
	public string GetWorldName()	{ return PlayerPrefs.GetString(KEY_WORLD_NAME, string.Empty); }
	/// <summary>
	/// Writes the id and the name in one call so they are replaced as a pair.
	/// </summary>
	public void SetWorld(int id, string name)	{ PlayerPrefs.SetInt(KEY_WORLD_ID, id); PlayerPrefs.SetString(KEY_WORLD_NAME, name); }

	// 言語(None は未保存)
	public MLTable.Language GetLanguage()
	{
		// The int is cast back without a range check; an absent key gives the int of None, so None
		// reads as never saved.
		return (MLTable.Language)PlayerPrefs.GetInt(KEY_LANGUAGE, (int)MLTable.Language.None);
	}
	public void SetLanguage(MLTable.Language lng)
	{
		PlayerPrefs.SetInt(KEY_LANGUAGE, (int)lng);
	}

	// 省メモリ端末か
	public bool IsLowMemory()	{ return PlayerPrefs.GetInt(KEY_LOW_MEMORY, 0) != 0; }

	// レビュー依頼を出した回数
	public int GetNoahReviewDisplayCount()				{ return PlayerPrefs.GetInt(KEY_NOAH_REVIEW_COUNT, 0); }
	/// <summary>
	/// Stores the count it is given; the caller does the increment, for example reading 2 and
	/// saving 3.
	/// </summary>
	public void SetNoahReviewDisplayCount(int count)	{ PlayerPrefs.SetInt(KEY_NOAH_REVIEW_COUNT, count); }

	// 戦闘ログ再生速度(ボタンの状態番号)
	public int GetAnimationLogSpeed()			{ return PlayerPrefs.GetInt(KEY_ANIMATION_LOG_SPEED, 0); }
	public void SetAnimationLogSpeed(int speed)	{ PlayerPrefs.SetInt(KEY_ANIMATION_LOG_SPEED, speed); }

	// 演出を再生するか
	public bool GetCardPackDrawAnimPlayFlag()	{ return PlayerPrefs.GetInt(KEY_CARD_PACK_DRAW_ANIM, 1) != 0; }
	/// <summary>
	/// A default of 1 means the animation plays until the player turns it off; any nonzero stored
	/// int counts as on.
	/// </summary>
	public bool GetSynAnimPlayFlag()			{ return PlayerPrefs.GetInt(KEY_SYN_ANIM, 1) != 0; }

	// 簡易マップ表示(0:通常 1:簡易)
	public int GetDispSimpleMap()	{ return PlayerPrefs.GetInt(KEY_DISP_SIMPLE_MAP, 0); }

	// プッシュ通知設定(ビットフラグ、既定は全てON)
	public int GetPushSettings()	{ return PlayerPrefs.GetInt(KEY_PUSH_SETTINGS, -1); }

	// 音量(0..1)
	public float GetVolumeMaster()	{ return PlayerPrefs.GetFloat(KEY_VOLUME_MASTER, 1.0f); }
	/// <summary>
	/// Both volumes default to 1.0, full volume, for a player who never changed them.
	/// </summary>
	public float GetVolumeSE()		{ return PlayerPrefs.GetFloat(KEY_VOLUME_SE, 1.0f); }

	public void Save()
	{
		PlayerPrefs.Save();
	}
}
