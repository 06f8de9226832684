/*
 * Runs the in-game chat panel: it lays out widgets for the screen width, switches between a world
 * and an alliance channel, sends typed text through NetChat and appends received lines to
 * per-channel histories. Each received message goes through a display method, which builds a
 * colored line, stores it, rebuilds that channel's text and scroll, and starts a five-second timer
 * that Update uses to replay the panel animation. Sending shares one three-second rate limit
 * across both channels, and world posts also charge cash. Start must run before any message
 * arrives, since the refresh and display paths use the labels, sprites and animation it fetches.
 */
using UnityEngine;
using System.Collections.Generic;

//聊天管理器
public class ChatManager : MonoBehaviour
{
	private static ChatManager sInstance = null;
	/// <summary>
	/// Looks up a scene object named ChatManager on first use and caches its component; while no
	/// such object exists it stays null and searches again on every read.
	/// </summary>
	public static ChatManager instance 
	{
		get
		{
			if (sInstance == null)
			{
				GameObject obj = GameObject.Find("ChatManager");
				if (obj != null)
				{
					sInstance = obj.GetComponent<ChatManager>();
				}
			}
			return sInstance;
		}
	}

    /// <summary>
    /// Places widgets relative to the panel center using half the screen width, so each keeps a
    /// fixed margin from the left or right edge, and stretches backgrounds and label wrap widths to
    /// the width; xscale is only logged. Example with W_width 1136: half is 568, send button x 468,
    /// channel tabs x -471, output background 1096 wide with label wrap 1016, input background 736,
    /// open-button background 586 and its label x -293.
    /// </summary>
    public void ChatUIAdaption(float xscale,int W_width)
    {
        Debug.Log("xscale="+xscale);
        Vector3 temppos = SendmsgBtn.transform.localPosition;
        // Shifting right by one halves the width, rounding down, so an odd width such as 1135
        // gives 567.
        temppos.x = (W_width >> 1) - 100;
        SendmsgBtn.transform.localPosition = temppos;

        temppos = ChatChannle.transform.localPosition;
        temppos.x = 97 - (W_width >> 1);
        ChatChannle.transform.localPosition = temppos;

        temppos = SendChannel.transform.localPosition;
        temppos.x = 395 - (W_width >> 1);
        SendChannel.transform.localPosition = temppos;

        temppos = CloseChatPanlBtn.transform.localPosition;
        temppos.x = (W_width >> 1) - 31;
        CloseChatPanlBtn.transform.localPosition = temppos;

        temppos = ChatmsgPanel.transform.localPosition;
        temppos.x = 530 - (W_width >> 1);
        ChatmsgPanel.transform.localPosition = temppos;

        Vector3 tempscale = OutputFeld.transform.GetChild(0).transform.localScale;
        tempscale.x = W_width - 40;
        OutputFeld.transform.GetChild(0).transform.localScale = tempscale;//output背景

        // Both output labels wrap 80 units narrower than the background they share.
        WorldOutputmsg.lineWidth = (int)tempscale.x - 80;
        AllianceOutputmsg.lineWidth = (int)tempscale.x - 80;

        tempscale = InputFeild.transform.FindChild("Background").transform.localScale;
        tempscale.x = W_width  - 400;
        InputFeild.transform.FindChild("Background").transform.localScale = tempscale;

        // The click box takes the whole scaled vector, so its size on all three axes follows the
        // background's scale.
        InputFeild.transform.GetComponent<BoxCollider>().size = tempscale;
        Inputmsg.lineWidth = (int)tempscale.x;


        tempscale = ChatOpenPanelBtn.transform.FindChild("Background").transform.localScale;
        tempscale.x = W_width  - 550;
        ChatOpenPanelBtn.transform.FindChild("Background").transform.localScale = tempscale;

        temppos = Inputmsg.transform.localPosition;
        temppos.x = 535 - (W_width >> 1);
        Inputmsg.transform.localPosition = temppos;

        ChatOpenPanelBtn.transform.GetComponent<BoxCollider>().size = tempscale;
        
        OpenBtnLabel.lineWidth = (int)tempscale.x;
        temppos = OpenBtnLabel.transform.localPosition;
        // Moves the label left by half the open button's background width.
        temppos.x = tempscale.x / 2*-1;
        OpenBtnLabel.transform.localPosition = temppos;

    }
    
