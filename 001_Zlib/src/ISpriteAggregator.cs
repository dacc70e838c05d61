using UnityEngine;

/// <summary>
/// The parameter is named path but receives a GUID, per the delegate name.
/// </summary>
public delegate string PathFromGUIDDelegate(string path);
public delegate Object LoadAssetDelegate(string path, System.Type type);

// interface to be implemented by any script that wants to aggregate sprites into the
// atlas packing system
public interface ISpriteAggregator
{
	/// <summary>
	/// The three delegates supply asset lookups to implementers, so the packer decides how paths,
	/// GUIDs and loading are resolved.
	/// </summary>
	void Aggregate(PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid);
	Texture2D[] SourceTextures{get;}
	CSpriteFrame[] SpriteFrames{get;}
	Material GetPackedMaterial(out string errString);
	CSpriteFrame DefaultFrame{get;}
	/// <summary>
	/// Receives the packed rectangle for this aggregator.
	/// </summary>
	void SetUVs(Rect uvs);
	GameObject gameObject{get;}
	bool DoNotTrimImages{get;}
}
