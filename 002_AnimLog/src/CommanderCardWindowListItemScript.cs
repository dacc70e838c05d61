/*
 * Fills one row of the commander command list and opens its detail window when tapped. The command
 * and awakening overloads of Set record which entry the row holds. They then choose either the
 * yellow enabled label or a white needs-level or needs-points label, and call the base Set for the
 * number and names. TapDetail opens the content window for whichever entry was recorded.
 */
using UnityEngine;

[AddComponentMenu( "" )]
public class CommanderCardWindowListItemScript : MonoBehaviour
{
    public SpriteText m_TextNumber;
    public SystemText_Active2Script m_TextCommandName;
    public SpriteText m_TextState;

    protected SIM_Commander.Command m_Command = null;
    protected SIM_Commander.Awake m_Awake = null;
	
	
	public void Set( int _index, int _command_id, ref SystemText_Active2Script _name_text )
	{
        // A zero is always prefixed: index 0 shows "01" and index 9 shows "010".
        m_TextNumber.Text = "0" + ( _index + 1 ).ToString();

        CommanderCommandDataBase.Command command = AppGlobal.GetCommanderCommand( _command_id );
        
        m_TextCommandName.Text = command.name;
        
        // The caller's text object, passed by ref, also receives the command name, as well as this
        // row's own label.
        _name_text.Text = command.name;
	}
	
	public void Set( int _index, SIM_Commander.Command _command, int _check_level, ref SystemText_Active2Script _name_text )
	{
		m_Command = _command;
		m_Awake = null;
		
		// A command counts as enabled when its lv is at or below _check_level. For example, with
		// level 7, lv 5 is enabled, while lv 10 is not and puts 10 into [VALUE_01].
		if( _command.lv <= _check_level )
		{
			m_TextState.Text = MLTable.GetString( (ushort)MLTable.ID.COMMANDER_COMMAND_ENABLE_LABEL );
			_name_text.m_TextSprite.SetColor( CommonMenuTextColor.GetColor( CommonMenuTextColor.FONT_COLOR.YELLOW ) );
		}
		else
		{
			string text = MLTable.GetString( (ushort)MLTable.ID.COMMANDER_NEED_LEVEL_LABEL );
			text = text.Replace( "[VALUE_01]", _command.lv.ToString() );
			m_TextState.Text = text;
			_name_text.m_TextSprite.SetColor( CommonMenuTextColor.GetColor( CommonMenuTextColor.FONT_COLOR.WHITE ) );
		}

		Set( _index, _command.id, ref _name_text );
	}
	
	public void Set( int _index, SIM_Commander.Awake _awake, int _check_awake, ref SystemText_Active2Script _name_text )
	{
		// Clearing m_Command makes TapDetail open the awakening, not a command left over from an
		// earlier Set.
		m_Command = null;
		m_Awake = _awake;
		
		if( _awake.awake_point <= _check_awake )
		{
			m_TextState.Text = MLTable.GetString( (ushort)MLTable.ID.COMMANDER_AWAKE_ENABLE_LABEL );
			_name_text.m_TextSprite.SetColor( CommonMenuTextColor.GetColor( CommonMenuTextColor.FONT_COLOR.YELLOW ) );
		}
		else
		{
			string text = MLTable.GetString( (ushort)MLTable.ID.COMMANDER_AWAKE_NEED_POINT_LABEL );
			text = text.Replace( "[VALUE_01]", _awake.awake_point.ToString() );
			m_TextState.Text = text;
			_name_text.m_TextSprite.SetColor( CommonMenuTextColor.GetColor( CommonMenuTextColor.FONT_COLOR.WHITE ) );
		}
		
		Set( _index, _awake.id, ref _name_text );
	}
	
	public void TapDetail()
	{
		// Until a command or awakening Set has run, tapping does nothing.
		if( m_Command != null || m_Awake != null )
		{
			UnityEngine.GameObject go = Instantiate( ResourceManager.Load("SIM/CommanderCardWindow/Prefabs/CommanderCardCommandContentWindowPrefab") ) as UnityEngine.GameObject;
			SceneManager.AppendSceneRoot( go );
			// The window is placed at 0 in x and y, and 5 units lower in z than this row.
			go.transform.position = new Vector3( 0, 0, this.transform.position.z - 5 );

			if( m_Command != null )
			{
				go.GetComponent<CommanderCardCommandContentWindowScript>().OpenWindow( m_Command );
			}
			else
			{
				go.GetComponent<CommanderCardCommandContentWindowScript>().OpenWindow( m_Awake );
			}
		}
	}
}
