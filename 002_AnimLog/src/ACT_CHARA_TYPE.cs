/// <summary>
/// Kind of character: the three kinds of any client, the stage, then the same three for the
/// characters this client itself controls.
/// </summary>
public enum ACT_CHARA_TYPE
{
	NONE,
	PLAYER,				//	プレイヤー
	ENEMY,				//	雑魚敵
	ENEMY_BOSS,			//	ボス
	STAGE,				//	ステージ（ギミック）
	MY_PLAYER,			//	自分のプレイヤー
	MY_ENEMY,			//	自分の雑魚敵
	MY_ENEMY_BOSS,		//	自分のボス
}
