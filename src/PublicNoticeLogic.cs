/*
 * Shows a public notice panel. NoticeStart finds the label and frames among this panel's children,
 * then picks a language code and a device tag from game settings. It then calls ShowNotice, which
 * puts a localized default text in the label and starts a coroutine. The coroutine posts both
 * values to the notice address and replaces the text with the server reply.
 */
using UnityEngine;
using System.Collections;

public class PublicNoticeLogic : MonoBehaviour
{

    private TutorialStep Position;

    public Transform NoticePanel;
    public Transform NoticeRoot;
    public Transform FrontFrame;
    public UILabel NoticeText;

    public byte GameLanguage;//=1汉化版本 2enlish版本 3原创
    public string GameDevice;

    private static PublicNoticeLogic ms_PublicNoticeLogic;
    /// <summary>
    /// Resolved from UIMain's notice panel on first use. NoticeStart must still run before
    /// ShowNotice, since NoticeText is assigned there.
    /// </summary>
    public static PublicNoticeLogic instance
    {
        get
        {
            if (ms_PublicNoticeLogic == null)
            {
                ms_PublicNoticeLogic = UIMain.instance.NoticePanel.GetComponent<PublicNoticeLogic>();
            }
            return ms_PublicNoticeLogic;
        }
    }

    public void NoticeStart() 
    {
        NoticePanel = this.transform;
        Transform[] temp = NoticePanel.GetComponentsInChildren<Transform>(true);
        NoticeText = HelperTool.FindChildTransform(temp, "NoticeText").GetComponent<UILabel>();
        FrontFrame = HelperTool.FindChildTransform(temp, "frontframe");
        NoticeRoot = HelperTool.FindChildTransform(temp, "Root");

        // Only 1 and 2 are ever assigned here: English gets 2 and every other language gets 1.
        if (GameData.LanguageType == LanguageConfig.ELanguage.English) //ENGLISH
        {
            GameLanguage = 2;
        }
        else
        {
            GameLanguage = 1;
        }

        switch (GameDefine.VERSION)
        {
            // Editor builds fall through to the Android tag, and unlisted versions get the same
            // tag from the default case.
            case VERSION_TYPE.EDITOR://默认给安卓的
            case VERSION_TYPE.ANDROID:
                GameDevice = "andcok";
                break;
            case VERSION_TYPE.IOS:
                GameDevice = "ioscok";
                break;
            case VERSION_TYPE.IOS_91:
                GameDevice = "91cok";
                break;
            default:
                GameDevice = "andcok";
                break;
        }
        ShowNotice();
    }

    /* 加载公告信息 */
    private IEnumerator GetText()
    {
        WWWForm form = new WWWForm();
        // The device tag is sent under the SvrIP field and the language code under SvrPort.
        form.AddField("SvrIP", GameDevice);
        form.AddField("SvrPort", GameLanguage);
        WWW www = new WWW(GameDefine.GAME_NETWORK_NOTICE_ADDRESS, form);
        yield return www;
        // On an error or an empty reply, the localized default text set in ShowNotice stays.
        if (www.error == null && www.text != null && www.text.Length > 0)
        {
            NoticeText.text = www.text;
        }
    }


    public void ShowNotice()
    {
        // The default text appears at once, before the request finishes.
        NoticeText.text = LanguageConfig.GetText(130191);                
        StartCoroutine(GetText());
    }

    private Vector3 GetTextPosi()
    {
        Vector3 temp;
        temp = new Vector3(0, 0, 0);
        return temp;
    }
}
