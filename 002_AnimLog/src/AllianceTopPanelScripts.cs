/*
 * Four tab panels for the alliance top screen. On Start, each one asks its parent screen to open
 * its content: the comment panel, or the related list filled with the friendly, enemy or
 * inviolable alliances from AllianceContextScript.s_SIMAlliance.
 */
using UnityEngine;

public class AllianceTopPanelCommentScript : UIPanel {
	[SerializeField] protected AllianceTopAppBaseScript parentScript;

	public override void Start()
	{
		base.Start();
		// The parent is called only when this panel's object is inactive in the hierarchy at
		// Start.
		if (this.gameObject.activeInHierarchy==false) {
			parentScript.CommentPanelOpen();
		}
	}
}

public class AllianceTopPanelFriendshipScript : UIPanel {
	[SerializeField] protected AllianceTopAppBaseScript parentScript;

	public override void Start()
	{
		base.Start();
		if (this.gameObject.activeInHierarchy==false) {
			// s_SIMAlliance must already be loaded here, because it is dereferenced without a null
			// check.
			parentScript.RelatedPanelOpen(AllianceContextScript.s_SIMAlliance.friendly_list);
		}
	}
}

public class AllianceTopPanelOppositionScript : UIPanel {
	[SerializeField] protected AllianceTopAppBaseScript parentScript;

	public override void Start()
	{
		base.Start();
		if (this.gameObject.activeInHierarchy==false) {
			parentScript.RelatedPanelOpen(AllianceContextScript.s_SIMAlliance.enemy_list);
		}
	}
}

public class AllianceTopPanelInviolableScript : UIPanel {
	[SerializeField] protected AllianceTopAppBaseScript parentScript;
	
	public override void Start()
	{
		base.Start();
		if (this.gameObject.activeInHierarchy==false) {
			parentScript.RelatedPanelOpen(AllianceContextScript.s_SIMAlliance.inviolability_list);
		}
	}
}
