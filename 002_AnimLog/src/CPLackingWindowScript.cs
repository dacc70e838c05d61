/*
 * Shows a CP amount as plain text in one label.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CPLackingWindowScript : MonoBehaviour {
	public SpriteText	m_CPNumber = null;

	public void Init(int cp)
	{
		// CP数
		m_CPNumber.Text = cp.ToString();
	}
}
