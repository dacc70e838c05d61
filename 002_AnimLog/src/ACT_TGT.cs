/// <summary>
/// Target of a passive effect (ActPassiveData.tgt).
/// </summary>
public enum ACT_TGT
{
}
