/*
 * Shows one commander's card window, with left and right arrows that step through a list of
 * commanders. OpenWindow records the list and the opened commander's position, creates the window
 * prefab as a child and gives it CloseWindow as its close callback. Each arrow moves the index
 * with wrap-around, changes the commander shown in the same window and refreshes the "n/total"
 * counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitEditCommanderCardWindowScript : MonoBehaviour
{
	public GameObject m_CommanderCardWindowPrefab;

	public SpriteText m_CommanderNumText;

	private CommanderCardWindowScript m_CommanderCardWindowScript;

	private SIM_Commander m_Commander;

	private List<UnitEditCommanderData> m_CommanderDataList;

	private int m_CommanderDataListIndex;

	public void OpenWindow(UnitEditCommanderData commanderData, List<UnitEditCommanderData> commanderDataList)
	{
		m_Commander = commanderData.GetSimCommander();

		m_CommanderDataList = commanderDataList;
		// Matched by unique id. If the commander is not in the list, the index is -1, the counter
		// reads 0/N and a right tap moves to index 0.
		m_CommanderDataListIndex = m_CommanderDataList.FindIndex(_commanderData => _commanderData.GetUniqId() == commanderData.GetUniqId());

		GameObject cardWindowGameObject = Instantiate(m_CommanderCardWindowPrefab) as GameObject;
		cardWindowGameObject.transform.parent = base.transform;
		cardWindowGameObject.transform.position = base.transform.position;

		m_CommanderCardWindowScript = cardWindowGameObject.GetComponent<CommanderCardWindowScript>();
		m_CommanderCardWindowScript.OpenWindow(m_Commander, CloseWindow);

		updateText();
	}

	private void CloseWindow()
	{
		// Destroys this whole object, which also removes the child card window created in
		// OpenWindow.
		Destroy(base.gameObject);
	}

	private void updateText()
	{
		m_CommanderNumText.Text = string.Format("{0}/{1}", (m_CommanderDataListIndex + 1), m_CommanderDataList.Count);
	}

	private void TapArrowLeft()
	{
		m_CommanderDataListIndex--;
		if (m_CommanderDataListIndex < 0)
		{
			m_CommanderDataListIndex = (m_CommanderDataList.Count - 1);
		}

		m_Commander = m_CommanderDataList[m_CommanderDataListIndex].GetSimCommander();
		m_CommanderCardWindowScript.ChangeCommander(m_Commander);

		updateText();
	}

	private void TapArrowRight()
	{
		m_CommanderDataListIndex++;
		if (m_CommanderDataListIndex >= m_CommanderDataList.Count)
		{
			m_CommanderDataListIndex = 0;
		}

		m_Commander = m_CommanderDataList[m_CommanderDataListIndex].GetSimCommander();
		m_CommanderCardWindowScript.ChangeCommander(m_Commander);

		updateText();
	}
}
