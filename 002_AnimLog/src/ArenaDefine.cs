/*
 * Holds the arena mode enum, which mode items turn into icons and titles.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ArenaDefine
{
    public enum Mode
    {
        RANK,
        EVENT,
        FREE,
        TRIAL,
        TRIAL_EVENT,
        RAID,
        NUIGULUMAR_Z,
        DEBRIS_RAID
    }
}
