/// <summary>
/// Jump attack control of a player: the attack number of the special attack it waits on.
/// </summary>
public class ActJumpAttackCtrl
{
	public	int		m_sp_uniq	= 0;
}