    private int cashnum;
    private int targetuserid;
    private string targetrolename;
    private string chatmsg;
    public GameData Info;
    /// <summary>
    /// Counts clicks on the channel buttons: 1 reveals the other channel's button, 2 picks a
    /// channel; NowSendChannel and the no-guild path set it back to 0, so it never goes above 2.
    /// </summary>
    private int clicknum;
    /// <summary>
    /// Number of stored world entries; the refresh relies on it equaling worldChannelmsg.Count
    /// after each add and trim.
    /// </summary>
    private int worldChannelmsgnum;
    private int allianceChannelmsgnum;
    public string nowSendChannel;//正在发送的频道,阵营，世界
    public bool isReply;
    /// <summary>
    /// Earliest Time.time after which either channel may send again; SendRate adds three seconds
    /// after each send.
    /// </summary>
    private float nextSend;
    private float SendRate = 3;
    public Vector3 nowChannelBtnPosition;//现在频道按钮的位置
    private Vector3 worldPanelPosition;//世界频道未滚动时的位置
    public GameObject ChatPanl;//聊天panel
    public GameObject SendChannel;
    public GameObject SendInWorldChannelBtn;
    public GameObject SendInAllianceChannelBtn;
    public GameObject ChatChannle;
    public GameObject MainUIPanel;
    public GameObject SendmsgBtn;
    public GameObject CloseChatPanlBtn;
    private int nowdisplaymsgnum;
    public UILabel Inputmsg;
    public UILabel WorldOutputmsg;
    private string worldoutputmsg;
    public UILabel AllianceOutputmsg;
    private string allianceoutputmsg;
    public UILabel OpenBtnLabel;
    public GameObject WorldPanel;
    public GameObject AlliancPanel;
    public GameObject ChatmsgPanel;
    public GameObject OutputFeld;
    public GameObject InputFeild;
    public GameObject ChatOutputFeildCamera;
    public GameObject ChatOpenBtn;
    public GameObject ChatOpenPanelBtn;
    private static Dictionary<string, int> co;
    private UISlicedSprite AllianceChannelBtnSprit;
    private UISlicedSprite WorldChannelBtnSprit;
    private UISlicedSprite SendmsgBtnSprit;
    private GameObject CashSprit; //发送消息消费的钱图片
    private GameObject Cashnum;//发送消息要消费的钱数量
    private GameObject SureLabel; //发送标签

    /// <summary>
    /// Line counts as of the last refresh, used to work out how many lines a new message added.
    /// </summary>
    public int worldlineCount;
    public int allianceLineCount;
    public bool haveOneMsg;

