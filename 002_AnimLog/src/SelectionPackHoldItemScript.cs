/*
 * Row in the held-names list; the text from SetInitData is shown only when Start runs, so it must
 * be set before then.
 */
using UnityEngine;

[AddComponentMenu("")]
public class SelectionPackHoldItemScript : MonoBehaviour
{
	public void SetInitData(string text)
	{
		this.m_Text = text;
	}

	private void Start()
	{
		this.m_HoldName.Text = this.m_Text;
	}

	public SystemText_Active2Script m_HoldName;

	protected string m_Text;
}
