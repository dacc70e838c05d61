using UnityEngine;

/// <summary>
/// One row text of a system-font text area list (ReportTextAreaSystemScript): a
/// SystemText_ActiveScript whose m_Text, m_Color and m_Align the list fills before adding the row,
/// drawn by the manager above it when the list invalidates it.
/// </summary>
public class SystemText_Active_ItemScript : SystemText_ActiveScript
{
}
