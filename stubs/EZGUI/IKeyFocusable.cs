// Stand-in for the EZ GUI toolkit: IKeyFocusable, a control that takes typed text.
using UnityEngine;

public interface IKeyFocusable
{
}
