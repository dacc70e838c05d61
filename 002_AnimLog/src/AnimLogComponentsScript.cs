/*
 * Bundles the playback parts so the application script can reach them through one object. Clear
 * resets the script, director, subtitles and stage before each new playback.
 */
using AnimLog.Script;
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogComponentsScript : MonoBehaviour
{
    public AnimLogStageScript m_Stage;
    public AnimLogDirectorScript m_Director;
    public AnimLogPropertiesScript m_Properties;
    public AnimLogSubtitlesScript m_Subtitles;
    public SystemText_SharedScript m_TextActor;
    public SpriteText m_TextTurn;
    public SystemText_SharedScript m_TextLocation;
    public SystemText_SharedScript m_TextAttack;
    public SystemText_SharedScript m_TextDefense;
    [HideInInspector]
    public AnimLog.Script.Scene m_Script = new AnimLog.Script.Scene();
    /// <summary>
    /// Overwritten by CoStart with at least 10 before the stage is initialised.
    /// </summary>
    public int m_UnitCount = 100;

    public void Clear()
    {
        m_Script.Clear();
        m_Director.Clear();
        m_Subtitles.Clear();
        m_Stage.Clear();
    }
}
