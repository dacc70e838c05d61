/*
 * Fills a message window and closes it. Init registers PushOkButton as the back action, replaces
 * each "<BR>" in the message with a newline, and adds one scroll-list row per officer.
 * PushOkButton reverses the back registration and destroys the window.
 */
using System;

using UnityEngine;

public class OfficerFinishWindowScript : MonoBehaviour
{
    public SimpleSpriteSystemFont m_Text;
    public GameObject PrefabItem;
    public UIScrollList ScrollList;
    public SystemText_ActiveManagerScript m_RenderTexture;

    public void Init(SIM_OfficerMessage officer_msg)
    {
        // This push is paired with the unregister-then-pop in PushOkButton, which undoes these two
        // calls in reverse order.
        QuitManager.PushBackDelegate();
        QuitManager.RegisterBackDelegate(new Action(this.PushOkButton));
        string text = officer_msg.msg.Replace("<BR>", "\n");
        this.m_Text.m_Text = text;
        this.m_Text.SetText();
        for (int i = 0; i < officer_msg.officer.Length; i++)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(this.PrefabItem) as GameObject;
            // If instantiation fails, Init returns at once, and this officer and all later ones
            // get no row.
            if (gameObject == null)
            {
                return;
            }
            OfficerFinishWindowItemScript component = gameObject.GetComponent<OfficerFinishWindowItemScript>();
            if (component)
            {
                // Every row shares this window's text manager, and it is assigned before
                // SetInitData writes the name.
                component.m_OfficerName.Manager = this.m_RenderTexture;
                component.SetInitData(officer_msg.officer[i]);
            }
            this.ScrollList.AddItem(gameObject);
        }
    }

    private void PushOkButton()
    {
        QuitManager.UnregisterBackDelegate(new Action(this.PushOkButton));
        QuitManager.PopBackDelegate();
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
