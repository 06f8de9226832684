/*
 * Forwards a click on this object to UIMain's OnNewbieGuideOKBtnFunc.
 */
using UnityEngine;

public class NewbieGuideOKBtn : MonoBehaviour
{
    void OnClick()
    {
        UIMain.instance.OnNewbieGuideOKBtnFunc();
    }
}
