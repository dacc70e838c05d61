/*
 * UI item for one arena mode. A per-instance table gives each mode an icon frame, an optional
 * label frame and a title string ID. Init stores the mode and its server info, freezes both
 * sprites on the right frames, shows the free battle count only for open modes, and leaves the
 * item unselected. SetSelectState then tints the icon white only when the item is selected and its
 * mode is open, and grey in every other case. The properties read back the mode, the info's
 * message and open flag, and the localized title.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("")]
public class ArenaModeItemScript : MonoBehaviour
{
    public SpriteText m_TextBattleCount;
    public PackedSprite m_IconImage;
    public PackedSprite m_IconLabelImage;
    public GameObject m_BGBattleCount;
    public ArenaDefine.Mode m_Mode;
    public SIM_Arena.SIM_ModeInfo m_ModeInfo;
    /// <summary>
    /// The constructor adds one entry for each of the eight Mode members, so every declared mode
    /// has a setting. Despite the s_ prefix, this is an instance field.
    /// </summary>
    public readonly Dictionary<ArenaDefine.Mode, ModeSetting> s_ModeSettingInfo;

    public ArenaModeItemScript()
    {
        Dictionary<ArenaDefine.Mode, ModeSetting> dictionary = new Dictionary<ArenaDefine.Mode, ModeSetting>();
        dictionary.Add(ArenaDefine.Mode.RANK, new ModeSetting(ICON_FRAME.DUEL, ICON_LABEL_FRAME.RANK, 0x8e5));
        dictionary.Add(ArenaDefine.Mode.EVENT, new ModeSetting(ICON_FRAME.DUEL, ICON_LABEL_FRAME.EVENT, 0x8e6));
        dictionary.Add(ArenaDefine.Mode.FREE, new ModeSetting(ICON_FRAME.DUEL, ICON_LABEL_FRAME.FREE, 0x8e7));
        dictionary.Add(ArenaDefine.Mode.TRIAL, new ModeSetting(ICON_FRAME.TRIAL, ICON_LABEL_FRAME.INVALID, 0x867));
        dictionary.Add(ArenaDefine.Mode.TRIAL_EVENT, new ModeSetting(ICON_FRAME.TRIAL, ICON_LABEL_FRAME.EVENT, 0x867));
        dictionary.Add(ArenaDefine.Mode.RAID, new ModeSetting(ICON_FRAME.RAID, ICON_LABEL_FRAME.INVALID, 0x844));
        dictionary.Add(ArenaDefine.Mode.NUIGULUMAR_Z, new ModeSetting(ICON_FRAME.NUIGULUMAR_Z, ICON_LABEL_FRAME.INVALID, 0x844));
        dictionary.Add(ArenaDefine.Mode.DEBRIS_RAID, new ModeSetting(ICON_FRAME.DEBRIS, ICON_LABEL_FRAME.INVALID, 0x889));
        this.s_ModeSettingInfo = dictionary;
    }

    public bool Init(ArenaDefine.Mode mode, SIM_Arena.SIM_ModeInfo info)
    {
        this.m_Mode = mode;
        this.m_ModeInfo = info;
        // This lookup throws only for a Mode value outside the declared members. The info argument
        // must not be null, because its is_open flag is read below.
        ModeSetting setting = this.s_ModeSettingInfo[this.m_Mode];
        // Plays animation 0 at the frame index from the setting and then pauses it, so the icon
        // stays on one frame. For example, TRIAL uses frame 2.
        this.m_IconImage.PlayAnim(0, (int) setting.m_IconFrame);
        this.m_IconImage.PauseAnim();
        // The label sprite is shown only when the label frame isn't INVALID. For example,
        // TRIAL_EVENT shows the EVENT label, while TRIAL shows no label.
        this.m_IconLabelImage.gameObject.SetActive(setting.m_LabelFrame != ICON_LABEL_FRAME.INVALID);
        if (this.m_IconLabelImage.gameObject.activeSelf)
        {
            this.m_IconLabelImage.PlayAnim(0, (int) setting.m_LabelFrame);
            this.m_IconLabelImage.PauseAnim();
        }
        // For a closed mode, the count background is hidden and the count text is left as it was.
        if (info.is_open)
        {
            this.m_TextBattleCount.Text = info.free_num.ToString();
        }
        else
        {
            this.m_BGBattleCount.SetActive(false);
        }
        // Every item starts unselected, which means its icon is grey.
        this.SetSelectState(false);
        return true;
    }

    public void SetSelectState(bool state)
    {
        Color white = Color.white;
        // Only selected plus open gives white. Unselected, a null info or a closed mode all give
        // grey.
        if (state)
        {
            if ((this.m_ModeInfo != null) && this.m_ModeInfo.is_open)
            {
                white = Color.white;
            }
            else
            {
                white = Color.grey;
            }
        }
        else
        {
            white = Color.grey;
        }
        // Unity's object truth test skips tinting when the sprite is unassigned or destroyed.
        if (this.m_IconImage)
        {
            this.m_IconImage.Color = white;
        }
    }

    public ArenaDefine.Mode Mode
    {
        get
        {
            return this.m_Mode;
        }
    }

    public string Message
    {
        get
        {
            // Message and IsOpen dereference the stored info, so they need Init to have run with
            // non-null info.
            return this.m_ModeInfo.info;
        }
    }

    public bool IsOpen
    {
        get
        {
            return this.m_ModeInfo.is_open;
        }
    }

    public string Title
    {
        get
        {
            // Resolves the mode's title ID through MLTable. RAID and NUIGULUMAR_Z share one ID,
            // and so do TRIAL and TRIAL_EVENT.
            return MLTable.GetString(this.s_ModeSettingInfo[this.m_Mode].m_TitleSymbolID);
        }
    }

    /// <summary>
    /// Groups the icon frame, the label frame and the title string ID for one mode.
    /// </summary>
    public class ModeSetting
    {
        public ArenaModeItemScript.ICON_FRAME m_IconFrame;
        public ArenaModeItemScript.ICON_LABEL_FRAME m_LabelFrame;
        public ushort m_TitleSymbolID;

        public ModeSetting(ArenaModeItemScript.ICON_FRAME _icon_frame, ArenaModeItemScript.ICON_LABEL_FRAME _label_frame, ushort _title_symbol_id)
        {
            this.m_IconFrame = _icon_frame;
            this.m_LabelFrame = _label_frame;
            this.m_TitleSymbolID = _title_symbol_id;
        }
    }

    /// <summary>
    /// Each member's ordinal is cast to int and passed to PlayAnim as the icon's frame index.
    /// </summary>
    public enum ICON_FRAME
    {
        DUEL,
        RAID,
        TRIAL,
        NUIGULUMAR_Z,
        DEBRIS
    }

    /// <summary>
    /// INVALID means "no label": Init hides the label sprite instead of playing a frame.
    /// </summary>
    public enum ICON_LABEL_FRAME
    {
        EVENT,
        FREE,
        RANK,
        INVALID
    }
}
