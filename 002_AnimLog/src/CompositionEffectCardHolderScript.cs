/*
 * Builds the card visuals for composition effects by instantiating front and back card prefabs
 * under slot objects assigned in the Inspector. Each public Setup overload handles one kind of
 * subject: an awake item type, a commander, one monster or an array of monsters. It loads the
 * matching prefabs through ResourceManager and passes each one to a private setupFront or
 * setupBack helper. The helpers instantiate the prefab, parent it to the slot, copy the slot's
 * world position and layer, and configure any card component. Front cards are moved 0.1 units
 * toward negative Z so they sit over the back cards at the same spot.
 */
using UnityEngine;

public class CompositionEffectCardHolderScript : MonoBehaviour
{
    private const string c_FrontCardPrefabName = "CompositionEffect/Prefabs/ef_prefab_monster_card/front_card";
    private const string c_FrontCardCommanderPrefabName = "CompositionEffect/Prefabs/ef_prefab_monster_card/front_card_commander";
	private const string c_FrontCardStigmaPrefabName = "CompositionEffect/Prefabs/ef_prefab_monster_card/front_card_stigma";
    private const string c_BackCardLPrefabName = "CompositionEffect/Prefabs/ef_prefab_monster_card/back_card_l";
    private const string c_BackCardSPrefabName = "CompositionEffect/Prefabs/ef_prefab_monster_card/back_card_s";
    /// <summary>
    /// Slot objects that receive front card instances; slot i holds the front for the i-th subject.
    /// </summary>
    public GameObject[]         m_FrontCardArray;
    /// <summary>
    /// Slot objects that receive back card instances, indexed the same way as the front slots.
    /// </summary>
    public GameObject[]         m_BackCardArray;

    /// <summary>
    /// Places only a front card from the stigma prefab on slot 0, with its look chosen by item
    /// type, and creates no back card. With no front slots it does nothing.
    /// </summary>
    public void Setup(SIM_CommanderAwakeList.AWAKE_ITEM_TYPE type)
	{
        if (m_FrontCardArray.Length > 0)
        {
            Object resource = ResourceManager.Load(c_FrontCardStigmaPrefabName);
            setupFront(type, m_FrontCardArray[0], resource);
        }
    }

    /// <summary>
    /// A commander always gets the small back card and the commander front prefab, both on slot 0.
    /// </summary>
    public void Setup(SIM_Commander commander)
    {
        if (m_FrontCardArray.Length > 0)
        {
            Object back = ResourceManager.Load(c_BackCardSPrefabName);
            setupBack(m_BackCardArray[0], back);

            Object resource = ResourceManager.Load(c_FrontCardCommanderPrefabName);
            setupFront(commander, m_FrontCardArray[0], resource);
        }
    }

    public void Setup(SIM_Monster monster, CardMonsterInitializeScript.Display display)
    {
        if (m_FrontCardArray.Length > 0)
        {
            MonsterDataBase.Monster m = AppGlobal.GetMonster(monster.m_id);
            // Size 0 selects the small back, and any other size value selects the large back.
            Object back = ResourceManager.Load(m.size == 0 ? c_BackCardSPrefabName : c_BackCardLPrefabName);
            setupBack(m_BackCardArray[0], back);

            Object resource = ResourceManager.Load(c_FrontCardPrefabName);
            setupFront(monster, display, m_FrontCardArray[0], resource);
        }
    }

    /// <summary>
    /// Fills as many slots as both the slot arrays and monsterArray allow, and leaves extra
    /// monsters or extra slots untouched. The back and front counts are computed separately. For
    /// example, 3 back slots, 5 front slots and 4 monsters give 3 backs and 4 fronts.
    /// </summary>
    public void Setup(SIM_Monster[] monsterArray, CardMonsterInitializeScript.Display display)
    {
        int cardCount = (m_BackCardArray.Length < monsterArray.Length) ? m_BackCardArray.Length : monsterArray.Length;
        bool[] isLargeArray = new bool[cardCount];
        bool hasLarge = false;
        bool hasSmall = false;
        // The first pass records each monster's size, so each back prefab is loaded at most once
        // and only if some card needs it.
        for (int i = 0; i < cardCount; ++i)
        {
            MonsterDataBase.Monster m = AppGlobal.GetMonster(monsterArray[i].m_id);
            // Here only size 1 counts as large, and every other value uses the small back.
            isLargeArray[i] = (m.size == 1);
            if (isLargeArray[i])
            {
                hasLarge = true;
            }
            else
            {
                hasSmall = true;
            }
        }

        // A variant that no card needs stays null. It is never handed to setupBack, because
        // isLargeArray only selects variants that were loaded.
        Object cardL = hasLarge ? ResourceManager.Load(c_BackCardLPrefabName) : null;
        Object cardS = hasSmall ? ResourceManager.Load(c_BackCardSPrefabName) : null;
        for (int i = 0; i < cardCount; ++i)
        {
            setupBack(m_BackCardArray[i], isLargeArray[i] ? cardL : cardS);
        }

        cardCount = m_FrontCardArray.Length < monsterArray.Length ? m_FrontCardArray.Length : monsterArray.Length;
        // One front prefab is loaded once and instantiated for every card.
        Object resource = ResourceManager.Load(c_FrontCardPrefabName);
        for (int i = 0; i < cardCount; ++i)
        {
            setupFront(monsterArray[i], display, m_FrontCardArray[i], resource);
        }
    }

