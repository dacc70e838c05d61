/// <summary>
/// Enemy state kinds.
/// </summary>
public enum ACT_ENEMY_STATE
{
	NONE,
	NOW,
}
