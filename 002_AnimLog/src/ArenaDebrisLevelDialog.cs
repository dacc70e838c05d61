/*
 * Dialog that lists debris entries in a boss scroll list. For each entry it clones a template row
 * and fills the copy. The dialog shows or hides itself, and registers Close as the back-button
 * handler only while it is open.
 */
using System;
using UnityEngine;

[AddComponentMenu("Scripts/Arena/DebrisLevelDialog")]
public class ArenaDebrisLevelDialog : MonoBehaviour
{
    [SerializeField]
    protected GameObject itemBoss;
    [SerializeField]
    protected UIScrollList listBoss;
    [SerializeField]
    protected ArrowSliderScript sliderBoss;

    protected void Awake()
    {
        // The dialog starts hidden, and only Open shows it.
        base.gameObject.SetActive(false);
    }

    public void Close()
    {
        // Delegate equality compares the target and the method, so this new delegate equals the
        // one that Open registered.
        QuitManager.UnregisterBackDelegate(new Action(this.Close));
        base.gameObject.SetActive(false);
    }

    public void Open()
    {
        base.gameObject.SetActive(true);
        QuitManager.RegisterBackDelegate(new Action(this.Close));
    }

    public void Setup(SIM_Arena.SIM_DebrisInfo[] _debris_list)
    {
        // Existing rows are cleared first, so each Setup call replaces the list. A null array
        // leaves the list empty.
        this.listBoss.ClearList(true);
        if (_debris_list != null)
        {
            foreach (SIM_Arena.SIM_DebrisInfo info in _debris_list)
            {
                GameObject item = UnityEngine.Object.Instantiate(this.itemBoss) as GameObject;
                // A row is configured and added only when the clone is a GameObject. The clone is
                // activated because the template itself may be inactive.
                if (item != null)
                {
                    item.SetActive(true);
                    item.GetComponent<ArenaDebrisLevelListItem>().Setup(info);
                    this.listBoss.AddItem(item);
                }
            }
        }
        // The slider is adjusted after every row has been added, even when the list ended up
        // empty.
        this.sliderBoss.AdjustSlider();
    }
}