    private List<string> worldChannelmsg = new List<string>();//世界频道保存的消息
    private List<string> allianceChannelmsg = new List<string>();//阵营频道保存的消息
    /// <summary>
    /// Deadline for replaying the panel animation; each received message sets it to now plus
    /// waiteRate.
    /// </summary>
    private float nextwaiteTime;
    private float waiteRate = 5.0f;
    private Animation ChatPanlAnimation;
    /// <summary>
    /// Fetches child widgets by name, replacing any inspector value for ChatChannle and SendmsgBtn,
    /// and records the world button's position and the world output's unscrolled position for later
    /// resets.
    /// </summary>
    void Start()
    {
        ChatChannle = ChatPanl.transform.FindChild("ChatChannle").gameObject;
        SendmsgBtn = ChatPanl.transform.FindChild("SendmsgBtn").gameObject;
        WorldOutputmsg.text = string.Empty;
        Inputmsg.text = string.Empty;
        worldoutputmsg = string.Empty;
        allianceoutputmsg = string.Empty;
        nowSendChannel = "World";
        worldlineCount = 0;
        allianceLineCount = 0;
        Info = GameData.instance;
        // Slot that the selected channel's button is always moved into; NowSendChannel swaps
        // buttons around it.
        nowChannelBtnPosition = SendInWorldChannelBtn.transform.position;
        worldPanelPosition = WorldOutputmsg.transform.parent.localPosition;
        AllianceChannelBtnSprit = (ChatChannle.transform.FindChild("AllianceChannelBtn").transform.FindChild("Background").GetComponent<UISlicedSprite>());
        WorldChannelBtnSprit = (ChatChannle.transform.FindChild("WorldChannelBtn").transform.FindChild("Background").GetComponent<UISlicedSprite>());
        SendmsgBtnSprit = (SendmsgBtn.transform.FindChild("Background").GetComponent<UISlicedSprite>());
        CashSprit = SendmsgBtn.transform.FindChild("Cash").gameObject;
        Cashnum = SendmsgBtn.transform.FindChild("Cashnum").gameObject;
        SureLabel = SendmsgBtn.transform.FindChild("Label").gameObject;

        ChatPanlAnimation = ChatPanl.GetComponent<Animation>();
    }

    /// <summary>
    /// Replays the panel animation once five seconds pass with no new message. While
    /// ChatOpenPanelBtn is inactive nothing happens, but the flag stays set, so the replay fires on
    /// the first active frame after the deadline. Example: messages at 10 s and 12 s push the
    /// deadline to 17 s.
    /// </summary>
    void Update()
    {
        if (!ChatOpenPanelBtn.active)
        {
            return;
        }
        if (haveOneMsg && Time.time > nextwaiteTime)
        {
            haveOneMsg = false;
            ChatOpenPanelBtn.SetActiveRecursively(true);
            ChatOpenBtn.SetActiveRecursively(true);
            ChatPanlAnimation.Play();
        }
    }

    //输入框字符的长度
    private int InputmsgLength()
    {
        if(GameData.LanguageType == LanguageConfig.ELanguage.English)
        {
            return 60;
        }
        return 30;
    }

    /// <summary>
    /// Each arrival pushes the deadline back, stops the animation and resets the open button's
    /// local position to zero.
    /// </summary>
    private void HaveOneMsg()
    {
        haveOneMsg = true;
        nextwaiteTime = Time.time + waiteRate;
        UIMain.instance.ChatOpenBtnShow(haveOneMsg);
        ChatPanlAnimation.Stop();
        ChatOpenPanelBtn.transform.localPosition = Vector3.zero;

    }

