/*
 * Recovery cut variant whose heal template is table string 3459 and whose cut-in adds a Hospital
 * action before any heal.
 */
using AnimLog.Script;

namespace AnimLog
{
	public class AnimLogScriptBuilderCutMRecoverScript : AnimLogScriptBuilderCutBaseRecoverScript
	{
		public AnimLogScriptBuilderCutMRecoverScript(AnimLog.Script.Cut cut) : base(cut)
		{
		}

		public override string GetRecoverMessage()
		{
			return MLTable.GetString(3459);
		}

		public override void BuildCutIn()
		{
			AnimLog.Script.Hospital hospital = new AnimLog.Script.Hospital();
			this.m_CurrentCut.m_Actions.Add(hospital);
		}
	}
}
