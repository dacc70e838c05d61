/*
 * Fills one row of the debris dialog with an entry's coordinate, boss and monster names, and
 * level.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Arena/DebrisLevelListItem")]
public class ArenaDebrisLevelListItem : MonoBehaviour
{
    [SerializeField]
    protected SpriteText textCoordinate;
    [SerializeField]
    protected SystemText_Active2Script textBossName;
    [SerializeField]
    protected SystemText_Active2Script textMonsterName;
    [SerializeField]
    protected SpriteText textLevel;

    public void Setup(SIM_Arena.SIM_DebrisInfo _debris_info)
    {
        // Formats the coordinate as "(x, y)"; for example, x 3 and y 7 give "(3, 7)".
        this.textCoordinate.Text = "(" + _debris_info.x + ", " + _debris_info.y + ")";
        this.textBossName.Text = _debris_info.name;
        this.textMonsterName.Text = _debris_info.monster_name;
        string base2 = MLTable.GetString(0x8bc);
        // Replaces the [VALUE_01] placeholder in the localized string with a space plus the level,
        // so level 5 inserts " 5".
        this.textLevel.Text = base2.Replace("[VALUE_01]", " " + _debris_info.level);
    }
}
