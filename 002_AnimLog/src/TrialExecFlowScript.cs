using UnityEngine;

/// <summary>
/// Base trial (exam) flow: it holds the arguments and delivers one result through Completion.
/// </summary>
[AddComponentMenu("")]
public class TrialExecFlowScript : MonoBehaviour
{
	//---=== 公開インターフェイス ===---
	[HideInInspector]
	public enum RESULT
	{
		NONE,
		DONE,
		CANCELED,
		NETWORK_ERROR,
	}

	//---=== Privates ===---
	protected System.Action<RESULT>			m_dlgtFlowDone;
	
	// アリーナ、引数
	protected SIM_ArenaExamList				m_List;
	protected long							m_ExamID;
	protected int 							m_FieldID;
	protected int 							m_UnitNo;

	// Result
	protected RESULT						m_Result;

	// Editor settings
	public bool								m_SuisideWhenCompleted = true;

	//---=== Public methods ===---
	//
	// Begin
	//
	public virtual void Begin(SIM_ArenaExamList list, long exam_id, int fieldID, int unitNo, System.Action<RESULT> FlowDelegate = null)
	{
		// 状態を不明？に初期化
		m_Result = RESULT.NONE;

		// デリゲートを内部変数にコピー
		m_dlgtFlowDone = FlowDelegate;

		// The list is held by reference; the derived flow reads remain, cp_remain, cp and
		// recover_tm from it.
		m_List = list;

		// 各種引数を
		m_ExamID = exam_id;
		m_FieldID			= fieldID;
		m_UnitNo			= unitNo;
	}

	//
	// Result
	//
	public RESULT GetResult()
	{
		return m_Result;
	}

	//
	// Completion
	//
	protected void Completion(RESULT result)
	{
		// Stor result
		m_Result = result;

		// Call OK delegate
		if (m_dlgtFlowDone != null) {
			// The callback fires before Destroy so the result can still be read inside it.
			m_dlgtFlowDone(m_Result);
		}

		// Completion
		if (m_SuisideWhenCompleted) {
			// Destroy is deferred to the end of the frame; later code must not rely on this object
			// still existing.
			Destroy(gameObject);
		}
	}
	
}
