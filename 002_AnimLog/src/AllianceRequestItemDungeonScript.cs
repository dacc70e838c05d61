/*
 * Row in the alliance dungeon list: Init shows a dungeon's level, name and coordinates and keeps
 * the entry, so that Tap can hand it back to the owner's callback.
 */
using UnityEngine;

// AllianceRequestItemDungeonScript
[AddComponentMenu("")]
public class AllianceRequestItemDungeonScript : MonoBehaviour
{
  // delegate
  public delegate void Callback(SIM_AllianceManageDungeon.Dungeon data);

  // member
  public SpriteText m_TowerLevel;
  public SystemText_ActiveScript m_TowerName;
  public SpriteText m_TowerLocation;
  //--
  protected SIM_AllianceManageDungeon.Dungeon m_SimData;
  protected Callback                          m_Callback;

  //-- <Function>--
  // process
  public void Init(SIM_AllianceManageDungeon.Dungeon data, Callback callback)
  {
    m_Callback = callback;
    //--
    m_SimData = data;

    m_TowerLevel.Text = data.level.ToString();
    m_TowerName.Text = data.name;
    // For example, lx 12 and ly 34 display as "(12,34)".
    m_TowerLocation.Text = string.Format("({0},{1})",data.lx,data.ly);

  }

  // private
  private void Tap()
  {
    // If no callback is set, a tap does nothing.
    if(m_Callback != null) m_Callback(m_SimData);
  }



}
