/*
 * Abstract base that reports whether its object is active in the hierarchy.
 */
using UnityEngine;

public abstract class PanelGroupBase : MonoBehaviour
{
    protected PanelGroupBase()//零构造 防止出错
    {
    }

    public bool Visible
    {
        get
        {
            return gameObject.activeInHierarchy;
        }
    }
}
