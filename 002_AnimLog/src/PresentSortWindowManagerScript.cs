/*
 * Sort and filter window whose two filter widgets work in list indexes, while callers use ids.
 * Init turns stored ids into indexes, and GetConditionsId and GetOrderId turn the chosen index
 * back into an id. Taps and the back key set an inner status. Update copies it to the public
 * Status only once a 0.25 second timer has run, so callers polling Status see the choice after
 * that delay.
 */
using UnityEngine;

public class PresentSortWindowManagerScript : MonoBehaviour
{
	public enum STATUS
	{
		NONE,
		OK,
		CANCEL,
		CLOSE,
		BACK
	}

	// -------------------------------------------------------
	// Public memeber variables
	public GameObject	ConditionsFilterObj = null;
	public GameObject	OrderFilterObj = null;

	public GameObject	ConditionsList = null;
	public GameObject	OrderList = null;

	// -------------------------------------------------------
	// Protected member variables

	protected STATUS	m_Status;

	private STATUS				m_InnerStatus;

	private float				m_Timer;

	/// <summary>
	/// Condition ids 0..8 map to indexes equal to themselves, while order ids 1 and 2 map to
	/// indexes 0 and 1.
	/// </summary>
	private int[] m_ConditonsID = new int[]{ 
		0, 1, 2, 3, 4, 5, 6, 7, 8
		};
	
	private int[] m_OrderFilterID = new int[]{ 
		1, 2
		};

	// -------------------------------------------------------
	// Protected Functions
	//! indexを取得
	private int	indexFromId( int id, int[] idlist )
	{
		// An id not in the list gives index 0. Order id 2 gives 1, and order id 7 gives 0, which
		// is id 1.
		for(int ii = 0; ii < idlist.Length; ii++){
			if( idlist[ii] == id ){
				return ii;
			}
		}
		return 0;
	}

	//! 初期化
	public void Init( int conditionsID, int orderID )
	{
		int conditonsIdx = indexFromId( conditionsID, m_ConditonsID );
		int orderIdx = indexFromId( orderID, m_OrderFilterID );

		ConditionsFilterObj.GetComponent<PresentFilerWindowScript>().Init( conditonsIdx );
		OrderFilterObj.GetComponent<PresentFilerWindowScript>().Init( orderIdx );
		
	}

	//! condition idを取得
	public int	GetConditionsId()
	{
		int index = ConditionsFilterObj.GetComponent<PresentFilerWindowScript>().GetIndex();
		// The widget's index picks the id directly, so it must lie within the array.
		return m_ConditonsID[ index ];
	}

	//! order idを取得
	public int	GetOrderId()
	{
		int index = OrderFilterObj.GetComponent<PresentFilerWindowScript>().GetIndex();
		return m_OrderFilterID[ index ];
	}

	// -------------------------------------------------------
	// Properties
	public STATUS Status
	{
		get{return m_Status;}
	}

	// -------------------------------------------------------
	// MonoBehaviour methods
	void	Awake()
	{
		m_Status		= STATUS.NONE;
		m_InnerStatus	= STATUS.NONE;
		// OnBack is registered without pushing a new back slot, and OnDestroy only unregisters it.
		QuitManager.RegisterBackDelegate( OnBack );
	}

	void	OnDestroy()
	{
		QuitManager.UnregisterBackDelegate( OnBack );
	}

	void	OnBack()
	{
		m_InnerStatus = STATUS.BACK;
	}

	private void	TapOK()
	{
		m_InnerStatus = STATUS.OK;
	}

	private void	TapCancel()
	{
		m_InnerStatus = STATUS.CANCEL;
	}
	
	private void	TapClose()
	{
		m_InnerStatus = STATUS.CLOSE;
	}

	void	Update()
	{
		if( m_InnerStatus == STATUS.NONE ){ return; }

		// The timer starts at the first tap and is never reset, so after the first delay a later
		// tap reaches Status on the next frame.
		m_Timer += Time.deltaTime;

		if( m_Timer < 0.25f ){ return; }

		m_Status = m_InnerStatus;
	}
}
