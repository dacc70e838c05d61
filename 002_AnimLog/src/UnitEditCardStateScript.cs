using UnityEngine;

/// <summary>
///  他のカードに自分のカードを挿入している場合の状態
/// </summary>
public class UnitEditCardStateScript : MonoBehaviour {
    /// <summary>
    /// Starts active; false means this card is linked into another card and is drawn greyed.
    /// </summary>
    bool m_Active = true;

    /// <summary>
    /// Gets a value indicating whether this <see cref="UnitEditCardStateScript"/> is active.
    /// </summary>
    /// <value>
    /// <c>true</c> if active; otherwise, <c>false</c>.
    /// </value>
    public bool Active {
        get {
            return m_Active;
        }
        set {
            m_Active = value;
            UpdateState();
        }
    }

    public void UpdateState() {
        // Inactive children are searched too, so the colour is still set on hidden cards.
        CardColorSetterScript[] cardCollerSetterArray = transform.GetComponentsInChildren<CardColorSetterScript>(true);
        if(cardCollerSetterArray == null || cardCollerSetterArray.Length <= 0) {
            return;
        }
        CardColorSetterScript cardColorSetter = cardCollerSetterArray[0];
        if(cardColorSetter == null) {
            return;
        }
        // Only the first setter found is used; colour mode is on when the card is inactive.
        cardColorSetter.SetColorMode(!m_Active);
    }

    /// <summary>
    /// 設定時にActiveをセットするように
    /// </summary>
    public static void SetActive(GameObject gameObject, bool active) {
        // The object is activated first so the card is visible and its colour setter runs while
        // the state is applied.
        gameObject.SetActive(true);
		UnitEditCardStateScript state = gameObject.GetComponent<UnitEditCardStateScript>();
        state.Active = active;
    }
}