    /// <summary>
    /// Instantiates the stigma front, calls PlayAnim(0, anim_idx) and pauses at once, so the card
    /// holds still at the point chosen by the item type.
    /// </summary>
    private void setupFront(SIM_CommanderAwakeList.AWAKE_ITEM_TYPE type, GameObject parentGameObject, Object resource)
    {
        GameObject cardFrontGameObject = Instantiate(resource) as GameObject;
		PackedSprite cardFront = cardFrontGameObject.GetComponent<PackedSprite>();
		
		int anim_idx = 0;
		switch (type)
		{
		case SIM_CommanderAwakeList.AWAKE_ITEM_TYPE.C:
		// Unlisted types fall back to index 0, the same as C: C gives 0, UC gives 1, R gives 2 and
		// SR gives 3.
		default:
			anim_idx = 0;
			break;
		case SIM_CommanderAwakeList.AWAKE_ITEM_TYPE.UC:
			anim_idx = 1;
			break;
		case SIM_CommanderAwakeList.AWAKE_ITEM_TYPE.R:
			anim_idx = 2;
			break;
		case SIM_CommanderAwakeList.AWAKE_ITEM_TYPE.SR:
			anim_idx = 3;
			break;
		}
		
		cardFront.PlayAnim(0, anim_idx);
		cardFront.PauseAnim();
		
        // Parenting and then copying the world position places the card exactly on the slot. The
        // Translate moves it 0.1 units along its own negative Z, in front of a back card at the
        // same spot.
        cardFrontGameObject.transform.parent = parentGameObject.transform;
        cardFrontGameObject.transform.position = parentGameObject.transform.position;
        cardFrontGameObject.transform.Translate(0.0f, 0.0f, -0.1f);
		
        // The slot's layer is applied to the whole card hierarchy, so every child renders on the
        // same layer as the slot.
        GameObjectUtility.SetLayerRecursively(cardFrontGameObject.transform, parentGameObject.layer);
	}
	
    private void setupFront(SIM_Commander commander, GameObject parentGameObject, Object resource)
    {
        GameObject cardFrontGameObject = Instantiate(resource) as GameObject;
        CardCommanderInitializeScript cardFront = cardFrontGameObject.GetComponent<CardCommanderInitializeScript>();
        cardFront.Initialize(commander, true);
        cardFrontGameObject.transform.parent = parentGameObject.transform;
        cardFrontGameObject.transform.position = parentGameObject.transform.position;
        cardFrontGameObject.transform.Translate(0.0f, 0.0f, -0.1f);
        GameObjectUtility.SetLayerRecursively(cardFrontGameObject.transform, parentGameObject.layer);
    }
    private void setupFront(SIM_Monster monster, CardMonsterInitializeScript.Display display, GameObject parentGameObject, Object resource)
    {
        GameObject cardFrontGameObject = Instantiate(resource) as GameObject;
        CardMonsterInitializeScript cardFront = cardFrontGameObject.GetComponent<CardMonsterInitializeScript>();
        cardFront.Initialize(monster, display);
        cardFrontGameObject.transform.parent = parentGameObject.transform;
        cardFrontGameObject.transform.position = parentGameObject.transform.position;
        cardFrontGameObject.transform.Translate(0.0f, 0.0f, -0.1f);
        GameObjectUtility.SetLayerRecursively(cardFrontGameObject.transform, parentGameObject.layer);
    }
    /// <summary>
    /// Back cards take the slot's position with no Z offset, so front cards at -0.1 are drawn over
    /// them.
    /// </summary>
    private void setupBack(GameObject parentGameObject, Object resource)
    {
        GameObject cardBackGameObject = Instantiate(resource) as GameObject;
        cardBackGameObject.transform.parent = parentGameObject.transform;
        cardBackGameObject.transform.position = parentGameObject.transform.position;
        GameObjectUtility.SetLayerRecursively(cardBackGameObject.transform, parentGameObject.layer);
    }
}
