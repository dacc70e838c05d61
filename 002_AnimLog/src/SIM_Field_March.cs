/// <summary>
/// The marches on the field map, one array for each of the reply's "march" lists.
/// </summary>
public class SIM_Field_March
{
	public SIM_Field_MarchArrow[]	sorties;			// 出撃 ("sortie")
	public SIM_Field_MarchArrow[]	rets;				// 帰還 ("return")
	public SIM_Field_MarchArrow[]	reinforcements;		// 救援 ("reinforcement")
	public SIM_Field_MarchArrow[]	enemies;			// 侵略 ("enemy")
	public SIM_Field_MarchArrow[]	ruins;				// 遺跡 ("ruins")

	public SIM_Field_March()
	{
	}
}
