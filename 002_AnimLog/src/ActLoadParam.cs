/// <summary>
/// What the host gives the action game for one run: the players, the tower and floor, the enemy
/// placements of each floor, the tutorial mode and whether it runs without the server.
/// </summary>
public class ActLoadParam
{
	public	int						self_id			= 0;
	public	int						player_count	= 0;
	public	int[]					player_flag		= new int[ActDef.CLIENT_MAX];
	public	ActLoadParamPlayer[]	player			= new ActLoadParamPlayer[ActDef.CLIENT_MAX];
	public	ACT_TOWER				tower_id;
	public	int						start_floor		= 0;
	public	System.DateTime			start_time;
	public	ACT_TUTRIAL_MODE		tutrial_mode	= ACT_TUTRIAL_MODE.NONE;
	public	bool					no_server_mode	= false;
	public	bool					is_sound_off	= false;
	public	bool					is_test_low_memory = false;
	public	ActPlacementData[]		placement		= new ActPlacementData[ActDef.KAISOU_MAX];
	public	ActPlaceEnemy[,,]		place_enemy		= new ActPlaceEnemy[ActDef.KAISOU_MAX, ActDef.PLACE_STAGE_MAX, ActDef.PLACE_ENEMY_MAX];

	public ActLoadParam()
	{
		for (int i = 0; i < player.Length; i++) {
			player[i] = new ActLoadParamPlayer();
		}
	}
}
