/*
 * Keeps a card texture database in step with a scroll list and re-lays out the list shortly after
 * this object is enabled.
 */
using UnityEngine;
using System.Collections;

public class UnitEditScrollListScript : MonoBehaviour
{
	public ShopUIScrollList m_ScrollList;
	private CardTextureDatabaseScript m_CardTextureDatabaseScript;

	void Update()
	{
		// Looked up by name every frame until it is found, so the database may appear after this
		// object does.
		if (m_CardTextureDatabaseScript == null)
		{
			GameObject tex_database = GameObject.Find("Card Texture Database");
			if (tex_database != null)
			{
				m_CardTextureDatabaseScript = tex_database.GetComponent<CardTextureDatabaseScript>();
			}
		}
		
		// スクロールリスト
		if (m_CardTextureDatabaseScript != null)
		{
			// スクロールリストがスクロールしているかどうか
			m_CardTextureDatabaseScript.SetUpdateMode(!m_ScrollList.IsScrolling);
		}
	}
	
	void OnEnable()
	{
		StartCoroutine(coRefresh());
	}

    //--------------------------------------------------
    // 子階層の sceneobj 切り替え
    //--------------------------------------------------
	void SetActiveRecursively( Transform childTransform, bool bActive)
	{
		// Walks direct children only; grandchildren are not visited.
		for (int i = 0; i < childTransform.GetChildCount(); ++i)
		{
			Transform child = childTransform.GetChild(i);
			if (child == null)
            {
                continue;
            }

			if (!child.gameObject) 
			{
				child.gameObject.SetActive(bActive);
			}
		}
	}

	private IEnumerator coRefresh()
	{
		// The 0.1 second wait runs after OnEnable has returned.
		yield return new WaitForSeconds(0.1f);
		
		Transform target = transform.FindChild("Mover");
		if (target != null)
		{
			// activeInHierarchy is read before the children change, and Mover is then set back to
			// that state. The list is repositioned only if Mover was active.
			bool bActive = target.gameObject.activeInHierarchy;
			SetActiveRecursively(target, false);
			target.gameObject.SetActive(bActive);
			if (bActive)
			{
				m_ScrollList.RepositionItems();
			}
		}
	}
}
