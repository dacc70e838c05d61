/*
 * Keeps respawning one instance of a prefab, loaded by name, as a child at the local origin. Awake
 * loads the prefab and can randomise the start wait. Update creates a clone on its first frame and
 * again whenever the countdown drops below zero, and each new clone replaces the previous one.
 * OnDestroy removes the last clone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*==========================================================================*/
/* CLASS                                                                    */
/*==========================================================================*/
/*--------------------------------------------------------------------------*/
public class EffectCtrl : MonoBehaviour
{
   /*==========================================================================*/
   /*  ENUM                                                                    */
   /*==========================================================================*/
   // (none)
   
   /*==========================================================================*/
   /*  CONST                                                                   */
   /*==========================================================================*/
   // (none)
   
   /*==========================================================================*/
   /* VARIABLE                                                                 */
   /*==========================================================================*/
   // public static
   // (none)
   
   // protected static
   // (none)
   
   // public
	public string	m_prefabName = string.Empty;
	/// <summary>
	/// When m_randomStart is set, this becomes the upper bound of a random wait. The wait only
	/// controls when Start resets the countdown.
	/// </summary>
	public float	m_startWaitSeconds;
	public float	m_intervalSeconds;
	
	public bool		m_randomStart = true;
	public GameObject m_masterObject;
   
   // private static
   // (none)
   
   // protected
   protected GameObject	m_cloneObject;
   
   /// <summary>
   /// Countdown in seconds. It keeps its default of 0 until Start's wait ends or Update resets it.
   /// </summary>
   protected float		m_intervalTime;
   protected bool		m_started = false;
   
   // property
   // (none)
   
   /*==========================================================================*/
   /*  FUNCTION                                                                */
   /*==========================================================================*/
   /*--------------------------------------------------------------------------*/
   // private
   private void SetStartWaitSeconds(float sec)
{
	m_startWaitSeconds = sec;
}
   /*--------------------------------------------------------------------------*/
   // private
   private void SetIntervalSeconds(float sec)
{
	m_intervalSeconds = sec;
}
   /*--------------------------------------------------------------------------*/
   // private
   private void SetRandomStart(bool f)
{
	m_randomStart = f;
}
   /*--------------------------------------------------------------------------*/
   // private
   private void createClone()
{
   // Replaces rather than adds, so at most one clone is referenced at a time.
   destroyClone();
   
   if(m_masterObject == null) return;
   
   m_cloneObject = GameObject.Instantiate(m_masterObject) as GameObject;
   m_cloneObject.transform.parent = this.transform;
   m_cloneObject.transform.position = Vector3.zero;
   // This assignment decides the final placement relative to this object, overriding the world
   // position set just before.
   m_cloneObject.transform.localPosition = Vector3.zero;
}
   /*--------------------------------------------------------------------------*/
   // private
   private void destroyClone()
{
   if(m_cloneObject != null)
   {
      Destroy(m_cloneObject);
   }
   m_cloneObject = null;
}
   /*==========================================================================*/
   /*  IMPLEMENT: Unity                                                        */
   /*==========================================================================*/
   /*--------------------------------------------------------------------------*/
   /*! Awake Unity function
   */
   // private
   private void Awake()
{
   //マスターオブジェクトの作成
   m_masterObject = ResourceManager.Load(m_prefabName, typeof(GameObject)) as GameObject;
   
   
   if(m_randomStart)
   {
      // Picks a wait between 1 and the configured value.
      m_startWaitSeconds = UnityEngine.Random.Range(1.0f, m_startWaitSeconds);
   }
   m_started = false;
}
   /*-----------------------------------------------------------------------*/
   /*! Start Unity function
   */
   // private
   private IEnumerator Start()
{
   // After the wait, resets the countdown to a full interval.
   yield return new WaitForSeconds(m_startWaitSeconds);
	m_intervalTime = m_intervalSeconds;
}
   /*--------------------------------------------------------------------------*/
   /*! Update Unity function
   */
   /*--------------------------------------------------------------------------*/
   // private
   private void Update()
{
   // The first frame creates a clone at once. Because m_intervalTime is still 0, the decrement
   // below makes it negative in the same frame when deltaTime is positive, so that clone is
   // replaced and the countdown set to m_intervalSeconds.
   if (!m_started)
   {
      createClone();
      m_started = true;
   }
   
	m_intervalTime -= Time.deltaTime;
	// Example with an interval of 3: the countdown runs from 3 past 0, a new clone replaces the
	// old one, and the countdown returns to 3.
	if( m_intervalTime < 0 )
	{
      createClone();
		m_intervalTime = m_intervalSeconds;
	}
}
   /*--------------------------------------------------------------------------*/
   /*! このオブジェクトが削除される直前に呼ばれる
   */
   // private
   private void OnDestroy()
{
   destroyClone();
}
}
