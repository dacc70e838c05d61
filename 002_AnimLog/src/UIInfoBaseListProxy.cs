using UnityEngine;

/// <summary>
/// The base-list tab of the right-hand menu as the menu sees it (UIMenuR.m_BaseListScript): one of
/// the menu's small information windows. The list itself is BaseListScript, which derives from it.
/// </summary>
public class UIInfoBaseListProxy : UIInfoRoot
{
}
