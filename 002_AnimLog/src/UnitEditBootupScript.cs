/*
 * When Start runs, asks BGMManager to play background music request BGM_011.
 */
using UnityEngine;

public class UnitEditBootupScript : MonoBehaviour
{
	void Start ()
	{
        BGMManager.Play(BGMManager.RequestID.BGM_011);
	}
}
