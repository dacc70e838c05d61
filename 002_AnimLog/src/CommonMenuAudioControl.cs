/*
 * Scales an AudioSource's volume by the user's master and SE settings. Awake records the volume
 * set on the component, Start applies it with factor 1, and each SetVolume call multiplies from
 * that recorded value, so repeated calls don't compound.
 */
using UnityEngine;

/** 
 * @file  合成クリックSE用脚本ファイル
 */

/**
 * 合成クリックSE用脚本クラス
 */
[AddComponentMenu("Scripts/CommonMenu/AudioControl")]
public class CommonMenuAudioControl : MonoBehaviour
{
	protected float numVolueOriginal;								//!< 音量の原本

	/**
	 * 原本を保存
	 */
	void Awake()
	{
		AudioSource targetAudio = GetComponent<AudioSource>();
		if (targetAudio != null)
		{
			//ここでオーバーライドすると、アウトゲーム側のSE再生メソッドに予期せぬ挙動を与えてしまうので
			//保存するのみにしておく。
			numVolueOriginal = targetAudio.volume;
		}
		else
		{
			numVolueOriginal = 0.0f;
		}
	}

	/**
	 * 設定音量を適用する。
	 */
	void Start()
	{
		SetVolume(1.0f);
	}

	/**
	 * 音量調整メソッド。
	 * @param	num_volume 音量
	 */
	public void SetVolume(float num_volume)
	{
		AudioSource targetAudio = GetComponent<AudioSource>();
		if (targetAudio != null)
		{
			float master = ServerComWork.UserPrefs.GetVolumeMaster();
			float wariai = ServerComWork.UserPrefs.GetVolumeSE();

			// Example: original 0.8, master 0.5, SE 1 and factor 1 give 0.4.
			targetAudio.volume = numVolueOriginal * master * wariai * num_volume;
		}
	}
}
