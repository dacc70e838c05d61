using UnityEngine;

/// <summary>
/// Reply of SimPlaybit: only the result code.
/// </summary>
public class SimPlaybitResponse : CIResponse {
	public SimPlaybitResponse() {
		res_code=(int)0; error=string.Empty;
	}
}
