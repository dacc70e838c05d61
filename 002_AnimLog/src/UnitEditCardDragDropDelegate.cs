/*
 * Decides what happens when a dragged card is dropped in the unit-edit screen. OnDroppedDelegate
 * reads the FuncSet lists from the holder component on the dragged object and tries card-file
 * targets, then unit targets, then target-card targets; the first handler whose on-screen
 * rectangle contains the drop point and whose form-data delegate returns non-null takes the drop.
 * That handler pauses the dragged button and may open an OK/Cancel window: for cards over 100 HP,
 * or when a commander awake change would push a monster's hc or stamina past its reduced cap. It
 * then calls a DroppedOk_* routine, which either starts a UnitEditUpdater request with
 * DroppedOk/DroppedCancel as callbacks or updates the database directly. DroppedOk ends the drag
 * and destroys the dragged object, while DroppedCancel restarts it so the card returns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UnitEditCardDragDropDelegate
{
    /// <summary>
    /// obj is the dragged button and isUnitCard is passed straight through to each handler. The
    /// holder's three lists must be non-null, because Count is read on each of them. The method
    /// returns as soon as one handler reports true; if no target claims the drop, it does nothing
    /// further.
    /// </summary>
    public static void OnDroppedDelegate( IUIObject obj, bool isUnitCard )
    {
        GameObject targetGameObject = obj.gameObject;
        // The targets are read from the dragged object itself, so each dragged card carries its
        // own copy of the drop targets (see UnitEditCardDragDropDelegateHolderScript.Create).
        UnitEditCardDragDropDelegateHolderScript holderScript =
            targetGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();

        //-------------------------------------.
        // カードファイルへのドロップ.
        if( 0 < holderScript.cardsFileFuncSetList.Count ) {
            // The lists are checked in a fixed order (card file, units, target card), so where
            // rectangles overlap, an earlier list wins. Within a list, the FuncSets are tried in
            // list order.
            foreach( var funcSet in holderScript.cardsFileFuncSetList ) {
                if( onDroppedDelegate_CardsFile( obj, isUnitCard,
                                                 funcSet.CalcDropTargetPositionDelegate, funcSet.GetDroppedFormDataDelegate ) )
                {
                    return;
                }
            }
        }

        //-------------------------------------.
        // ユニットへのドロップ.
        if( 0 < holderScript.unitsFuncSetList.Count ) {
            foreach( var funcSet in holderScript.unitsFuncSetList ) {
                if( onDroppedDelegate_Units( obj, isUnitCard,
                                                 funcSet.CalcDropTargetPositionDelegate, funcSet.GetDroppedFormDataDelegate ) )
                {
                    return;
                }
            }
        }

        //-------------------------------------.
        // ターゲットカードへのドロップ.
        if( 0 < holderScript.targetCardFuncSetList.Count ) {
            foreach( var funcSet in holderScript.targetCardFuncSetList ) {
                if( onDroppedDelegate_TargetCard( obj, isUnitCard,
                                                 funcSet.CalcDropTargetPositionDelegate, funcSet.GetDroppedFormDataDelegate ) )
                {
                    return;
                }
            }
        }
    }
    //----------------------------------

    //--------------------------------------
    private static bool onDroppedDelegate_CardsFile( IUIObject obj, bool isUnitCard,
                                                     Func<Vector3[]> calcDropTargetPositionDelegate,
                                                     Func<Vector3, Vector3[], UnitEditCommonDefine.CardData, UnitEditCommonDefine.UnitFormData> getDroppedFormDataDelegate )
    {
        // The drop point is projected with Camera3D, but the target corners below are projected
        // with Camera2D. This handler and the target-card handler mix the two cameras; the units
        // handler uses Camera3D for both.
        Vector3 pos = UnitEditApplicationScript.Camera3D.WorldToScreenPoint (obj.gameObject.transform.position);
        // The delegate returns world-space corners. Only the first two are used: toppos[0] as the
        // minimum corner and toppos[1] as the maximum in screen space, so the array needs at least
        // two entries.
        Vector3[] tpos = calcDropTargetPositionDelegate();
        var toppos = new Vector3[tpos.Length];
        for( int i = 0; i < tpos.Length; i++ ) {
            toppos[i] = UnitEditApplicationScript.Camera2D.WorldToScreenPoint(tpos[i]);
        }
        // ドロップ位置がドロップ可能かリストターゲットかをチェック.
        if (toppos[0].x <= pos.x && pos.x <= toppos[1].x &&
            toppos[0].y <= pos.y && pos.y <= toppos[1].y)
        {
            // ドロップ位置設定.
            UnitEditCommonDefine.CardData data = UnitEditCommonDefine.CardData.Create(obj.gameObject);
            // The form-data delegate gets the screen drop point, the screen corners and the card's
            // data. A null result means this target refuses the card, so the method returns false
            // and the next FuncSet is tried. For example, with corners (100,50) and (300,200), a
            // drop at (150,120) reaches this call, while a drop at (350,120) returns false without
            // calling it.
            UnitEditCommonDefine.UnitFormData formData = getDroppedFormDataDelegate( pos, toppos, data );

            // ドロップが可能ならSIMを送信.
            if (formData != null) 
            {
                // userData bundles the dragged button, its card data and the target's form data;
                // the same instance is handed to every OK, cancel and updater callback.
                UnitEditCommonDefine.UserData userData =  new UnitEditCommonDefine.UserData();
                userData.droppedObject = obj;
                userData.cardData      = data;
                userData.unitFormData  = formData;

                // ドラッグ&ドロップを強制的に終了させる.
                UnitEditUIButtonScript droppedScript = userData.droppedObject as UnitEditUIButtonScript;
                // The drag is paused before any dialog or request, so the card waits there until
                // DroppedOk or DroppedCancel restarts it. The 'as' cast expects the dragged object
                // to be a UnitEditUIButtonScript.
                droppedScript.Pause();

                // Here retry means "ask the user first". It starts as the target's dropCheck flag.
                // The first check is whether the dropped card itself is over 100 HP (Remove
                // message). Failing that, the check is whether a commander awake change would
                // overflow a monster's hc or stamina (CommanderRemove message, with the wildcard
                // text). If neither applies, retry is cleared and the drop goes through at once.
                bool retry = formData.dropCheck;
                if( retry )
                {
                    if( checkCardInfo( data ) )
                    {
                        // OK runs DroppedOk_CardsFile and Cancel runs DroppedCancel, both on the
                        // same userData, so nothing changes until the user answers.
                        UnitEditApplicationScript.OpenOkCancelWindow(
                            UnitEditCommonDefine.MessageType.Remove, DroppedOk_CardsFile, DroppedCancel, userData);
                    }
                    else
                    {
                        UnitEditCommonDefine.Wildcard wildcard;
                        // wildcard is filled by checkCardInfo with the names and values the
                        // CommanderRemove message shows.
                        if( checkCardInfo( out wildcard, formData.cardDataArray, data, formData.cardDataSub ) )
                        {
                            UnitEditApplicationScript.OpenOkCancelWindow(
                                UnitEditCommonDefine.MessageType.CommanderRemove, DroppedOk_CardsFile, DroppedCancel, userData, wildcard);
                        }
                        else
                        {
                            retry = false;
                        }
                    }
                }

                if( ! retry )
                {
                    // Reached when dropCheck was false or neither check found a reason to warn.
                    DroppedOk_CardsFile( userData );
                }

                // true marks the drop as taken even if a dialog is still open and the user later
                // cancels, so no other target is tried.
                return true;
            }
        }
        // Either the drop point lies outside this target's rectangle or the target returned no
        // form data.
        return false;
    }
    //--------------------------------------
    private static bool onDroppedDelegate_Units( IUIObject obj, bool isUnitCard,
                                              Func<Vector3[]> calcDropTargetPositionDelegate,
                                              Func<Vector3, Vector3[], UnitEditCommonDefine.CardData, UnitEditCommonDefine.UnitFormData> getDroppedFormDataDelegate )
    {
        Vector3 pos = UnitEditApplicationScript.Camera3D.WorldToScreenPoint( obj.gameObject.transform.position );
        Vector3[] tpos = calcDropTargetPositionDelegate( );
        Vector3[] toppos = new Vector3[ tpos.Length ];
        for( int i = 0; i < tpos.Length; i++ )
        {
            // Unlike the other two handlers, unit targets are projected through Camera3D, the same
            // camera as the drop point.
            toppos[i] = UnitEditApplicationScript.Camera3D.WorldToScreenPoint( tpos[i] );
        }

        // ドロップ位置がドロップ可能かリストターゲットかをチェック.
        if ( toppos[0].x <= pos.x && pos.x <= toppos[1].x &&
             toppos[0].y <= pos.y && pos.y <= toppos[1].y )
        {
            // ドロップ位置設定.
            UnitEditCommonDefine.CardData data = UnitEditCommonDefine.CardData.Create( obj.gameObject );
            UnitEditCommonDefine.UnitFormData formData = getDroppedFormDataDelegate( pos, toppos, data );

            // ドロップが可能ならSIMを送信.
            if ( formData != null )
            {
                UnitEditCommonDefine.UserData userData = new UnitEditCommonDefine.UserData( );
                userData.droppedObject = obj;
                userData.cardData      = data;
                userData.unitFormData  = formData;

                // ドラッグ&ドロップを強制的に終了させる.
                UnitEditUIButtonScript script = userData.droppedObject as UnitEditUIButtonScript;
                // Paused for the same reason as in the card-file handler: the dialog or updater
                // callback will restart or destroy it.
                script.Pause( );

                // The Replace warning only applies to non-unit cards whose target has dropCheck
                // set and where some card already in the slot (cardDataArray) is over 100 HP.
                // Every other case falls to the else branch, which runs the awake-overflow check
                // whatever dropCheck is.
                if( ! isUnitCard
                    && formData.dropCheck
                    && checkCardInfo( formData.cardDataArray ) )
                {
                    UnitEditApplicationScript.OpenOkCancelWindow(
                        UnitEditCommonDefine.MessageType.Replace, DroppedOk_Units, DroppedCancel, userData);
                }
                else
                {
                    UnitEditCommonDefine.Wildcard wildcard;
                    // When the new card is a commander, this compares it with the commander in
                    // cardDataArray[0]. When it is a monster, it compares the commanders of the
                    // new and old units, falling back to cardDataSub when the slot is empty.
                    if( checkCardInfo( out wildcard, formData.cardDataArray, data, formData.cardDataSub ) )
                    {
                        UnitEditApplicationScript.OpenOkCancelWindow(
                            UnitEditCommonDefine.MessageType.CommanderReplace, DroppedOk_Units, DroppedCancel, userData, wildcard);
                    }
                    else
                    {
                        // No warning applies, so the unit set request starts at once.
                        DroppedOk_Units( userData );
                    }
                }
                return true;
            }
        }
        return false;
    }
    //--------------------------------------
    private static bool onDroppedDelegate_TargetCard( IUIObject obj, bool isUnitCard,
                                                      Func<Vector3[]> calcDropTargetPositionDelegate,
                                                      Func<Vector3, Vector3[], UnitEditCommonDefine.CardData, UnitEditCommonDefine.UnitFormData> getDroppedFormDataDelegate )
    {
        // Target-card drops never ask for confirmation: once the target accepts the card,
        // DroppedOk_TargetCard runs straight away.
        Vector3 pos = UnitEditApplicationScript.Camera3D.WorldToScreenPoint(obj.gameObject.transform.position);
        Vector3[] tpos = calcDropTargetPositionDelegate( );
        var toppos = new Vector3[tpos.Length];
        for( int i = 0; i < tpos.Length; i++ ) {
            toppos[i] = UnitEditApplicationScript.Camera2D.WorldToScreenPoint(tpos[i]);
        }
        // ドロップ位置がドロップ可能かリストターゲットかをチェック.
        if ( toppos[0].x <= pos.x && pos.x <= toppos[1].x &&
             toppos[0].y <= pos.y && pos.y <= toppos[1].y)
        {
            // ドロップ位置設定.
            UnitEditCommonDefine.CardData data = UnitEditCommonDefine.CardData.Create(obj.gameObject);
            UnitEditCommonDefine.UnitFormData formData = getDroppedFormDataDelegate( pos, toppos, data );

            // ドロップが可能ならSIMを送信.
            if ( formData != null )
            {
                UnitEditCommonDefine.UserData userData = new UnitEditCommonDefine.UserData( );
                userData.droppedObject = obj;
                userData.cardData = data;
                userData.unitFormData = formData;

                // ドラッグ&ドロップを強制的に終了させる.
                UnitEditUIButtonScript script = userData.droppedObject as UnitEditUIButtonScript;
                script.Pause();

                // Any refusal for monster-awake material happens inside DroppedOk_TargetCard
                // through ChkAwakeAdd, which cancels the drop rather than returning false here.
                DroppedOk_TargetCard( userData );
                return true;
            }
        }
        return false;
    }

    //--------------------------------------
    private static bool checkCardInfo( UnitEditCommonDefine.CardData cardData )
    {
        if( cardData != null )
        {
            if( cardData.MonsterData != null )
            {
                if( cardData.MonsterData.GetHP() > 100 )
                {
                    return true;
                }
            }
        }

        return false;
    }
    //--------------------------------------
    private static bool checkCardInfo( UnitEditCommonDefine.CardData[] cardDataArray )
    {
        // Returns true as soon as any element passes the single-card check; an empty array gives
        // false. Null elements are handled by the single-card overload.
        if( cardDataArray.Length > 0 )
        {
            foreach( var cardData in cardDataArray )
            {
                if( checkCardInfo( cardData ) )
                {
                    return true;
                }
            }
        }

        return false;
    }
    //--------------------------------------
    private static bool checkCardInfo( out UnitEditCommonDefine.Wildcard _check_info,
                                       UnitEditCommonDefine.CardData[] _old_card_datas,
                                       UnitEditCommonDefine.CardData _new_card_data,
                                       UnitEditCommonDefine.CardData _sub_card_data )
    {
        // Assigned first so the out parameter is set on every return path, including the early
        // false ones.
        _check_info = new UnitEditCommonDefine.Wildcard();

        if( _new_card_data != null )
        {
            SIM_MonsterUnit newUnit = null;
            SIM_MonsterUnit oldUnit = null;
            SIM_Monster newMonster = null;
            SIM_Monster oldMonster = null;
            SIM_Commander newCommander = null;
            SIM_Commander oldCommander = null;

            if(     _new_card_data.CommanderData != null )
            {
                // Commander card: the new unit and commander come from the dropped card. The old
                // ones come from the first old card, which is read as a commander card. retry is
                // set so the caller knows it is a commander case.
                newUnit = _new_card_data.CommanderData.GetUnit();
                newCommander = _new_card_data.CommanderData.GetSimCommander();

                if( _old_card_datas != null )
                {
                    if( _old_card_datas.Length > 0 )
                    {
                        if( _old_card_datas[0] != null )
                        {
                            oldCommander = _old_card_datas[0].CommanderData.GetSimCommander();
                            oldUnit      = _old_card_datas[0].CommanderData.GetUnit();
                        }
                    }
                }

                _check_info.monsterName1 = newCommander.name;
                _check_info.retry        = true;
            }
            else if( _new_card_data.MonsterData != null )
            {
                if( _old_card_datas != null )
                {
                    if( _old_card_datas.Length > 0 )
                    {
                        // Monster card: this path is followed only when there is a non-empty old
                        // array and the new card belongs to a unit. The old commander is looked up
                        // through the old monster's unit, or taken from the sub card's commander
                        // when the slot is empty.
                        newUnit = _new_card_data.MonsterData.getUnit();
                        if( newUnit != null )
                        {
                            if( _old_card_datas[0] != null )
                            {
                                oldUnit      = _old_card_datas[0].MonsterData.getUnit();
                                oldCommander = UnitEditApplicationScript.DataBase.GetCommander( oldUnit.commander.uniq_id );
                                oldMonster   = _old_card_datas[0].MonsterData.GetSimMonster();
                            }
                            else if( _sub_card_data != null && _sub_card_data.CommanderData != null )
                            {
                                oldUnit      = _sub_card_data.CommanderData.GetUnit();
                                oldCommander = _sub_card_data.CommanderData.GetSimCommander();
                            }

                            if( oldCommander != null )
                            {
                                // newCommander is looked up only when an old commander was found,
                                // so a monster drop with no old commander skips the overflow check
                                // and returns false.
                                newCommander = UnitEditApplicationScript.DataBase.GetCommander( newUnit.commander.uniq_id );

                                newMonster = _new_card_data.MonsterData.GetSimMonster();
                                MonsterDataBase.Monster monsterBaseData = AppGlobal.GetMonster(_new_card_data.MonsterData.GetMonsterId());
                                _check_info.monsterName1 = monsterBaseData.name;
                                _check_info.retry        = false;
                            }
                        }
                    }
                }
            }

            // newCommanderが nullの場合がある.
            if( newCommander != null )
            {
                // Three cases choose the totals and which unit or monster is affected. With no old
                // commander, the new commander's full awake_hc and awake_stamina apply to the new
                // side. Otherwise the difference between the higher-awake and lower-awake
                // commander is used, applied to the side with the higher awake. For example, new
                // awake 3 with awake_hc 30 against old awake 2 with awake_hc 10 gives hc_total 20
                // on the new side. Equal awake leaves both totals at 0.
                int   hc_total      = 0;
                int   stamina_total = 0;
                SIM_MonsterUnit   targetUnit    = null;
                SIM_Monster       targetMonster = null;

                if( oldCommander == null )
                {
                    hc_total      = newCommander.uniqData.awake_hc;
                    stamina_total = newCommander.uniqData.awake_stamina;
                    targetUnit    = newUnit;
                    targetMonster = newMonster;
                }
                else if( newCommander.uniqData.awake > oldCommander.uniqData.awake )
                {
                    hc_total      = newCommander.uniqData.awake_hc      - oldCommander.uniqData.awake_hc;
                    stamina_total = newCommander.uniqData.awake_stamina - oldCommander.uniqData.awake_stamina;
                    targetUnit    = newUnit;
                    targetMonster = newMonster;
                }
                else if( oldCommander.uniqData.awake > newCommander.uniqData.awake )
                {
                    hc_total      = oldCommander.uniqData.awake_hc      - newCommander.uniqData.awake_hc;
                    stamina_total = oldCommander.uniqData.awake_stamina - newCommander.uniqData.awake_stamina;
                    targetUnit    = oldUnit;
                    targetMonster = oldMonster;
                }

                // Zero or negative totals mean no cap is lowered, so the method falls through and
                // returns false.
                if( hc_total > 0 || stamina_total > 0 )
                {
                    bool hc_over      = false;
                    bool stamina_over = false;

                    // 種族値の変化によるパラメータ変動.
                    if( targetMonster != null && _new_card_data.MonsterData != null )
                    {
                        // Monster case: the monster is over when its current value exceeds the cap
                        // minus the total. For example, hc_max 100 with hc_total 20 gives a limit
                        // of 80, so hc 85 sets hc_over.
                        if( targetMonster.uniqData.hc_max - hc_total < targetMonster.uniqData.hc ) {
                            hc_over = true;
                        }
                        if( targetMonster.uniqData.stamina_max - stamina_total < targetMonster.uniqData.stamina ) {
                            stamina_over = true;
                        }
                    }
                    // 覚醒によるパラメータ変動.
                    else if( targetUnit != null && _new_card_data.CommanderData != null )
                    {
                        // Commander case: targetMonster stays null, so every occupied slot
                        // (uniq_id above 0) of the target unit is checked, last to first. Any
                        // single monster over the limit sets the flag.
                        for( int i = targetUnit.monsters.Length-1; i >= 0 ; --i )
                        {
                            SIM_MonsterUnit.Monster boardMonster = targetUnit.monsters[i];
                            if( boardMonster.uniq_id > 0 )
                            {
                                SIM_Monster monster = UnitEditApplicationScript.DataBase.GetMonsterData( new UnitEditCommonDefine.UnitEditUniqId( boardMonster.uniq_id ) );
                                if( monster != null )
                                {
                                    if( monster.uniqData.hc_max - hc_total < monster.uniqData.hc ) {
                                        hc_over = true;
                                    }
                                    if( monster.uniqData.stamina_max - stamina_total < monster.uniqData.stamina ) {
                                        stamina_over = true;
                                    }
                                }
                            }
                        }
                    }

                    //-----------------------------
                    if( hc_over )
                    {
                        if( targetMonster != null && targetMonster.create != null )
                        {
                            // value3 is the reduced hc cap, but no more than the current hc plus
                            // create.num. For example, with hc_max 100, hc_total 20, hc 85 and
                            // create.num 3: a is 80 and b is 88, so "80" is stored. In the
                            // commander case targetMonster is null, so value3 is left unset.
                            int a = targetMonster.uniqData.hc_max - hc_total;
                            int b = targetMonster.uniqData.hc + targetMonster.create.num;
                            if( a > b )
                            {
                                a = b;
                            }
                            _check_info.value3 = a.ToString();
                        }

                        if( stamina_over )
                        {
                            // value1 records which limits overflowed: "b" for both, "a" for hc
                            // only (see below), "c" for stamina only.
                            _check_info.value1 = "b";

                            if( targetMonster != null )
                            {
                                int a = (int)targetMonster.uniqData.stamina_max - stamina_total;
                                // When both overflowed, the reduced stamina cap goes to value4,
                                // because value3 already holds the hc limit.
                                _check_info.value4 = a.ToString();
                            }
                        }
                        else 
                        {
                            _check_info.value1 = "a";
                        }
                    }
                    else if( stamina_over )
                    {
                        _check_info.value1 = "c";
                        if( targetMonster != null )
                        {
                            int a = (int)targetMonster.uniqData.stamina_max - stamina_total;
                            // With only stamina over, the reduced stamina cap goes to value3
                            // instead.
                            _check_info.value3 = a.ToString();
                        }
                    }

                    //-----------------------------
                    if( targetUnit != null )
                    {
                        // value2 is the one-based deck number, so deck_idx 0 is shown as "1".
                        _check_info.value2 = (targetUnit.deck_idx+1).ToString();
                    }
                    if( targetMonster != null )
                    {
                        MonsterDataBase.Monster monsterBaseData = AppGlobal.GetMonster(targetMonster.m_id);
                        _check_info.monsterName2 = monsterBaseData.name;
                    }

                    // The wildcard fields are filled before this check, but the caller only shows
                    // the dialog when this returns true.
                    return hc_over || stamina_over;
                }
            }
        }

        return false;
    }

    //--------------------------------------
    private static void DroppedOk_CardsFile( UnitEditCommonDefine.UserData userData )
    {
        // Dispatches on the target's networkType. Unit targets start a clear request through
        // UnitEditUpdater, which will call DroppedOk or DroppedCancel. The skill and awake types
        // finish locally: DroppedOk first, then a database update. A base card resets the base
        // monster and moves to the card's monster page; any other card is removed from the
        // matching list. For a type not listed, no case runs.
        switch( userData.unitFormData.networkType )
        {
        //-------------------------------------
        case UnitEditCommonDefine.NetworkType.Unit:
            if( userData.unitFormData.isMonster )
            {
                // isMonster selects a monster-unit clear; otherwise a commander-unit clear runs.
                // The first null argument is passed unchanged to the updater.
                new UnitEditUpdater.MonsterUnitClear(
                    null, DroppedOk, DroppedCancel, userData );
            }
            else
            {
                new UnitEditUpdater.CommanderUnitClear(
                    null, DroppedOk, DroppedCancel, userData );
            }
            break;
        //-------------------------------------
        case UnitEditCommonDefine.NetworkType.SkillUp:
            if( userData.unitFormData.isBase )
            {
                // DroppedOk destroys the dragged object before the database calls, but
                // userData.cardData is already stored, so GetUniqId still reads the card's data.
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_ResetBaseMonster();
                UnitEditApplicationScript.UpdateDataBase_SetMonsterPage( userData.cardData.GetUniqId() );
            }
            else
            {
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_DeleteSkillUpList( userData );
            }
            break;
        //-------------------------------------
        case UnitEditCommonDefine.NetworkType.SkillUp_Present:
            if( userData.unitFormData.isBase )
            {
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_ResetBaseMonster();
                UnitEditApplicationScript.UpdateDataBase_SetMonsterPage( userData.cardData.GetUniqId() );
            }
            else
            {
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_DeleteSkillUpPresentList( userData );
            }
            break;
        //-------------------------------------
        case UnitEditCommonDefine.NetworkType.SkillLearn:
            if( userData.unitFormData.isBase ){
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_ResetBaseMonster();
                UnitEditApplicationScript.UpdateDataBase_SetMonsterPage( userData.cardData.GetUniqId() );
            }
            else
            {
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_DeleteSkillLearnList( userData );
            }
            break;
        //-------------------------------------
        case UnitEditCommonDefine.NetworkType.MonsterAwake:
            if ( userData.unitFormData.isBase )
            {
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_ResetBaseMonster();
                UnitEditApplicationScript.UpdateDataBase_SetMonsterPage( userData.cardData.GetUniqId() );
            }
            else
            {
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_DeleteMonsterAwakeList( userData );
            }
            break;
        //-------------------------------------
        case UnitEditCommonDefine.NetworkType.MonsterAwake_Present:
            if (userData.unitFormData.isBase) {
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_ResetBaseMonster();
                UnitEditApplicationScript.UpdateDataBase_SetMonsterPage( userData.cardData.GetUniqId() );
            } else {
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_DeleteMonsterAwakePresentList( userData );
            }
            break;
        //-------------------------------------
        case UnitEditCommonDefine.NetworkType.CommanderAwake:
            // Commander-awake drops only need the drag ended and the dragged object removed; no
            // database list is touched here.
            DroppedOk( userData );
            break;
        default: break;
        }
    }

    //--------------------------------------
    private static void DroppedOk_Units( UnitEditCommonDefine.UserData userData )
    {
        // Starts a set request for the unit slot. The updater calls DroppedOk on success and
        // DroppedCancel otherwise, so the card stays paused until then.
        if ( userData.unitFormData.isMonster )
        {
            new UnitEditUpdater.MonsterUnitSet(
                null, DroppedOk, DroppedCancel, userData );
        }
        else
        {
            new UnitEditUpdater.CommanderUnitSet(
                null, DroppedOk, DroppedCancel, userData );
        }
    }

    //--------------------------------------
    private static bool ChkAwakeAdd( UnitEditCommonDefine.UserData userData )
    {
        // Checks material monsters before adding them to an awake list. It returns false (and has
        // already shown an error window) when the base has orb_type 2 with more than one material,
        // or when more than one material has a non-zero variation. An exp total above the maximum
        // only shows an information bar; the add still goes ahead.
        SIM_Monster baseMonsterData = UnitEditApplicationScript.DataBase.GetMonsterData( userData.unitFormData.baseMonsterUniqId );
        // 一応ベースモンスター情報の存在チェック(存在して無ければput時にエラーが出るので)
        if (baseMonsterData == null)
        {
            return true;
        }

        System.Collections.Generic.List<SIM_Monster> addMonsterDataList =
            UnitEditApplicationScript.DataBase.GetMonsterDataList( userData.unitFormData.addMonsterUniqIdArray );

        MonsterDataBase.Monster monster = AppGlobal.GetMonster(baseMonsterData.m_id);

		// エボルグ例外
        if( monster.orb_type == 2 && userData.unitFormData.addMonsterUniqIdArray.Length > 1 )
        {
            // Uses the count of uniq ids in addMonsterUniqIdArray, not the count of monsters found
            // in the database.
            UnitEditApplicationScript.OpenOkWindow( UnitEditCommonDefine.MessageType.MonsterAwakeErrorOver, null );
            return false;
        }

        // variation例外
        int variation = 0;
        // Counts the materials with a non-zero variation; one is allowed, two or more are refused.
        for( int i = 0; i < addMonsterDataList.Count; ++ i )
        {
            MonsterDataBase.Monster one = AppGlobal.GetMonster(addMonsterDataList[i].m_id);
            if( one.variation != 0 )
            {
                variation++;
            }
        }
        if( variation > 1 )
        {
            UnitEditApplicationScript.OpenOkWindow( UnitEditCommonDefine.MessageType.MonsterAwakeErrorVariation, null );
            return false;
        }


        // Total awake exp is the base monster's current awake_exp plus each material's add_exp.
        // For example, 900 plus 60 plus 70 gives 1030, which exceeds a maximum of 1000 and shows
        // the bar, but the method still returns true.
        int addExp = baseMonsterData.uniqData.awake_exp;
        for( int i = 0; i < addMonsterDataList.Count; ++ i )
        {
            addExp += addMonsterDataList[i].awake.add_exp;
        }
        if( addExp > UnitEditApplicationScript.DataBase.GetMaxAwakeExp() )
        {
            // Shows the message from MLTable entry 588 as a non-blocking information bar.
            UnitEditApplicationScript.OpenInformationBar( MLTable.GetString(    588          ) );
        }

        return true;
    }

    //--------------------------------------
    private static void DroppedOk_TargetCard( UnitEditCommonDefine.UserData userData )
    {
        // A base card starts a list request through UnitEditUpdater; the present variants also
        // pass the form's page. Other cards finish locally: DroppedOk, then append to the matching
        // list. For awake lists, ChkAwakeAdd must pass first, otherwise DroppedCancel returns the
        // card.
        switch( userData.unitFormData.networkType )
        {
        case UnitEditCommonDefine.NetworkType.SkillUp:
            if( userData.unitFormData.isBase )
            {
                new UnitEditUpdater.SkillUpList(
                    null, DroppedOk, DroppedCancel, userData );
            }
            else
            {
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_AppendSkillUpList( userData );
            }
            break;
        //-------------------------------------
        case UnitEditCommonDefine.NetworkType.SkillUp_Present:
            if( userData.unitFormData.isBase )
            {
                new UnitEditUpdater.SkillUpPresentList( null, DroppedOk, DroppedCancel, userData
                                                        , userData.unitFormData.page );
            }
            else
            {
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_AppendSkillUpPresentList( userData );
            }
            break;
        //-------------------------------------
        case UnitEditCommonDefine.NetworkType.SkillLearn:
            if( userData.unitFormData.isBase ){
                new UnitEditUpdater.SkillLearnList(
                    null, DroppedOk, DroppedCancel, userData );
            }
            else
            {
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_AppendSkillLearnList( userData );
            }
            break;
        //-------------------------------------
        case UnitEditCommonDefine.NetworkType.MonsterAwake:
            if( userData.unitFormData.isBase )
            {
                new UnitEditUpdater.MonsterAwakeList( null, DroppedOk, DroppedCancel, userData );
            }
            else if ( ChkAwakeAdd( userData ) )
            {
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_AppendMonsterAwakeList( userData );
            }
            else
            {
                // ChkAwakeAdd has already shown the error window; cancelling restarts the paused
                // card so it returns.
                DroppedCancel( userData );
            }
            break;
        //-------------------------------------
        case UnitEditCommonDefine.NetworkType.MonsterAwake_Present:
            if (userData.unitFormData.isBase) {
                new UnitEditUpdater.MonsterAwakePresentList( null, DroppedOk, DroppedCancel, userData,
                                                        userData.unitFormData.page );
            }
            else if ( ChkAwakeAdd( userData ) )
            {
                DroppedOk( userData );
                UnitEditApplicationScript.UpdateDataBase_AppendMonsterAwakePresentList( userData );
            }
            else
            {
                DroppedCancel( userData );
            }
            break;
        //-------------------------------------
        case UnitEditCommonDefine.NetworkType.CommanderAwake:
            // As in the card-file case, a commander-awake drop only ends and removes the dragged
            // object.
            DroppedOk( userData );
            break;
        default: break;
        }
    }

    //--------------------------------------
    private static void DroppedOk( UnitEditCommonDefine.UserData userData )
    {
        // カードの削除.
        userData.droppedObject.DropHandled = true;

        // ドラッグ終了.
        UnitEditUIButtonScript script = userData.droppedObject as UnitEditUIButtonScript;
        // Restart(false) resumes the paused drag, with the false argument presumably meaning the
        // card should not go back, before the dragged object is destroyed.
        script.Restart(false);

        // 選択したボタンを削除.
        GameObject.Destroy(userData.droppedObject.gameObject);
    }
    //--------------------------------------
    private static void DroppedCancel( UnitEditCommonDefine.UserData userData )
    {
        // カードを元に戻す.
        UnitEditUIButtonScript script = userData.droppedObject as UnitEditUIButtonScript;
        // Restart(true) resumes the paused drag with the card sent back, and the dragged object is
        // kept.
        script.Restart(true);
    }
}
