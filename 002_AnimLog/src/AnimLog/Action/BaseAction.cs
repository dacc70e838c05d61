using UnityEngine;

namespace AnimLog.Action
{
/// <summary>
/// 再生中の演出ひとつ分。ディレクターが Start を呼び、Done が true になるまで毎フレーム Update を呼ぶ。
/// </summary>
public class BaseAction
{
	/** ディレクターが登録時に設定する */
	public AnimLogComponentsScript	m_Components;
	/** 登録時の再生レート */
	public float					m_PlaybackRate = 1.0f;

	public BaseAction() {
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/** 何もしない演出はすぐに終わる */
	public virtual bool Done()
	{
		return true;
	}

	/** 再生途中で破棄されるときに作ったものを片付ける */
	public virtual void Clear()
	{
	}

	/** 再生レート 適応 */
	protected void ApplayPlaybackRate(GameObject obj)
	{
		Util.ApplayPlaybackRate(obj, m_PlaybackRate);
	}

	protected void ApplayPlaybackRate(AnimLogGroupMonsterScript group)
	{
		if(group == null) return;
		group.ApplyPlaybackRate(m_PlaybackRate);
	}
}

} // end namespace AnimLog.Action
