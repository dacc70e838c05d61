/*
 * Keeps a card linked to another card object so that Revert can undo the link. Link records the
 * target and, when the link is mutual, points the target's own link component back at this object;
 * Revert clears both sides. An optional change callback is told about each change, with false on
 * linking and true on reverting.
 */
using UnityEngine;
using System;

/// <summary>
///  カードに付け、Revertで戻って来れるようにするスクリプト
/// </summary>
public class UnitEditCardLinkScript : MonoBehaviour {
    public GameObject TargetGameObject { get; set; }
    /// <summary>
    /// Mutual flag from the last Link call. Revert reads it to decide whether to clear the target's
    /// back link too.
    /// </summary>
    bool m_Mutual;
    Action<GameObject, bool> m_ChangeDelegate;

    public void SetChangeDelegate(Action<GameObject, bool> del) {
        m_ChangeDelegate = del;
    }
    /// <summary>
    /// 親元に戻る
    /// </summary>
    public void Revert() {
        if(TargetGameObject != null) {
            if(m_ChangeDelegate != null) {
                m_ChangeDelegate(TargetGameObject, true);
            }
            if(m_Mutual) {
                UnitEditCardLinkScript script = TargetGameObject.GetComponent<UnitEditCardLinkScript>();
                script.TargetGameObject = null;
            }
            TargetGameObject = null;
        }
    }
    /// <summary>
    /// 指定のオブジェクトにリンクする
    /// </summary>
    /// <param name='targetGameObject'>
    /// Target game object.
    /// </param>
    /// <param name='mutual'>
    /// 相互リンク(親リンクにも対になるようにリンクさせる)
    /// </param>
    public void Link(GameObject targetGameObject, bool mutual) {
        m_Mutual = mutual;
        if(targetGameObject != null) {
            if(m_ChangeDelegate != null) {
                m_ChangeDelegate(targetGameObject, false);
            }
            if(m_Mutual) {
                UnitEditCardLinkScript script = targetGameObject.GetComponent<UnitEditCardLinkScript>();
                script.TargetGameObject = gameObject;
            }
            TargetGameObject = targetGameObject;
        }
    }
}
