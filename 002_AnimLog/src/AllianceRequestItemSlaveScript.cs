/*
 * Row in the alliance subordinate list: Init fills the index, name, level, member count and
 * coordinates from one entry and stores it, and TapJump passes that stored entry to the jump
 * callback given to Init.
 */
using UnityEngine;

// AllianceRequestItemSlaveScript
[AddComponentMenu("")]
public class AllianceRequestItemSlaveScript : MonoBehaviour
{
  // delegate
  public delegate void Callback(SIM_AllianceManageSlave.Slave data);

  // member
  protected Callback                       m_CallbackJump;
  //--
  protected SIM_AllianceManageSlave.Slave  m_SimData;
  //--
  public SpriteText                       m_TextNo;
  public SystemText_ActiveScript          m_TextAllianceName;
  public SpriteText                       m_TextLevel;
  public SpriteText                       m_TextNumMember;
  public SpriteText                       m_TextLocation;

  //-- <Function>--
  // process
  public void Init(SIM_AllianceManageSlave.Slave data,Callback callbackJump)
  {
    // Before Init runs the callback is null, so TapJump does nothing.
    m_CallbackJump = callbackJump;
    //--
    m_SimData = data;

    m_TextNo.Text = data.idx.ToString();
    m_TextAllianceName.Text = data.name;
    m_TextLevel.Text = data.level.ToString();
    m_TextNumMember.Text = data.member_num.ToString();
    // Shown as "(lx,ly)", matching the dungeon row.
    m_TextLocation.Text = string.Format("({0},{1})",data.lx,data.ly);

  }

  // private
  private void TapJump()
  {
    if(m_CallbackJump != null) m_CallbackJump(m_SimData);
  }



}
