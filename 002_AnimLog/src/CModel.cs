using UnityEngine;

/// <summary>
/// A model of the action game without motion (a shadow, an item): its object, loaded from the
/// model table, and its renderer.
/// </summary>
public class CModel
{
	public	GameObject		m_mdl		= null;
	public	Renderer		m_renderer	= null;

	//--------------------------------------------------
	//	キャラコントローラーを付けずに読み込む
	public void LoadNoCharaController(ACT_MDL_ID mdl_id)
	{
		Cleanup();
		m_mdl = CModelMotion.Instantiate(mdl_id);
		m_renderer = m_mdl.GetComponentInChildren<Renderer>();
		if (m_renderer == null) {
			m_renderer = m_mdl.AddComponent<Renderer>();
		}
	}

	//--------------------------------------------------
	public bool IsLoadFinish()
	{
		return m_mdl != null;
	}

	//--------------------------------------------------
	public void Cleanup()
	{
		if (m_mdl != null) {
			Object.Destroy(m_mdl);
		}
		m_mdl = null;
		m_renderer = null;
	}
}
