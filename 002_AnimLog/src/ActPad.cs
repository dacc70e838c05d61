/// <summary>
/// Buttons of the action game's pad: now (held) and push (pressed this frame), one a button.
/// </summary>
public class ActPad
{
	public const int	BUTTON_MAX = 8;

	public	bool[]	now		= new bool[BUTTON_MAX];
	public	bool[]	push	= new bool[BUTTON_MAX];

	public void ButtonClear()
	{
		for (int i = 0; i < BUTTON_MAX; i++) {
			now[i] = false;
			push[i] = false;
		}
	}
}
