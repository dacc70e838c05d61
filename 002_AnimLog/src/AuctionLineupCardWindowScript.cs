/*
 * Opens a monster detail window and tears everything down when that window reports back.
 * SetInitData instantiates the window under the scene root, fills the init-bonus view and passes
 * Action as the window's callback. Action runs the close delegate, destroys the window and this
 * object, and unloads unused assets.
 */
using UnityEngine;

public class AuctionLineupCardWindowScript : MonoBehaviour
{
	public delegate void Callback();
	
	public Callback DlgtOnClose = null;
	
	public GameObject PrefabMonsterWindow = null;
	protected GameObject WindowInstance = null;
	public MonsterCardInitBonusViewScript m_InitBonus = null;

	// Use this for initialization
	void Start ()
	{
		return;
	}

	public void Action()
	{
		WindowInstance = null;
		TapClose();
	}

	public void SetInitData( SIM_Monster monster )
	{
		WindowInstance = Instantiate( PrefabMonsterWindow ) as GameObject;
		SceneManager.AppendSceneRoot(WindowInstance);
		
		Vector3 position = WindowInstance.transform.position;
		// Keeps the window's own x and y but takes this object's local z.
		position.z = transform.localPosition.z;
		WindowInstance.transform.localPosition = position;
		
		MonsterCardWindowScript monsterCardWindowScript = WindowInstance.GetComponent< MonsterCardWindowScript >();
			
		m_InitBonus.gameObject.SetActive(true);
		m_InitBonus.UpdateViewStatusPoint(monster);
		monsterCardWindowScript.OpenWindow( monster, Action ,m_InitBonus );
	}
	
	private void Finish()
	{
		Destroy( WindowInstance );
		 
		AppGlobal.UnloadUnusedAssets();
		
		Destroy( this.gameObject );
	}
	
	private void TapClose()
	{
		if ( DlgtOnClose != null )
		{
			DlgtOnClose();
		}
		
		Finish();
	}
}
