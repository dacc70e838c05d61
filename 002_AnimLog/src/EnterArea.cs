/// <summary>
/// The data of an area entry reply (CastleBuildAreaSelect.do / AllianceBreakaway.do): the reply
/// carries only its result code, which EnterAreaScript reads, so this holds nothing more.
/// </summary>
public class EnterArea
{
}