    //世界消息处理
    private void WordmsgRefresh()
    {

        // Appends only the newest entry; worldChannelmsgnum - 1 is its index because the caller
        // increments the count and adds the entry just before.
        int temp = worldlineCount;
        worldoutputmsg += worldChannelmsg[worldChannelmsgnum - 1];
        // Keeps at most 100 entries: on the 101st, the oldest is cut from the front of the joined
        // text by its own length, which matches because the text is the entries joined in order.
        if (worldChannelmsg.Count > 100)
        {
            worldoutputmsg = worldoutputmsg.Remove(0, worldChannelmsg[0].Length);
            worldChannelmsg.Remove(worldChannelmsg[0]);
            worldChannelmsgnum--;
        }
        WorldOutputmsg.text = worldoutputmsg;
        worldlineCount = WorldOutputmsg.curLineCount - 1;
        float addline = worldlineCount - temp;
        Debug.Log(addline);//发出来的消息占的行数
        if (worldlineCount >= 22)
        {
            WorldOutputmsg.transform.parent.collider.enabled = true;
        }
        else
        {
            WorldOutputmsg.transform.parent.collider.enabled = false;
        }
        // From 23 lines the parent moves by +y, the added lines times a fixed step; a two-line
        // message moves it 46.300834. When a trim removes as many lines as the new message adds,
        // addline is 0 and nothing moves.
        if (worldlineCount >= 23 && worldChannelmsgnum <= 100)
        {
            WorldOutputmsg.transform.parent.transform.localPosition += new Vector3(0, addline * 23.150417f, 0);
        }

    }
    //阵营消息处理
    private void AlliancemsgRefresh()
    {
        // Same steps as the world refresh, applied to the alliance history, count and label.
        int temp = allianceLineCount;
        allianceoutputmsg += allianceChannelmsg[allianceChannelmsgnum - 1];
        if (allianceChannelmsg.Count > 100)
        {
            allianceoutputmsg = allianceoutputmsg.Remove(0, allianceChannelmsg[0].Length);
            allianceChannelmsg.Remove(allianceChannelmsg[0]);
            allianceChannelmsgnum--;
        }
        AllianceOutputmsg.text = allianceoutputmsg;
        allianceLineCount = AllianceOutputmsg.curLineCount - 1;
        float addline = allianceLineCount - temp;
        Debug.Log(addline);//发出来的消息占的行数
        if (allianceLineCount >= 22)
        {
            AllianceOutputmsg.transform.parent.collider.enabled = true;
        }
        else
        {
            AllianceOutputmsg.transform.parent.collider.enabled = false;
        }
        if (allianceLineCount >= 23 && allianceChannelmsgnum <= 100)
        {
            AllianceOutputmsg.transform.parent.transform.localPosition += new Vector3(0, addline * 23.150417f, 0);
        }

    }
    //显示聊天面板
    public void OpenChatPanl()
    {
        // Shifting the main UI by 2500 in x is undone only by CloseChatPanl, so an unpaired open
        // or close leaves it offset.
        ChatPanl.SetActiveRecursively(true);
        UIMain.instance.ChangeUIState(UIMain.UI_State.ChatUI_State);
        NowSendChannel();
        MainUIPanel.transform.position = MainUIPanel.transform.position + new Vector3(2500, 0, 0);
        WorldOutputmsg.text = worldoutputmsg;
        AllianceOutputmsg.text = allianceoutputmsg;
    }
    //关闭聊天面板
    public void CloseChatPanl()
    {
        ChatPanl.SetActiveRecursively(false);
        ChatmsgPanel.SetActiveRecursively(false);
        // Turns the root back on without its children, so the root stays active while its contents
        // remain hidden.
        ChatPanl.active = true;
        UIMain.instance.ChangeUIState(UIMain.UI_State.Main_State);
        MainUIPanel.transform.position = MainUIPanel.transform.position - new Vector3(2500, 0, 0);
        // Drops a half-finished channel pick, one click made, so the next open starts from zero.
        if (clicknum == 1)
        {
            clicknum = 0;
        }
    }
    //转换到世界频道

    public void ChangeToWorldChannel()
    {
        nowSendChannel = "World";//显示世界频道;
        NowSendChannel();
    }
    //转换到阵营频道
    public void ChangeToAllianceChannel()
    {
        // A GuildID of 0 blocks the switch: a prompt appears, the alliance button hides and the
        // click count resets.
        if (Info.GuildID == 0)//判断是否有阵营-帮派
        {
            UIMain.instance.PopPromptMessage(700505);
            SendInAllianceChannelBtn.SetActiveRecursively(false);
            clicknum = 0;
        }
        else
        {
            nowSendChannel = "Alliance";
            NowSendChannel();
        }
    }
    //进入世界频道--在阵营频道有选择按钮功能
    public void SendInWorldChannel()
    {
        Debug.Log("Info.GuildFlag=" + Info.GuildFlag);
        // Two-click pick: on world, clicking world reveals the alliance button, and then clicking
        // alliance reaches SendInAllianceChannel with clicknum 2 and switches channels.
        clicknum++;
        if (clicknum == 1)
        {
            SendInAllianceChannelBtn.SetActiveRecursively(true);
        }
        else if (clicknum == 2)
        {
            nowSendChannel = "World";
            NowSendChannel();
        }
    }
    //进入阵营频道--在世界频道有选择按钮功能
    public void SendInAllianceChannel()
    {
        clicknum++;
        if (clicknum == 1)
        {
            SendInWorldChannelBtn.SetActiveRecursively(true);
        }
        else if(clicknum == 2)
        {
            if (Info.GuildID == 0)//判断是否有阵营-仙盟
            {
                UIMain.instance.PopPromptMessage(700505);
                SendInAllianceChannelBtn.SetActiveRecursively(false);
                clicknum = 0;
            }
            else
            {
                nowSendChannel = "Alliance";
                NowSendChannel();
            }
        }
    }

