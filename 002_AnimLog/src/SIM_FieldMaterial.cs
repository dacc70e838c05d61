/// <summary>
/// Resources a field yields, by field level and variation. The server sends each entry as a
/// positional row [typeID, wood, stone, iron], where typeID is level*1000+vari; AppGlobal turns
/// every row into an Item keyed by its typeID.
/// </summary>
public class SIM_FieldMaterial
{
	public class Item
	{
		public int	typeID;		// level*1000+vari (0 は該当なしの既定値)
		public int	wood;		// 木材
		public int	stone;		// 石材
		public int	iron;		// 鉄

		/// <summary>
		/// The default item: typeID 0 and no resources. AppGlobal stores it under "0" as the
		/// fallback for unknown fields.
		/// </summary>
		public Item()
		{
		}

		/// <summary>
		/// Reads a row [typeID, wood, stone, iron]. Missing trailing values stay 0.
		/// </summary>
		public Item(int[] row)
		{
			if (row == null) return;
			if (row.Length > 0) typeID	= row[0];
			if (row.Length > 1) wood	= row[1];
			if (row.Length > 2) stone	= row[2];
			if (row.Length > 3) iron	= row[3];
		}
	}

	public int[][]	array;
}
