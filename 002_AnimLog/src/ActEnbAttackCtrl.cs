/// <summary>
/// Attack control of a boss: the result of its last attack choice and the trigger of the attack
/// all players start together.
/// </summary>
public class ActEnbAttackCtrl
{
	public	int		m_result_en		= 0;
	public	int		m_sync_att_trg	= 0;
}
