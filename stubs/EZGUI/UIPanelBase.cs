// Stand-in for the EZ GUI toolkit: UIPanelBase, a panel of controls that is brought in (shown) or dismissed (hidden) with its GameObject.
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void BringIn()
	{
		gameObject.SetActive(true);
	}

	public virtual void Dismiss()
	{
		gameObject.SetActive(false);
	}
}
