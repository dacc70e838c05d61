/*
 * A UI object that supports drag and drop and adds or removes child and subject GameObjects.
 */
using UnityEngine;

public interface IUIContainer : IEZDragDrop, IUIObject
{
	void AddChild(GameObject go);
	void RemoveChild(GameObject go);
	void AddSubject(GameObject go);
	void RemoveSubject(GameObject go);
}
