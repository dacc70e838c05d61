/*
 * Recovery cut variant whose heal template is table string 3599 and whose cut-in adds an Officer
 * action before any heal.
 */
using AnimLog.Script;

namespace AnimLog
{
	public class AnimLogScriptBuilderCutORecoverScript : AnimLogScriptBuilderCutBaseRecoverScript
	{
		public AnimLogScriptBuilderCutORecoverScript(AnimLog.Script.Cut cut) : base(cut)
		{
		}

		public override string GetRecoverMessage()
		{
			return MLTable.GetString(3599);
		}

		public override void BuildCutIn()
		{
			AnimLog.Script.Officer officer = new AnimLog.Script.Officer();
			this.m_CurrentCut.m_Actions.Add(officer);
		}
	}
}
