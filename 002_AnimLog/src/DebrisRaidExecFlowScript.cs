/*
 * Holds the arguments and outcome of one debris raid execution flow for subclasses to drive. Begin
 * resets the result to NONE and stores the list, ids and callback. Completion records the result,
 * invokes the callback and, when m_SuisideWhenCompleted is set, destroys the GameObject. GetResult
 * returns NONE until Completion runs.
 */
using UnityEngine;

[AddComponentMenu("")]
public class DebrisRaidExecFlowScript : MonoBehaviour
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
	protected SIM_ArenaDebrisRaidList		m_List;
	protected long							m_DebrisRaidID;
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
	public virtual void Begin(SIM_ArenaDebrisRaidList list, long d_raid_id, int fieldID, int unitNo, System.Action<RESULT> FlowDelegate = null)
	{
		// 状態を不明？に初期化
		m_Result = RESULT.NONE;

		// デリゲートを内部変数にコピー
		m_dlgtFlowDone = FlowDelegate;

		m_List = list;

		// 各種引数を
		m_DebrisRaidID = d_raid_id;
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
			// The callback runs before Destroy is requested, so it can still read this component.
			m_dlgtFlowDone(m_Result);
		}

		// Completion
		if (m_SuisideWhenCompleted) {
			Destroy(gameObject);
		}
	}

}
