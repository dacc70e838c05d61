/*
 * Declares three callback signatures for asset handling: string to string, asset to string, and
 * loading an object from a path and a type.
 */
using UnityEngine;
using System;


public delegate string GUIDFromPathDelegate(string guid);
public delegate string GetAssetPathDelegate(UnityEngine.Object asset);
public delegate UnityEngine.Object AssetLoaderDelegate(string path, Type type);
