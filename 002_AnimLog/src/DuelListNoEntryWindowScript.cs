/*
 * Confirmation window whose initial text is set from MLTable before the base Awake runs.
 */
using UnityEngine;

[AddComponentMenu("")]
public class DuelListNoEntryWindowScript : PoleGenericWindowScript
{

	// Awake
	public override void Awake()
	{

		// @WordSpace\ArenaML.xlsx を参照のこと
		m_InitialText = MLTable.GetString(378);


		base.Awake();
	}


}
