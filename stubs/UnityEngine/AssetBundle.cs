// Part of the stand-in for the Unity engine: AssetBundle and Caching (no downloads: bundles hold no assets, the cache is always ready).
using System;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		internal AssetBundle() { }

		public Object mainAsset { get { return null; } }

		// The stand-in's bundles are empty, so nothing is found.
		public bool Contains(string name) { return false; }
		public Object Load(string name) { return null; }
		public Object Load(string name, Type type) { return null; }
		public Object LoadAsset(string name) { return null; }
		public Object LoadAsset(string name, Type type) { return null; }
		public T LoadAsset<T>(string name) where T : Object { return null; }
		public Object[] LoadAll() { return new Object[0]; }
		public Object[] LoadAll(Type type) { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public sealed class AssetBundleRequest : AsyncOperation
	{
		public AssetBundleRequest() { isDone = true; progress = 1f; }
		public Object asset { get { return null; } }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static bool enabled { get; set; } = true;
		public static long maximumAvailableDiskSpace { get; set; } = 4L * 1024 * 1024 * 1024;
		public static long spaceOccupied { get { return 0; } }

		public static bool CleanCache() { return true; }
	}
}
