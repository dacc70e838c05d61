/// <summary>
/// How an AI picks its target.
/// </summary>
public enum ACT_AI_TGT_TYPE
{
}
