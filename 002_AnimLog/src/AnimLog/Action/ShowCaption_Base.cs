/*
 * A subclass's Start must create m_Instance before calling base.Start, because that call is where
 * the playback rate is applied. If m_Instance is still null at that point, the action is done at
 * once. Clear destroys a caption that is still playing.
 */
using UnityEngine;

namespace AnimLog.Action
{
/// <summary>
/// キャプション表示の基底：派生クラスが Start で m_Instance を作り、そのアニメが終わると破棄する。
/// </summary>
public class ShowCaption_Base : BaseAction
{
	protected GameObject m_Instance;

	public ShowCaption_Base() {
	}

	public override void Start()
	{
		if(m_Instance == null) return;

		ApplayPlaybackRate(m_Instance);
	}

	public override void Update()
	{
		if(m_Instance != null && Utl.isPlaying(m_Instance) == false) {
			Object.Destroy(m_Instance);
			m_Instance = null;
		}
	}

	public override bool Done()
	{
		return m_Instance == null;
	}

	public override void Clear(){
		if(m_Instance){
			Object.Destroy(m_Instance);
			m_Instance = null;
		}
	}
}

} // end namespace AnimLog.Action
