/*
 * Moves a left and a right panel symmetrically about the parent, either to absolute mirrored
 * positions or by an offset from the positions recorded in Awake. It also tints or shows both
 * panels together.
 */
using UnityEngine;

[AddComponentMenu("")]
public class SidePanelScript : MonoBehaviour
{
	public GameObject m_Left;
	public GameObject m_Right;

	protected Vector3 m_OrgPosLeft;
	protected Vector3 m_OrgPosRight;

	void Awake()
	{
		m_OrgPosLeft = m_Left.transform.localPosition;
		m_OrgPosRight = m_Right.transform.localPosition;
	}

	public void SetColor( Color col )
	{
		// GetComponentsInChildren skips inactive children, so hidden sprites keep their old
		// colour.
		SpriteRoot[] Sprites = GetComponentsInChildren<SpriteRoot>();
		for (int i = 0; i < Sprites.Length; i++)
		{
			Sprites[i].SetColor( col );
		}
	}

	public void SetX( float x )
	{
		if (m_Left)
		{
			// This also resets y and z to zero, unlike SetOffsetX, which keeps them from the
			// recorded positions.
			m_Left.transform.localPosition = new Vector3( -x, 0, 0 );
		}
		if (m_Right)
		{
			m_Right.transform.localPosition = new Vector3( x, 0, 0 );
		}
	}

	public void SetOffsetX( float offsetx )
	{
		if (m_Left)
		{
			m_Left.transform.localPosition = m_OrgPosLeft + new Vector3( -offsetx, 0, 0 );
		}
		if (m_Right)
		{
			m_Right.transform.localPosition = m_OrgPosRight + new Vector3( offsetx, 0, 0 );
		}
	}

	public void Show( bool bShow )
	{
		if (m_Left)
		{
			m_Left.gameObject.SetActive( bShow );
		}
		if (m_Right)
		{
			m_Right.gameObject.SetActive( bShow );
		}
	}

	public bool IsShow()
	{
		if (m_Left == null || !m_Left.gameObject.activeInHierarchy )
		{
			return false;
		}

		if (m_Right == null || !m_Right.gameObject.activeInHierarchy)
		{
			return false;
		}

		return true;
	}
}
