/*
 * Declares a callback that receives the UI object being reported on.
 */
using UnityEngine;


public delegate void EZValueChangedDelegate( IUIObject obj );
