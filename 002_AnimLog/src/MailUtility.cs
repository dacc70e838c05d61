using System;

public class MailUtility
{
	// Update Mail List
	//
	// @param	List<string> a	
	// @param	List<string> b
	// @retval	List<string> c  result
	//
	public static System.Collections.Generic.List<string> Listup(
		System.Collections.Generic.List<string> a,
		System.Collections.Generic.List<string> b)
	{
		// The result holds each entry of a that is not in b, in a's order, with duplicates
		// dropped. Example: a = [x, y, x, z], b = [z] gives [x, y].
		var c = new System.Collections.Generic.List<string>();

		foreach (var i in a) // Loop through list a
		{
			// Both Contains calls are linear scans, so the cost grows with the product of the list
			// sizes.
			if (!b.Contains(i) && !c.Contains(i)) {
				c.Add(i);
			}
		}

		return c;
	}
}
