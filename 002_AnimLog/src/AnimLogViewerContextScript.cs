/*
 * Fills the viewer's header texts and builds the playback script. Setup clears components.m_Script
 * and sets up a new SentenceContext for the player side on it. It then lets each command in
 * m_Commands push its step and calls Finish last.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerContextScript : MonoBehaviour
{
	protected AnimLog.SentenceContext m_Context;

	public Report.BTL_SIDE_KIND m_PlayerSide;

	public AnimLogViewerCmdBaseScript[] m_Commands;

	public string m_FieldName = "空き地(0,0)";

	public string m_AttackSideUserName = "ATK";

	public string m_AttackSideAllianceName = "ATK";

	public string m_DefenseSideUserName = "DFC";

	public string m_DefenseSideAllianceName = "DFC";

	public void Setup(AnimLogComponentsScript components)
	{
		components.m_TextLocation.Text = this.m_FieldName;
		// Each side header reads "user(alliance)", which with the default values is "ATK(ATK)".
		components.m_TextAttack.Text = string.Format("{0}({1})", this.m_AttackSideUserName, this.m_AttackSideAllianceName);
		components.m_TextDefense.Text = string.Format("{0}({1})", this.m_DefenseSideUserName, this.m_DefenseSideAllianceName);
		components.m_TextActor.Text = string.Empty;
		components.m_TextTurn.Text = "START UP";
		this.m_Context = new AnimLog.SentenceContext();
		components.m_Script.Clear();
		this.m_Context.Setup(this.m_PlayerSide, components.m_Script);
		// The array order is the order of the script steps, and a null element would throw here.
		for (int i = 0; i < this.m_Commands.Length; i++)
		{
			this.m_Commands[i].PushScript(this.m_Context);
		}
		this.m_Context.Finish();
	}
}
