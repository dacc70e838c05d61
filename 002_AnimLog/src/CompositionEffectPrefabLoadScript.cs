/*
 * Assembles composition effect scenes by instantiating named prefabs from
 * CompositionEffect/Prefabs/<folder>/ as children of this object. Each public Setup method builds
 * one effect. It loads a base card holder and fills it through CompositionEffectCardHolderScript,
 * loads the material card holder, adds the remaining effect prefabs and picks success or failure
 * variants from its flags. Light and flash children are then scaled to the base card's size, using
 * s_SizeL for a large base and s_SizeS otherwise. Several prefab names end in the material count
 * formatted with two digits, so a matching prefab must exist for each count used.
 */
using UnityEngine;

public class CompositionEffectPrefabLoadScript : MonoBehaviour
{
    /// <summary>
    /// Scale for light objects over a large card: wider on X and shorter on Y.
    /// </summary>
    private static Vector3   s_SizeL = new Vector3(1.5f, 0.8f, 1.0f);
    /// <summary>
    /// Unit scale, used for small cards.
    /// </summary>
    private static Vector3   s_SizeS = new Vector3(1.0f, 1.0f, 1.0f);

    /// <summary>
    /// Builds the skill effect: the base card, one card per material and a success overlay.
    /// greatSuccess picks which overlay variant is loaded, and when levelUp is false the overlay's
    /// skill_lv_01 child is deactivated.
    /// </summary>
    public void SetupSkillUp(SIM_Monster baseMonster, SIM_Monster[] addMonsterArray, bool greatSuccess, bool levelUp)
    {
        // The two-digit count selects the prefabs. For example, 3 materials give "03", which loads
        // compose_kyouka_card_03 and compose_kyouka_03.
        string addMonsterCount = addMonsterArray.Length.ToString("00");
        bool isBaseLarge = false;

        GameObject baseCardGameObject = loadInstantiate("ef_prefab_compose_kyouka", "compose_card");
        CompositionEffectCardHolderScript baseCard = baseCardGameObject.GetComponent<CompositionEffectCardHolderScript>();
        baseCard.Setup(baseMonster, CardMonsterInitializeScript.Display.Skills);

        MonsterDataBase.Monster m = AppGlobal.GetMonster(baseMonster.m_id);
        // Only size 1 counts as large here, and this flag drives every light scaling below.
        isBaseLarge = (m.size == 1);

        GameObject skillGameObject = loadInstantiate("ef_prefab_compose_kyouka", "compose_kyouka_card_" + addMonsterCount);
        CompositionEffectCardHolderScript skill = skillGameObject.GetComponent<CompositionEffectCardHolderScript>();
        // Material cards fill the holder's slots up to the smaller of the slot count and the array
        // length.
        skill.Setup(addMonsterArray, CardMonsterInitializeScript.Display.Skills);
        GameObject prefabTest1 = loadInstantiate("ef_prefab_compose_kyouka", "compose_kyouka_" + addMonsterCount);
        GameObject prefabTest2 = loadInstantiate("ef_prefab_compose_kyouka", "compose_Kyouka_kira_particle");
        GameObject ripple = loadInstantiate("ef_prefab_compose_kyouka", "compose_kyouka_ripple");

        GameObject swamp = loadInstantiate("ef_prefab_compose_kyouka", "compose_kyouka_success");
        GameObject lightNum = null;
        if (greatSuccess)
        {
            lightNum = loadInstantiate("ef_prefab_compose_kyouka", "kyouka_greatsuccess");
        }
        else
        {
            lightNum = loadInstantiate("ef_prefab_compose_kyouka", "kyouka_success");
        }
        // FindChild searches direct children only, and a missing child is skipped rather than
        // raising an error.
        Transform card_light_size = ripple.transform.FindChild("compose_card_light_size");
        if (card_light_size != null)
        {
            card_light_size.localScale = isBaseLarge ? s_SizeL : s_SizeS;
        }
        Transform success_card_light_size = swamp.transform.FindChild("compose_success_card_light_size");
        if (success_card_light_size != null)
        {
            success_card_light_size.localScale = isBaseLarge ? s_SizeL : s_SizeS;
        }
        if (!levelUp)
        {
            // Deactivating skill_lv_01 recursively hides it together with all of its children.
            Transform lv01 = lightNum.transform.FindChild("skill_lv_01");
            if (lv01 != null)
            {
                AppUtil.ForceSetActiveRecursively(lv01.gameObject, false);
            }
        }
    }

