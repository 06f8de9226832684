/*
 * Receives native messages as strings and routes each one: purchase outcomes go to SceneMain,
 * screen open and close events to NetControl, and push-token changes to NetBehavior. The currency
 * symbol and product prices go into GameData. The price handling works with GameMain.ApplyIOSInfo
 * as a chain: each answered price triggers the next request, and a six-bit flag in GameData
 * records which values have arrived.
 */
using UnityEngine;
using dataprotocol;

public class IOSMsgScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }
	
    /// <summary>
    /// 购买成功的响应消息函数
    /// </summary>
    /// <param name="msg"></param>
    public void CompleteTransaction(string msg)
    {
        SceneMain.instance.CompleteTransaction(msg);
    }

    /// <summary>
    /// 购买失败时的响应消息函数
    /// </summary>
    public void FailTransaction()
    {
        SceneMain.instance.FailTransaction();
    }

    /// <summary>
    /// 接收本地货币符号
    /// </summary>
    /// <param name="lc"></param>
    public void GetLocalCurrency(string lc)
    {
        GameData.instance.LocalCurrency = lc;
        // Bit 1 marks the currency symbol and bits 2 to 32 mark the five product prices, so 63
        // means all six values are present and the shop display can be filled in.
        GameData.instance.LocalCurrencyFlag |= 1;
        if (GameData.instance.LocalCurrencyFlag == 63)
        {
            UIMain.instance.SetShopCashInfo();
        }
    }

    /// <summary>
    /// 接收商品的价格
    /// </summary>
    /// <param name="msg"></param>
    public void GetLocalPrice(string msg)
    {
        // Messages have the form productId|price. A message that does not split into two parts, or
        // that names an unknown product, sets no bit but still reaches the check below, so the
        // next product is requested anyway.
        string[] price = msg.Split('|');
        if (price.Length == 2)
        {
            switch (price[0])
            {
                case "com.cok.tier5":
                    {
                        GameData.instance.IOS_Cost_500 = price[1];
                        GameData.instance.LocalCurrencyFlag |= 2;
                        break;
                    }
                case "com.cok.tier10":
                    {
                        GameData.instance.IOS_Cost_1200 = price[1];
                        GameData.instance.LocalCurrencyFlag |= 4;
                        break;
                    }
                case "com.cok.tier20":
                    {
                        GameData.instance.IOS_Cost_2500 = price[1];
                        GameData.instance.LocalCurrencyFlag |= 8;
                        break;
                    }
                case "com.cok.tier50":
                    {
                        GameData.instance.IOS_Cost_6500 = price[1];
                        GameData.instance.LocalCurrencyFlag |= 16;
                        break;
                    }
                case "com.cok.tier100":
                    {
                        GameData.instance.IOS_Cost_14000 = price[1];
                        GameData.instance.LocalCurrencyFlag |= 32;
                        break;
                    }
            }
        }
        if (GameData.instance.LocalCurrencyFlag == 63)
        {
            UIMain.instance.SetShopCashInfo();
        }
        else
        {
            // Until all bits are set, asking GameMain for the next price keeps the chain going;
            // once ApplyIOSInfo's index reaches 5, this call has no further effect.
            GameMain.instance.ApplyIOSInfo();
        }
    }

    /// <summary>
    /// iOS服务器推送
    /// </summary>
    public void IOS_CloseScreen(string time)
    {
        NetControl.instance.CloseScreenForIOS(time);
    }

    public void IOS_OpenScreen(string time)
    {
        NetControl.instance.OpenScreenForIOS(time);
    }

    /// <summary>
    /// android服务器推送
    /// </summary>
    public void Android_OpenScreen(string time)
    {
        NetControl.instance.OpenScreenForAndroid(time);
    }

    public void AppStoreScore(string type)
    {
        // The type string must be an integer; anything else makes int.Parse throw before SceneMain
        // is called.
        SceneMain.instance.ReturnAppScoreType(int.Parse(type));
    }

    //向服务器报告Push Notifications Device Token
    public void OpenServerPush(string token)
    {
        string lan = string.Empty;
        // Only SystemLanguage.Chinese reports CN, and every other language reports EN. The leading
        // 1 turns notifications on, whereas CloseServerPush sends 0 with an empty token and an
        // empty language.
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            lan = "CN";
        }
        else
        {
            lan = "EN";
        }
        NetBehavior.instance.SetIosNotifyPush(1, token, lan);
    }

    /// <summary>
    /// 服务器关闭消息推送
    /// </summary>
    public void CloseServerPush()
    {
        NetBehavior.instance.SetIosNotifyPush(0, string.Empty, string.Empty);
    }

	/// <summary>
	/// 检测断网是否登录
	/// </summary>
	public void NobodyHere()
	{
		GameMain.instance.NobodyHereAction ();
	}
}
