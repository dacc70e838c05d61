using UnityEngine;

/// <summary>
/// A treasure box or heal stone on a floor: whether it can still be taken, its model and its kind.
/// </summary>
public class ActStageItem
{
	public	bool		m_flag		= false;		// まだ取れる
	public	CModel		m_model		= null;
	public	int			m_type		= 0;			// 種類（宝箱の中身）
	public	int			m_kaisou	= 0;			// 置いてある階
}
