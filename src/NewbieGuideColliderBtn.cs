/*
 * Forwards a click to NewbieGuideLogic's ColliderOnClick rather than to UIMain.
 */
using UnityEngine;

public class NewbieGuideColliderBtn : MonoBehaviour
{
    void OnClick()
    {
        NewbieGuideLogic.instance.ColliderOnClick();
    }
}
