/*
 * Row that stores the ruin and a prize callback, fills the shared fields through BaseSet, and
 * passes its ruin to that callback when tapped.
 */
using UnityEngine;

public class RuinCaptureListItemScript : RuinListItemScript
{
    private GetPrizeCallback m_TapExaminationCallback;
	
	public override void Set(SIM_RuinsList.Ruin ruin, GetPrizeCallback examination_dlgt, Callback coord_dlgt)
    {
        if (ruin == null) return;
        m_Ruin = ruin;
        m_TapExaminationCallback = examination_dlgt;

		BaseSet();
    }

    /// <summary>
    /// Does nothing if no prize callback was given.
    /// </summary>
    private void TapExamination()
    {
        if (m_TapExaminationCallback != null)
        {
            m_TapExaminationCallback(m_Ruin);
        }
    }
}
