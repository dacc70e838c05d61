/*
 * Holds on-screen keyboard options plus an edit position, and declares a callback that receives a
 * key-focusable control.
 */
using UnityEngine;

public struct KEYBOARD_INFO
{
	/// <summary>
	/// NonSerialized keeps each keyboard option out of serialization, so only insert is stored.
	/// </summary>
	[System.NonSerialized]
	public TouchScreenKeyboardType type;
	[System.NonSerialized]
	public bool autoCorrect;
	[System.NonSerialized]
	public bool multiline;
	[System.NonSerialized]
	public bool secure;
	[System.NonSerialized]
	public bool alert;
	[System.NonSerialized]
	public bool hideInput;
	public int insert;	// focus pos in edit
}

public delegate void EZKeyboardCommitDelegate( IKeyFocusable control );
