/*
 * Links the mail feature to the server and to the client's local mail cache. Request methods build
 * a message with SendCallback and send it on netbase.m_asSid. Server replies arrive in the
 * On_BS2C_ handlers, which update GameData.instance.MailList and notify UIMain. Fetching the list
 * drives itself: one request for page 1 leads to a request for each later page, and the UI is told
 * when the last page arrives. Failure replies, and several success replies, only write a log line.
 */
using UnityEngine;
using protocol.MailProto.ClientRequest;
using protocol;
using protocol.MailProto.ClientCallback;

public class NetMail : IReceiveRequest
{
    static NetMail sInstance;
    Netbase netbase;

    /// <summary>
    /// NetControl.netbase is read once, when instance is first accessed. If it is still null then,
    /// every later send throws a NullReferenceException.
    /// </summary>
    NetMail()
    {
        netbase = NetControl.netbase;
    }

    /// <summary>
    /// The single instance is created on first access and reused after that.
    /// </summary>
    public static NetMail instance
    {
        get
        {
            if (sInstance == null) { sInstance = new NetMail(); }
            return sInstance;
        }
    }

    #region 好角色未读邮件提示回应
    /// <summary>
    /// 好角色未读邮件提示回应
    /// </summary>
    public void On_BS2C_HasUnreadMail(int sessionID)
    {
        Debug.Log("On_BS2C_HasUnreadMail");

    }
    #endregion

    #region 请求角色收到的邮件列表的回复
    /// <summary>
    /// 发送给请求角色收到的邮件列表请求操作结果
    /// </summary>
    /// <param name="pageno"></param>
    /// <param name="totalpage"></param>
    /// <param name="maillist"></param>
    public void On_BS2C_GetMyMailListOK(byte pageno, byte totalpage, PtCntUserMailList maillist, int sessionID)
    {
        Debug.Log("On_BS2C_GetMyMailListOK " + pageno + " " + totalpage);
        // Page 1 starts a fresh download, so the cached list is emptied before that page's entries
        // are added. Later pages only append to it.
        if (pageno == 1)
            GameData.instance.MailList.Clear();
        GameData.instance.Receive_MyPtCntUserMailInfoList(maillist);
        // With totalpage 3, the reply for page 1 requests page 2, and the reply for page 2
        // requests page 3. The reply for page 3 fails this test and signals completion. If
        // totalpage is 0, page 1 still completes right away.
        if (pageno < totalpage)
        {
            // The increment cannot wrap the byte. The test above keeps pageno at 254 or less, so
            // the next page is at most 255.
            GetMyMailList(++pageno);
        }
        else
        {
            // This is reached only after the last page's entries are in GameData, so the UI sees
            // the full list.
            UIMain.instance.GetMailsComplete();
        }
    }

    public void On_BS2C_GetMyMailListFail(PtKeyValueInfo errinfo, byte pageno, int sessionID)
    {
        // The local list is left as it is. A paging chain stops here, and GetMailsComplete is
        // never called for it.
        Debug.Log("On_BS2C_GetMyMailListFail");

    }
    #endregion

    #region 请求角色收到的邮件详细信息的回复
    /// <summary>
    /// 发送给请求角色收到的邮件详细信息请求操作OK信息
    /// </summary>
    /// <param name="mail"></param>
    public void On_BS2C_GetMyMailOK(PtCntUserMailInfo mail, int sessionID)
    {
        Debug.Log("On_BS2C_GetMyMailOK");

    }
    /// <summary>
    /// 发送给请求角色收到的邮件详细信息请求操作Fail信息
    /// </summary>
    /// <param name="errinfo"></param>
    /// <param name="mailid"></param>
    public void On_BS2C_GetMyMailFail(PtKeyValueInfo errinfo, long mailid, int sessionID)
    {
        Debug.Log("On_BS2C_GetMyMailFail");

    }
    #endregion

    #region 删除邮件的回应
    public void On_BS2C_DelMailFail(PtKeyValueInfo errinfo, long mailid, int sessionID)
    {
        Debug.Log("On_BS2C_DelMailFail");

    }
    public void On_BS2C_DelMailOK(long mailid, int sessionID)
    {
        Debug.Log("On_BS2C_DelMailOK");
        // Every cached entry with this MailID is removed. If none match, the list is unchanged.
        GameData.instance.MailList.RemoveAll(mail => mail.MailID == mailid);
    }
    #endregion

    #region 清空邮件的回应
    public void On_BS2C_CleanMailFail(PtKeyValueInfo errinfo, int sessionID)
    {
        Debug.Log("On_BS2C_CleanMailFail");

    }
    public void On_BS2C_CleanMailOK(int sessionID)
    {
        Debug.Log("On_BS2C_CleanMailOK");
        // The local list is cleared only after the server confirms. A failed clean, above, keeps
        // the cache as it was.
        GameData.instance.MailList.Clear();
    }
    #endregion

