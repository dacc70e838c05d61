/*
 * Holds the column texts that a multi-column report row fills.
 */
using UnityEngine;


public class ReportScrollLineTextScript : MonoBehaviour{
    public SpriteText[] Cols;
}