    /// <summary>
    /// Builds the effect for a single material monster: the base card, one material card, and the
    /// charge, particle, kidou and ripple prefabs. It then adds a success or failure pair chosen by
    /// success. The light or flash child of that pair is scaled the same way as the charge and
    /// ripple lights.
    /// </summary>
    public void SetupSkillLearn(SIM_Monster baseMonster, SIM_Monster addMonster, bool success)
    {
        bool isBaseLarge = false;

        GameObject baseCardGameObject = loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_card_base");
        CompositionEffectCardHolderScript baseCard = baseCardGameObject.GetComponent<CompositionEffectCardHolderScript>();
        baseCard.Setup(baseMonster, CardMonsterInitializeScript.Display.Skills);

        MonsterDataBase.Monster m = AppGlobal.GetMonster(baseMonster.m_id);
        isBaseLarge = (m.size == 1);

        GameObject addGameObject = loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_card");
        CompositionEffectCardHolderScript add = addGameObject.GetComponent<CompositionEffectCardHolderScript>();
        add.Setup(addMonster, CardMonsterInitializeScript.Display.Skills);

        GameObject charge = loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_charge");
        GameObject prefabTest1 = loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_charge_particle");
        GameObject prefabTest3 = loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_kidou");
        GameObject ripple = loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_ripple");
        if (success)
        {
            GameObject swamp = loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_success");
            GameObject prefab = loadInstantiate("ef_prefab_compose_fuyo", "huyo_success");
            // On success the light child sits one level down, so it takes two FindChild steps, and
            // a missing level at either step skips the scaling.
            Transform fuyo_success = swamp.transform.FindChild("compose_fuyo_success");
            if (fuyo_success != null)
            {
                fuyo_success = fuyo_success.FindChild("compose_success_card_light_size");
                if (fuyo_success != null)
                {
                    fuyo_success.localScale = isBaseLarge ? s_SizeL : s_SizeS;
                }
            }
        }
        else
        {
            GameObject swamp = loadInstantiate("ef_prefab_compose_fuyo", "compose_fuyo_failed");
            GameObject prefab = loadInstantiate("ef_prefab_compose_fuyo", "huyo_failed");
            // On failure the flash child sits directly under the prefab root.
            Transform fuyo_failed = swamp.transform.FindChild("compose_fuyo_card_flash");
            if (fuyo_failed != null)
            {
                fuyo_failed.localScale = isBaseLarge ? s_SizeL : s_SizeS;
            }
        }
        Transform card_light_size = charge.transform.FindChild("compose_card_light_size");
        if (card_light_size != null)
        {
            card_light_size.localScale = isBaseLarge ? s_SizeL : s_SizeS;
        }
        Transform ripple_card_light_size = ripple.transform.FindChild("compose_card_light_size");
        if (ripple_card_light_size != null)
        {
            ripple_card_light_size.localScale = isBaseLarge ? s_SizeL : s_SizeS;
        }
    }

    /// <summary>
    /// Builds the awake effect: a base card with the Awake display, the material cards, and aura
    /// and finish-particle prefabs picked by the two-digit material count. This method has no
    /// success or failure branch.
    /// </summary>
    public void SetupMonsterAwake(SIM_Monster baseMonster, SIM_Monster[] addMonsterArray)
    {
        string addMonsterCount = addMonsterArray.Length.ToString("00");
        bool isBaseLarge = false;

        GameObject baseCardGameObject = loadInstantiate("ef_prefab_compose_kakusei", "compose_kakusei_card_base");
        CompositionEffectCardHolderScript baseCard = baseCardGameObject.GetComponent<CompositionEffectCardHolderScript>();
        baseCard.Setup(baseMonster, CardMonsterInitializeScript.Display.Awake);

        MonsterDataBase.Monster m = AppGlobal.GetMonster(baseMonster.m_id);
        isBaseLarge = (m.size == 1);

        // Unlike the aura and particle names, this name has no underscore before the count. For
        // example, 2 materials load compose_Kakusei02.
        GameObject skillGameObject = loadInstantiate("ef_prefab_compose_kakusei", "compose_Kakusei" + addMonsterCount);
        CompositionEffectCardHolderScript skill = skillGameObject.GetComponent<CompositionEffectCardHolderScript>();
        skill.Setup(addMonsterArray, CardMonsterInitializeScript.Display.Awake);
        GameObject prefabTest1 = loadInstantiate("ef_prefab_compose_kakusei", "compose_kakusei_aura_" + addMonsterCount);
        GameObject prefabTest2 = loadInstantiate("ef_prefab_compose_kakusei", "compose_Kakusei_finish_particle_" + addMonsterCount);
        // The finish light is looked up inside the material card holder instance, not in a
        // separate prefab.
        Transform finish_size = skillGameObject.transform.FindChild("compose_Kakusei_finish");
        if (finish_size != null)
        {
            finish_size.localScale = isBaseLarge ? s_SizeL : s_SizeS;
        }
    }

