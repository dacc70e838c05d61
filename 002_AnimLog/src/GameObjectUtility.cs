/*
 * Two helpers for a Transform's hierarchy: one destroys every direct child of a parent, and the
 * other sets the layer on an object and, recursively, on all of its descendants.
 */
using UnityEngine;

public class GameObjectUtility
{
    /// <summary>
    /// 子供をすべて消滅させます
    /// </summary>
    /// <param name='parentTransform'>
    /// Parent transform.
    /// </param>
    public static void DestroyGameObjectChildren( Transform parentTransform )
    {
        int childCount = parentTransform.GetChildCount();
        for ( int i = childCount - 1; i >= 0; --i )
        {
            // Unity defers Destroy until the end of the frame, so the children still count under
            // the parent until then.
            GameObject.Destroy( parentTransform.GetChild( i ).gameObject );
        }
    }

    public static void SetLayerRecursively( Transform currentTransform , int layer )
    {
        currentTransform.gameObject.layer = layer;
        int childCount = currentTransform.GetChildCount();
        for ( int i = 0 ; i < childCount ; i++ )
        {
            SetLayerRecursively( currentTransform.GetChild( i ), layer );
        }
    }
}
