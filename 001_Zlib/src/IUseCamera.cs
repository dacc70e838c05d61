using UnityEngine;

// interface that allows a component to get the name of the camera from SpriteRoot
public interface IUseCamera
{
	/// <summary>
	/// The overload without a camera picks a camera by its own rule.
	/// </summary>
	void SetCamera();
	void SetCamera(Camera c);

	Camera RenderCamera{get;set;}
}