    //刷新频道面板显示
    private void NowSendChannel()
    {
        // Shows one channel's panel and button, marks its tab with tag_1, and moves its button
        // into nowChannelBtnPosition while the other button takes the spot it left; clicknum
        // returns to 0 either way. World shows the cash icon and count and shifts the send label
        // left, alliance hides them and centers it. Any other channel name changes nothing.
        switch (nowSendChannel)
        {
            case "World":
                SendInWorldChannelBtn.SetActiveRecursively(true);
                SendInAllianceChannelBtn.SetActiveRecursively(false);
                WorldPanel.SetActiveRecursively(true);
                AlliancPanel.SetActiveRecursively(false);
                WorldChannelBtnSprit.spriteName = "tag_1";
                AllianceChannelBtnSprit.spriteName = "tag_2";

                if (worldlineCount > 23)
                {
                    WorldOutputmsg.transform.parent.collider.enabled = true;
                }
                else
                {
                    WorldOutputmsg.transform.parent.collider.enabled = false;
                }
                SureLabel.transform.localPosition = new Vector3(-38, 0, 0);
                CashSprit.active = true;
                Cashnum.active = true;

                if (SendInWorldChannelBtn.transform.position == nowChannelBtnPosition)
                {
                    clicknum = 0;
                }
                else
                {
                    SendInAllianceChannelBtn.transform.position = SendInWorldChannelBtn.transform.position;
                    SendInWorldChannelBtn.transform.position = nowChannelBtnPosition;
                    clicknum = 0;
                }


                break;
            case "Alliance":
                SendInAllianceChannelBtn.SetActiveRecursively(true);
                SendInWorldChannelBtn.SetActiveRecursively(false);
                AlliancPanel.SetActiveRecursively(true);
                WorldPanel.SetActiveRecursively(false);
                WorldChannelBtnSprit.spriteName = "tag_2";
                AllianceChannelBtnSprit.spriteName = "tag_1";
                SureLabel.transform.localPosition = Vector3.zero;
                CashSprit.active = false;
                Cashnum.active = false;

                if (allianceLineCount > 23)
                {
                    AllianceOutputmsg.transform.parent.collider.enabled = true;
                }
                else
                {
                    AllianceOutputmsg.transform.parent.collider.enabled = false;
                }
                if (SendInAllianceChannelBtn.transform.position == nowChannelBtnPosition)
                {
                    clicknum = 0;
                }
                else
                {
                    SendInWorldChannelBtn.transform.position = SendInAllianceChannelBtn.transform.position;
                    SendInAllianceChannelBtn.transform.position = nowChannelBtnPosition;
                    clicknum = 0;
                }
                break;
        }
    }

