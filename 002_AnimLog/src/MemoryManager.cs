/*
 * Keeps one latched low-memory flag behind a static instance: _onMemoryWarning sets it, and after
 * Awake only ResetMemoryWarning clears it, so callers poll the flag and then reset it.
 */
using UnityEngine;

public class MemoryManager : MonoBehaviour
{
	public static MemoryManager m_instance = null;
	
	protected bool m_isMemoryWarning;
	
	//-------------------------------- 参照系

	public static void ResetMemoryWarning()
	{
		// Static accessors dereference m_instance, which is null before Awake and after OnDestroy.
		m_instance.m_isMemoryWarning = false;
	}

	public static bool IsReceiveMemoryWarning()
	{
		return m_instance.m_isMemoryWarning;
	}

	//-------------------------------- 設定系
	
	//メモリ不足警告を受信（メッセージで報知）
	protected void _onMemoryWarning()
	{
		m_isMemoryWarning = true;
	}
	
	//-------------------------------- 内部定義

	//-------------------------------- サポート関数

	//-------------------------------- メンバ

	private void Awake()
	{
		m_instance = this;
		
		m_isMemoryWarning = false;
	}

	private void OnDestroy()
	{
		m_instance = null;
	}
}
