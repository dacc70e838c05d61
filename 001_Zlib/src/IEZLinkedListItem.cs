using UnityEngine;

// double linked list
public interface IEZLinkedListItem<T>
{
	/// <summary>
	/// Items store their own links, so the list needs no node objects.
	/// </summary>
	T prev{get;set;}
	T next{get;set;}
}
