/*
 * Declares an input callback that takes pointer data by reference, so a handler's changes reach
 * the caller.
 */
using UnityEngine;


public delegate void EZInputDelegate( ref POINTER_INFO ptr );
