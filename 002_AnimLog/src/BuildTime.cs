/*
 * At startup, fills the attached SpriteText with a build label: build time, host identifier, auth
 * host in parentheses, then the app version name.
 */
using UnityEngine;

public class BuildTime : MonoBehaviour {
	public static string LORMENIA_BUILD_TIME	 	= "17/03/17 08:05:56";
	public static string LORMENIA_BUILD_REVISION	 	= "51523";
	public static string LORMENIA_BUNDLE_VERSION	 	= "1.6.4.0";

	void Awake()
	{
		SpriteText sprite = GetComponent<SpriteText>();
		sprite.Text = LORMENIA_BUILD_TIME + " " + ServerComWork.stHostIdentifier + "(" + ServerComWork.stAuthHost + ")" + BundleInfo.GetBuildVersion();
	}
}