    //在世界频道发消息
    public bool SendmsgInWorldChat()
    {
        // A world post costs 1 cash, taken only when the length and rate checks let it go.
        cashnum = 1;
        if(Inputmsg.text.Length != 0)
        {
            // Too-long or rate-limited text enters this branch with no charge and only gets a
            // prompt; otherwise ConsumePlayerCash decides, and a failed charge falls to the shop
            // dialog.
            if(Inputmsg.text.Length > InputmsgLength() || Time.time <= nextSend || SceneMain.instance.ConsumePlayerCash(cashnum))
            {
                if(Inputmsg.text.Length <= InputmsgLength())
                {
                    if(Time.time > nextSend)
                    {
                        // The limit is shared with alliance sends: a send at 10 s blocks both
                        // channels until after 13 s.
                        nextSend = Time.time + SendRate;
                        // Sends with the client's language name; MsgDisplayInWorldChat shows only
                        // messages whose language string equals the local one.
                        NetChat.instance.WorldChat(GameData.LanguageType.ToString(),Inputmsg.text);
                        Inputmsg.text = string.Empty;
                    }
                    else
                    {
                        UIMain.instance.PopPromptMessage(700503);
                    }
                }
                else
                {
                    UIMain.instance.PopPromptMessage(700504);
                }
                // Returns true once the message is sent or held back by length or rate; false means
                // empty input or not enough cash.
                return true;
            }
            else
            {
                // A failed charge opens a dialog whose confirm action goes to the cash shop, and
                // the method returns false.
                UIMain.instance.OpenBoxPanel(LanguageConfig.GetText(400011), LanguageConfig.GetText(400012)
                      , null, UIMain.instance.GoToShopBuyCash);
            }
        }
        return false;

    }
    //世界频道显示接受到的消息
    public void MsgDisplayInWorldChat(string sendrolename,string langType,string chatmsg)
    {
        InputmsgLength();

        Debug.Log("langType=" + langType);
        Debug.Log("mlangType=" + GameData.LanguageType);
        // Messages in another language are dropped without touching counts, history or the timer.
        if(langType == GameData.LanguageType.ToString())
        {
            worldChannelmsgnum++;
            // Colors use bracketed hex tags closed by [-]; for sender Hero and text hi the entry
            // is the channel name in 6699FF, then Hero in 99FF66, then :hi. The stored entry gains
            // a newline, the open-button preview does not.
            string msgDisplay = "[6699FF][" + LanguageConfig.GetText(700500) + "][-][99FF66]" + sendrolename + "[-]:" + chatmsg;
            worldChannelmsg.Add(msgDisplay + "\n");
            OpenBtnLabel.text = msgDisplay;
            WordmsgRefresh();
            HaveOneMsg();
        }
        Debug.Log("worldlineCount=" + worldlineCount);
    }
    //在阵营频道发消息
    public bool SendmsgInAllianceChat()
    {
        // Same length and rate checks as world sending but with no charge; the guild ID is sent
        // with the text.
        if(Inputmsg.text.Length != 0)
        {
            if(Inputmsg.text.Length <= InputmsgLength())
            {
                if(Time.time > nextSend)
                {
                    nextSend = Time.time + SendRate;
                    NetChat.instance.AllianceChat(Info.GuildID,Inputmsg.text);
                    Inputmsg.text = string.Empty;
                }
                else
                {
                    UIMain.instance.PopPromptMessage(700503);
                }
            }
            else
            {
                UIMain.instance.PopPromptMessage(700504);
            }
            return true;
        }
        return false;
    }
    //接受阵营频道消息
    public void MsgDisplayInAllianceChat(string sendrolename,string chatmsg)
    {
        // Unlike world messages, these are not filtered by language.
        allianceChannelmsgnum++;
        string msgDisplay = "[FF9900][" + LanguageConfig.GetText(700501) + "][-][99FF66]" + sendrolename + "[-]:" + chatmsg;
        allianceChannelmsg.Add(msgDisplay +"\n");
        OpenBtnLabel.text = msgDisplay;
        AlliancemsgRefresh();
        HaveOneMsg();
        Debug.Log("allianceLineCount=" + allianceLineCount);
    }

    //重新登录清空记录
    public void Clear()
    {
        // Only world history is cleared, with its line count and scroll; alliance history is kept.
        worldChannelmsg.Clear();
        WorldOutputmsg.text = string.Empty;
        worldChannelmsgnum = 0;
        worldlineCount = 0;
        // Moves the world output back to the position recorded in Start, undoing all scrolling.
        WorldOutputmsg.transform.parent.localPosition = worldPanelPosition;

        worldoutputmsg = string.Empty;
    }


    public void GetMsgRecord()
    {
        // History is cleared before the latest records for the client's language are requested.
        Clear();
        NetChat.instance.GetLastChatRecord(GameData.LanguageType.ToString());
    }

}
