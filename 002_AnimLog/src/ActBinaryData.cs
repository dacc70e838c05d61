using UnityEngine;

/// <summary>
/// Base of the action data rows kept as comma-separated text: each row writes its fields with
/// TextWrite and reads them back in the same order with TextRead.
/// </summary>
[System.Serializable]
public abstract class ActBinaryData
{
	public abstract void TextWrite(TextWriter tw);
	public abstract void TextRead(TextReader tr);
}