    /// <summary>
    /// Builds the commander awake effect: a commander base card and a single stigma card whose look
    /// follows the commander's rarity. It then adds ripple and particle prefabs and a success or
    /// failure pair.
    /// </summary>
    public void SetupCommanderAwake(SIM_Commander baseCommander, bool success)
    {
        // Nothing in this method sets this flag, so every scaling below uses s_SizeS.
        bool isBaseLarge = false;

        GameObject baseCardGameObject = loadInstantiate("ef_prefab_compose_kyouka_commander", "compose_card");
        CompositionEffectCardHolderScript baseCard = baseCardGameObject.GetComponent<CompositionEffectCardHolderScript>();
        baseCard.Setup(baseCommander);

        GameObject skillGameObject = loadInstantiate("ef_prefab_compose_kyouka_commander", "compose_kyouka_card_01");
        CompositionEffectCardHolderScript skill = skillGameObject.GetComponent<CompositionEffectCardHolderScript>();
        CommanderDataBase.Commander data = AppGlobal.GetCommander(baseCommander.c_id);
        SIM_CommanderAwakeList.AWAKE_ITEM_TYPE type;
        // Rarity values 0 to 3 map to C, UC, R and SR, and any other value falls back to C. For
        // example, rarity 5 gives C.
        switch (data.rarity)
        {
            case 0:
            default:
                type = SIM_CommanderAwakeList.AWAKE_ITEM_TYPE.C;
                break;
            case 1:
                type = SIM_CommanderAwakeList.AWAKE_ITEM_TYPE.UC;
                break;
            case 2:
                type = SIM_CommanderAwakeList.AWAKE_ITEM_TYPE.R;
                break;
            case 3:
                type = SIM_CommanderAwakeList.AWAKE_ITEM_TYPE.SR;
                break;
        }
        skill.Setup(type);
        GameObject prefabTest1 = loadInstantiate("ef_prefab_compose_kyouka_commander", "compose_kyouka_commander_01");
        GameObject prefabTest3 = loadInstantiate("ef_prefab_compose_kyouka_commander", "compose_Kyouka_kira_particle");
        GameObject ripple = loadInstantiate("ef_prefab_compose_kyouka_commander", "compose_kyouka_ripple");
        if (success)
        {
            GameObject swamp = loadInstantiate("ef_prefab_compose_kyouka_commander", "compose_fuyo_success");
            GameObject prefab = loadInstantiate("ef_prefab_compose_kyouka_commander", "huyo_success");
            Transform fuyo_success = swamp.transform.FindChild("compose_fuyo_success");
            if (fuyo_success != null)
            {
                fuyo_success = fuyo_success.FindChild("compose_success_card_light_size");
                if (fuyo_success != null)
                {
                    fuyo_success.localScale = isBaseLarge ? s_SizeL : s_SizeS;
                }
            }
        }
        else
        {
            GameObject swamp = loadInstantiate("ef_prefab_compose_kyouka_commander", "compose_fuyo_failed");
            GameObject prefab = loadInstantiate("ef_prefab_compose_kyouka_commander", "huyo_failed");
            Transform fuyo_failed = swamp.transform.FindChild("compose_fuyo_card_flash");
            if (fuyo_failed != null)
            {
                fuyo_failed.localScale = isBaseLarge ? s_SizeL : s_SizeS;
            }
        }
        Transform card_light_size = ripple.transform.FindChild("compose_card_light_size");
        if (card_light_size != null)
        {
            card_light_size.localScale = isBaseLarge ? s_SizeL : s_SizeS;
        }
    }

    /// <summary>
    /// Builds the path as CompositionEffect/Prefabs/&lt;folderName&gt;/&lt;resourceName&gt;. For
    /// example, ("ef_prefab_compose_fuyo", "compose_fuyo_ripple") loads
    /// CompositionEffect/Prefabs/ef_prefab_compose_fuyo/compose_fuyo_ripple. Only the parent is
    /// assigned, so the instance keeps its world position from the prefab.
    /// </summary>
    private GameObject loadInstantiate(string folderName, string resourceName)
    {
        Object resource = ResourceManager.Load("CompositionEffect/Prefabs/" + folderName + "/" + resourceName);
        GameObject loadGameObject = Instantiate(resource) as GameObject;
        loadGameObject.transform.parent = this.transform;
        return loadGameObject;
    }
}
