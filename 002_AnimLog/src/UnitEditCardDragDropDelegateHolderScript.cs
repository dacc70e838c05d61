/*
 * Holds, on a dragged card, the drop targets that UnitEditCardDragDropDelegate.OnDroppedDelegate
 * tests: three lists of FuncSet, one each for card-file, unit and target-card targets. Each
 * FuncSet pairs a function giving the target's corner points with a function that turns a drop
 * into form data, or null to refuse it. Create fills this holder from another one, copying each
 * list into a new list and using an empty list where the source is null, so the dropped-card
 * handler can always read Count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UnitEditCardDragDropDelegateHolderScript : MonoBehaviour
{
    //--------------------------------------.
    public class FuncSet
    {
        /// <summary>
        /// The function returns world-space corners; the handler uses the first as the minimum and
        /// the second as the maximum.
        /// </summary>
        public Func<Vector3[]> CalcDropTargetPositionDelegate;
        public Func<Vector3, Vector3[], UnitEditCommonDefine.CardData, UnitEditCommonDefine.UnitFormData> GetDroppedFormDataDelegate;

        public FuncSet( Func<Vector3[]> calcDropTargetPositionDelegate,
                        Func<Vector3, Vector3[], UnitEditCommonDefine.CardData, UnitEditCommonDefine.UnitFormData> getDroppedFormDataDelegate )
        {
            CalcDropTargetPositionDelegate = calcDropTargetPositionDelegate;
            GetDroppedFormDataDelegate     = getDroppedFormDataDelegate;
        }
    }

    //--------------------------------------.
    public List<FuncSet> cardsFileFuncSetList;
    public List<FuncSet> unitsFuncSetList;
    public List<FuncSet> targetCardFuncSetList;

    //--------------------------------------
    public void Create( UnitEditCardDragDropDelegateHolderScript script )
    {
        if( script.cardsFileFuncSetList != null )
        {
            // The new list holds the same FuncSet instances, but adding or removing entries later
            // does not affect the source holder's list.
            cardsFileFuncSetList = new List<FuncSet>( script.cardsFileFuncSetList );
        }
        else
        {
            cardsFileFuncSetList = new List<FuncSet>(); 
        }

        if( script.unitsFuncSetList != null )
        {
            unitsFuncSetList = new List<FuncSet>( script.unitsFuncSetList );
        }
        else
        {
            unitsFuncSetList = new List<FuncSet>();
        }

        if( script.targetCardFuncSetList != null )
        {
            targetCardFuncSetList = new List<FuncSet>( script.targetCardFuncSetList );
        }
        else
        {
            targetCardFuncSetList = new List<FuncSet>();
        }
    }
}
