using UnityEngine;

/// <summary>
/// Lets a list row's button report which row it is: the button calls Tap (by name), which calls
/// unique_delegate with unique_num (an id or an index the list set).
/// </summary>
public class CommonObjectDelegateInt : MonoBehaviour
{
	public delegate void DelegateInt( int num );

	public int unique_num = 0;
	public DelegateInt unique_delegate = null;

	void Start()
	{
		UIButton button = GetComponent<UIButton>();
		if( button != null && button.scriptWithMethodToInvoke == null )
		{
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = "Tap";
		}
	}

	public void Tap()
	{
		if( unique_delegate != null )
		{
			unique_delegate( unique_num );
		}
	}
}
