/// <summary>
/// Kind of a passive effect (ActPassiveData.type).
/// </summary>
public enum ACT_PSV_TYPE
{
}
