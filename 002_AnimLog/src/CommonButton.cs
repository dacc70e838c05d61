using UnityEngine;

/// <summary>
/// The game's common button: a UIButton that can show the tutorial arrow pointing at itself.
/// </summary>
public class CommonButton : UIButton
{
	private const string TUTORIAL_ARROW_PATH = "SIM/UI/TutorialArrow";

	private GameObject m_TutorialArrow = null;

	/// <summary>
	/// Shows the tutorial arrow at the top edge of the button, slightly in front of it. The arrow
	/// is made once and follows the button.
	/// </summary>
	public void SetTutorialArrow()
	{
		if (m_TutorialArrow == null)
		{
			m_TutorialArrow = Instantiate(ResourceManager.Load(TUTORIAL_ARROW_PATH)) as GameObject;
			if (m_TutorialArrow == null)
			{
				return;
			}
			m_TutorialArrow.transform.parent = transform;
			m_TutorialArrow.transform.localPosition = new Vector3(0f, height / 2f, -0.1f);
		}
		m_TutorialArrow.SetActive(true);
	}
}