    #region 发送邮件的回应
    /// <summary>
    /// 发送邮件返回错误
    /// </summary>
    /// <param name="errinfo"></param>
    /// <param name="targetuserid"></param>
    /// <param name="title"></param>
    /// <param name="context"></param>
    /// <param name="attachsendlist"></param>
    /// <param name="sessionID"></param>
    public void On_BS2C_SendMailFail(PtKeyValueInfo errinfo, int targetuserid, string title, string context, PtCntMailAttachSendList attachsendlist, int sessionID)
    {
        Debug.Log("On_BS2C_SendMailFail");

    }
    /// <summary>
    /// 发送邮件成功
    /// </summary>
    /// <param name="targetuserid"></param>
    /// <param name="sessionID"></param>
    public void On_BS2C_SendMailOK(int targetuserid, int sessionID)
    {
        Debug.Log("On_BS2C_SendMailOK");

    }
    #endregion

    #region 客户端接收一封邮件
    public void On_BS2C_HasReceiveOneMail(PtCntUserMailInfo mail, int sessionID)
    {
        Debug.Log("On_BS2C_HasReceiveOneMail");
        // The mail is added to the cache before the UI is notified, so the UI handler can already
        // read it.
        GameData.instance.Receive_MyPtCntUserMailInfo(mail);
        UIMain.instance.OnRecieveMail();
    }
    #endregion

    #region 接收附件
    /// <summary>
    /// 单个附件
    /// </summary>
    /// <param name="errinfo"></param>
    /// <param name="mailid"></param>
    /// <param name="attachid"></param>
    /// <param name="sessionID"></param>
    public void On_BS2C_RecvMailAttachFail(PtKeyValueInfo errinfo, long mailid, byte attachid, int sessionID)
    {
        Debug.Log("On_BS2C_RecvMailAttachFail");

    }
    public void On_BS2C_RecvMailAttachOK(long mailid, byte attachid, int recvedcash, int recvedgold, int recvedcrystal, PtCntUserGoodsList recvedgoodslist, int sessionID)
    {
        Debug.Log("On_BS2C_RecvMailAttachOK");

    }
    /// <summary>
    /// 全部附件
    /// </summary>
    /// <param name="errinfo"></param>
    /// <param name="mailid"></param>
    /// <param name="sessionID"></param>
    public void On_BS2C_RecvMailAllAttachFail(PtKeyValueInfo errinfo, long mailid, int sessionID)
    {
        Debug.Log("On_BS2C_RecvMailAllAttachFail");

    }
    public void On_BS2C_RecvMailAllAttachOK(long mailid, int recvedcash, int recvedgold, int recvedcrystal, PtCntUserGoodsList recvedgoodslist, int sessionID)
    {
        Debug.Log("On_BS2C_RecvMailAllAttachOK");

    }
    #endregion

    #region ClientCallback 客户端回应
    /// <summary>
    /// 请求角色收到的邮件列表
    /// byte 请求第几页
    ///[主]
    /// byte 当前页
    /// byte 总页数
    ///[次_1]
    /// long 邮件ID
    /// string 邮件标题
    /// string 收件人玩家角色名
    /// string 发件人玩家角色名
    /// string 发送时间
    /// int 关联用户ID（0为无，玩家拆分后指发送方，软删除指对方）
    /// byte 是否收取附件
    /// byte 是否已阅读
    ///[终] 
    /// </summary>
    /// <param name="pageno"></param>
    public void GetMyMailList(byte pageno = 1)
    {
        Debug.Log("GetMyMailList " + pageno);
        // With the default pageno of 1, calling GetMyMailList() is a full refresh, because the
        // reply to page 1 clears the cache.
        byte[] data = SendCallback.C2BS_GetMyMailList(pageno);
        // Mail requests send no ++netbase.UsedOrderId, unlike the order-numbered requests
        // elsewhere. Calling them leaves that counter unchanged.
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// 删除一封邮件
    /// </summary>
    /// <param name="mailid"></param>
    public void DelMail(long mailid)
    {
        Debug.Log("DelMail " + mailid);
        byte[] data = SendCallback.C2BS_DelMail(mailid);
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// 清空邮件
    /// </summary>
    public void CleanMail()
    {
        Debug.Log("CleanMail");
        byte[] data = SendCallback.C2BS_CleanMail();
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// 读取邮件
    /// </summary>
    /// <param name="mailid"></param>       
    public void ReadMail(long mailid)
    {
        Debug.Log("ReadMail " + mailid);
        byte[] data = SendCallback.C2BS_ReadMail(mailid);
        netbase.SendMsg(netbase.m_asSid, data);
    }
    #endregion
}
