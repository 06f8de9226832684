/*
 * Base component with empty virtual hooks that subclasses override to switch between a dimmed look
 * and the normal look.
 */
using UnityEngine;

public class UIDisable : MonoBehaviour {

    public void Start()
    {

    }

    public virtual void ShowGrayScale()
    {

    }

    public virtual void ShowNormal()
    {

    }
}
