using UnityEngine;

/// <summary>
/// A tutorial balloon of the action game's UI; SetExit takes it off the screen once its step is done.
/// </summary>
public class ActTutorialFukidashi : MonoBehaviour
{
	public	bool	m_exit = false;		// 終了した

	public void SetExit()
	{
		m_exit = true;
		gameObject.SetActive(false);
	}
}
