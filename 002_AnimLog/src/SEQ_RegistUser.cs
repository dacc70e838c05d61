/// <summary>
/// Holds one user id, which starts at -1 until a value is set.
/// </summary>
public class SEQ_RegistUser
{
	public int user_id = -1;
}
