/// <summary>
/// A forced lock on a character's motion.
/// </summary>
public enum FORCE_LOCK
{
	OFF,
	STOP,
}
