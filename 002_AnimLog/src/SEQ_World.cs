/// <summary>
/// One world (game server world) of the world list, as WorldList and WorldSelect answer it.
/// </summary>
public class SEQ_World
{
	public int world_id = 0;
	public string name = string.Empty;
}
