/*
 * On Start, builds a SIM_Commander in code with fixed character, layout, command and level values,
 * then opens a commander card window and a large card sprite for it. Tap builds a second commander
 * with different values and swaps it into the same window through ChangeCommander. Tap therefore
 * depends on Start having stored m_Window.
 */
using UnityEngine;

[AddComponentMenu( "" )]
public class CommanderCardWindowDevelopScript : MonoBehaviour
{
	public GameObject m_OpenWindowPrefab;
	public GameObject m_OpenSpritePrefab;
	
	private CommanderCardWindowScript m_Window;
	private CommanderCardWindowCardSpriteScript	m_Sprite;

	void Start()
	{
		SIM_Commander com = new SIM_Commander();
		com.c_id = 20000100;
		com.name = "ダミー指揮官";
		com.character = new SIM_Commander.Character();
		com.character.beast = 1;
		com.character.cryptid = 1;
		com.character.demihuman = 1;
		com.character.devil = 2;
		com.character.dragon = 2;
		com.character.giant = 2;
		com.character.insect = 2;
		com.character.spirit = 2;
		com.character.undead = 0;
		com.character.unknown = 2;
		com.character.angel = 1;
		com.layouts = new int[]{ 0, 1, 2 };
		com.commands = new SIM_Commander.Command[ 5 ];
		// Five commands share id 100000, with levels 1 to 5 from lv = i + 1.
		for( int i = 0 ; i < 5 ; ++i )
		{
			SIM_Commander.Command command = com.commands[ i ] = new SIM_Commander.Command();
			command.id = 100000;
			command.lv = i + 1;
		}
		com.uniqData = new SIM_Commander.UniqData();
		com.uniqData.u_id = 1;
		com.uniqData.exp = 100;
		com.uniqData.exp_next = 200;
		com.uniqData.level = 3;
		com.uniqData.state = 1;
		
		// The window script is kept in m_Window so Tap can reuse it; the sprite is filled from the
		// same commander.
		GameObject go = Instantiate( m_OpenWindowPrefab ) as GameObject;
		m_Window = go.GetComponent<CommanderCardWindowScript>();
		m_Window.OpenWindow( com, null );

		GameObject go2 = Instantiate( m_OpenSpritePrefab ) as GameObject;
		m_Sprite = go2.GetComponent<CommanderCardWindowCardSpriteScript>();
		m_Sprite.Initialize( com );
	}
	
	private void Tap()
	{
		SIM_Commander com = new SIM_Commander();
		com.c_id = 20000203;
		com.name = "テスト";
		com.character = new SIM_Commander.Character();
		com.character.beast = 2;
		com.character.cryptid = 2;
		com.character.demihuman = 1;
		com.character.devil = 0;
		com.character.dragon = 1;
		com.character.giant = 1;
		com.character.insect = 2;
		com.character.spirit = 2;
		com.character.undead = 0;
		com.layouts = new int[]{ 2, 3, 4, 5 };
		com.commands = new SIM_Commander.Command[ 3 ];
		// Three commands with id 200000 get levels 0, 10 and 20 from lv = i * 10.
		for( int i = 0 ; i < com.commands.Length ; ++i )
		{
			SIM_Commander.Command command = com.commands[ i ] = new SIM_Commander.Command();
			command.id = 200000;
			command.lv = i * 10;
		}
		com.uniqData = new SIM_Commander.UniqData();
		com.uniqData.u_id = 3;
		com.uniqData.exp = 300;
		com.uniqData.exp_next = 600;
		com.uniqData.level = 10;
		com.uniqData.state = 0;

		// ChangeCommander reuses the window opened in Start instead of creating a new one.
		m_Window.ChangeCommander( com );
	}
}
