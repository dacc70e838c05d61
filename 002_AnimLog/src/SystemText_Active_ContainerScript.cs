using UnityEngine;

/// <summary>
/// A list row made of several column texts; m_Items holds them from left to right, and the list
/// fills them column by column.
/// </summary>
public class SystemText_Active_ContainerScript : MonoBehaviour
{
	public SystemText_Active_ItemScript[] m_Items = new SystemText_Active_ItemScript[0];
}
