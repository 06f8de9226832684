/*
 * Receives string notifications from the IOS_91 platform layer and passes the relevant ones to
 * GameMain. Login results are parsed into a key-to-integer dictionary, version-update results go
 * on as the raw string, and leaving the platform triggers Close91Center. Purchase, invalid-session
 * and pay-query notifications are only logged.
 */
using UnityEngine;
using System.Collections.Generic;

public class IOS91MsgScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    #region bonjour方法

    /// <summary>
    /// 登陆回调函数
    /// </summary>
    /// <param name="info"></param>
    public void kNdCPLoginNotification(string info)
    {
        GameMain.instance.Receive_LoginNotification(GetInfoDict(info));
    }

    /// <summary>
    /// 购买消息回调
    /// </summary>
    /// <param name="info"></param>
    public void kNdCPBuyResultNotification(string info)
    {
        Debug.Log(info);
    }

    /// <summary>
    /// 退出的回调方法
    /// </summary>
    /// <param name="info"></param>
    public void kNdCPLeavePlatformNotification(string info)
    {
        Debug.Log("kNdCPLeavePlatformNotification: " + info);
        GameMain.instance.Close91Center();
    }

    /// <summary>
    /// session无效的回调
    /// </summary>
    /// <param name="info"></param>
    public void kNdCPSessionInvalidNotification(string info)
    {
        Debug.Log("kNdCPSessionInvalidNotification: " + info);
    }

    /// <summary>
    /// 版本更新结束的回调
    /// </summary>
    /// <param name="info"></param>
    public void appVersionUpdateDidFinish(string info)
    {
        Debug.Log(info);
        GameMain.instance.Receive_VersionUpdateDidFinish(info);
    }

    /// <summary>
    /// 查询支付信息的回调
    /// </summary>
    /// <param name="info"></param>
    public void searchPayResultInfoDidFinish(string info)
    {
        Debug.Log(info);
    }

    #endregion

    #region 转换

    /// <summary>
    /// Parses strings of the form key=value joined by &amp;; for example, result=1&amp;x=2 gives
    /// result 1 and x 2. Pieces without exactly one = are skipped, and a non-integer value or a
    /// repeated key throws.
    /// </summary>
    Dictionary<string, int> GetInfoDict(string str)
    {
        Dictionary<string, int> dict = new Dictionary<string, int>();
        string[] infoList = GetInfoList(str, '&');
        for (int i = 0; i < infoList.Length; i++)
        {
            string[] sp2 = GetInfoList(infoList[i], '=');
            if (sp2.Length == 2)
            {
                dict.Add(sp2[0], int.Parse(sp2[1]));
            }

        }
        return dict;
    }

    string[] GetInfoList(string str, char sign)
    {
        return str.Split(sign);
    }

    #endregion
}
