// Stand-in for the EZ GUI toolkit: IUIObject, what every UI control offers.
using UnityEngine;

public interface IUIObject : IEZDragDrop
{
}
