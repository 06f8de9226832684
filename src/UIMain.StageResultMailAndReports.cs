/*
 * Part of the UIMain MonoBehaviour that fills the Tuitu war-over and stage-info panels, runs map
 * selection and editor entry, and drives the battle report panel with its report and mail tabs.
 * The init methods (InitTuituWarOver, MailInit) look up child nodes once and cache them in fields
 * that the setters later dereference, so they must run first. Mail data flows from
 * GameData.instance.MailList into the mUnreadMail counter and its badge, and into cloned mail
 * items tracked in mMailInfos. Fight reports are cloned from a template into m_ReportDict, keyed
 * by the clone. Their consumed troops, magic and beasts are parsed from semicolon-separated
 * strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dataprotocol;

public partial class UIMain : MonoBehaviour 
{
	private void InitTuituWarOver()
	{
		// A new list is built on each call, so calling this again drops the old star references
		// rather than appending duplicates. GetComponentsInChildren(true) includes inactive
		// children, so nodes that start hidden can still be found.
		m_TuituWarBeastStar = new List<GameObject>();
		// 查询目标节点
		UnityEngine.Transform[] tfsWarOverPanel = mUIReference.WarOverPanel.GetComponentsInChildren<Transform>(true);
		// 金币
		m_TuituWarGoldNum = HelperTool.FindChildTransform(tfsWarOverPanel, "WarGoldNum").GetComponent<UILabel>();
		// 紫晶
		m_TuituWarCrystalNum = HelperTool.FindChildTransform(tfsWarOverPanel, "WarCrystalNum").GetComponent<UILabel>();
		// 杀敌总量
		m_TuituWarTotalDamage = HelperTool.FindChildTransform(tfsWarOverPanel, "WarTotalDamage").GetComponent<UILabel>();
		// 推图评价
		m_TuituWarReportFight = HelperTool.FindChildTransform(tfsWarOverPanel, "WarReportFight").GetComponent<UISprite>();
		// 消耗部队
		m_TuituWarExpenseSoliderList = HelperTool.FindChildTransform(tfsWarOverPanel, "WarExpenseSoliderList");
		// 没有消耗
		m_TuituWarPerfect = HelperTool.FindChildTransform(tfsWarOverPanel, "WarPerfect");
		// 骨头
		m_TuituWarMarrowNum = HelperTool.FindChildTransform(tfsWarOverPanel, "MarrowNum").GetComponent<UILabel>();

		//英雄
		m_TuituWarBeastStar.Add(HelperTool.FindChildTransform(tfsWarOverPanel, "beastStar5").gameObject);
		// Stars are stored from beastStar5 down to beastStar1, so list index 0 is beastStar5.
		// SetTuituWarBeastInfo relies on this order when it turns on the first Ququality entries.
		m_TuituWarBeastStar.Add(HelperTool.FindChildTransform(tfsWarOverPanel, "beastStar4").gameObject);
		m_TuituWarBeastStar.Add(HelperTool.FindChildTransform(tfsWarOverPanel, "beastStar3").gameObject);
		m_TuituWarBeastStar.Add(HelperTool.FindChildTransform(tfsWarOverPanel, "beastStar2").gameObject);
		m_TuituWarBeastStar.Add(HelperTool.FindChildTransform(tfsWarOverPanel, "beastStar1").gameObject);

		// The node name is "beasRarity", not "beastRarity"; the lookup must match the scene
		// exactly.
		m_TuituWarBeastRarity = HelperTool.FindChildTransform(tfsWarOverPanel, "beasRarity").GetComponent<UISlicedSprite>();
		m_TuituWarBeastIcon = HelperTool.FindChildTransform(tfsWarOverPanel, "Spritebeast").GetComponent<UISlicedSprite>();
		m_TuituWarBeast = HelperTool.FindChildTransform(tfsWarOverPanel, "beast");
	}

	/// <summary>
	/// 设置金币数量
	/// </summary>
	/// <param name="num">金币数量</param>
	private void SetTuituWarGoldNum(int num)
	{
		// The plain ToString gives no digit grouping, unlike the stage setters further down, which
		// use UIRollerNumber.NumBlank.
		m_TuituWarGoldNum.text = num.ToString();
	}

	/// <summary>
	/// 设置紫晶数量
	/// </summary>
	/// <param name="num">紫晶数量</param>
	private void SetTuituWarCrystalNum(int num)
	{
		m_TuituWarCrystalNum.text = num.ToString();
	}

	/// <summary>
	/// 设置骨头数量
	/// </summary>
	/// <param name="num">骨头数量</param>
	private void SetTuituWarMarrowNum(int num)
	{
		m_TuituWarMarrowNum.text = num.ToString();
	}
	
	
	//推图英雄信息
	private void SetTuituWarBeastInfo(CntUserBeastInfo cnt)
	{
		// A BeastID of 0 means there is no beast to show, so the whole beast node is hidden
		// instead.
		if(cnt.BeastID != 0)
		{
			m_TuituWarBeast.gameObject.SetActiveRecursively(true);

			m_TuituWarBeastIcon.spriteName = cnt.Icon;
			// Rarity is used as a 1-based index into BeastIconBac. It must be between 1 and the
			// array length, or the indexer throws.
			m_TuituWarBeastRarity.spriteName = SummonedBeastManager.instance.BeastIconBac[cnt.Rarity-1].name;
			
			// Example: with Ququality 3, indices 0–2 (beastStar5, beastStar4, beastStar3) are
			// activated and indices 3–4 are deactivated. Every star is set explicitly, so no state
			// is left over from a previous beast.
			for(int i=0;i<m_TuituWarBeastStar.Count;++i)
			{
				if(i < cnt.Ququality)
				{
					m_TuituWarBeastStar[i].SetActiveRecursively(true);
				}
				else
				{
					m_TuituWarBeastStar[i].SetActiveRecursively(false);
				}
			}
		}
		else
		{
			m_TuituWarBeast.gameObject.SetActiveRecursively(false);
		}
	}
	

	/// <summary>
	/// 设置总杀敌百分比
	/// </summary>
	/// <param name="num">总杀敌百分比</param>
	private void SetTuituWarPercentage(int num)
	{
		// The percent sign is appended to the label after the number, so 80 becomes "80%".
		m_TuituWarTotalDamage.text = num.ToString();
		m_TuituWarTotalDamage.text += "%";
	}
	
	//刷新通关比例
	public void ReflashPassWarProportion(byte vaule)
	{
		// The byte value is read as a percentage and scaled to the slider's 0–1 range, so 75 gives
		// 0.75. Values above 100 would push the slider value past 1.
		UIReference.instance.PassProportionBar.sliderValue = vaule / 100f;
		
		string changeToStringNum = vaule.ToString();
		changeToStringNum += "%";
		
		UIReference.instance.PassProportionNum.text = changeToStringNum;
	}

	/// <summary>
	/// 设置推图通关金币
	/// </summary>
	/// <param name="num">推图须得的金币数量</param>
	private void SetTuituStageGold(int num)
	{
		// This overload writes the given number; the public parameterless overload below feeds it
		// mGameData.TotalTuituGold.
		mUIReference.PassGoldNum.text = UIRollerNumber.NumBlank(num);
	}

	/// <summary>
	/// 设置推图通关金币
	/// </summary>
	public void SetTuituStageGold()
	{
		SetTuituStageGold(mGameData.TotalTuituGold);
	}

	/// <summary>
	/// 设置推图通关紫晶
	/// </summary>
	/// <param name="num">推图须得的紫晶数量</param>
	private void SetTuituStageCrystal(int num)
	{
		mUIReference.PassCrystalNum.text = UIRollerNumber.NumBlank(num);
	}

	/// <summary>
	/// 设置推图通关紫晶
	/// </summary>
	public void SetTuituStageCrystal()
	{
		SetTuituStageCrystal(mGameData.TotalTuituCrystal);
	}

	/// <summary>
	/// 设置推图通关骨头
	/// </summary>
	/// <param name="num">推图通关骨头数量</param>
	private void SetTuituStageMarrow(int num)
	{
		mUIReference.PassMarrowNum.text = UIRollerNumber.NumBlank(num);
	}

	/// <summary>
	/// 设置推图通关英雄
	/// </summary>
	/// <param name="cbi">推图可获得的英雄</param>
	private void SetTuituStageBeastInfo(CntUserBeastInfo cbi)
	{
		// Visibility here is decided by BeastItemID. SetTuituWarBeastInfo decides by BeastID
		// instead.
		if (cbi.BeastItemID != 0)
		{
			mUIReference.PassBeast.SetActiveRecursively(true);
			// BeastItemID must be a key in BeastBattleInfoDict, or the dictionary indexer throws
			// before the name is set.
			mUIReference.PassBeastName.text = LanguageConfig.GetText(BeastConfig.BeastBattleInfoDict[cbi.BeastItemID].Name);
			mUIReference.PassBeastIcon.spriteName = cbi.Icon;
		}
		else
		{
			mUIReference.PassBeast.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// 设置推图通关骨头
	/// </summary>
	public void SetTuituStageMarrow()
	{
		SetTuituStageMarrow(mGameData.TotalTuituMarrow);
	}

	/// <summary>
	/// 设置推图信息面板标题名称
	/// </summary>
	/// <param name="name">名称</param>
	private void SetTuituStageName(string name)
	{
		// 查询目标节点
		UnityEngine.Transform[] tfsStageInfoPanel = mUIReference.StageInfoPanel.GetComponentsInChildren<Transform>(true);
		// The stage-info panel is searched again on every call instead of being cached like the
		// war-over nodes.
		UILabel labName = HelperTool.FindChildTransform(tfsStageInfoPanel, "Name").GetComponent<UILabel>();

		labName.text = name;
	}

	/// <summary>
	/// The order matters: the map name is stored first because LoadMapData is passed
	/// CurrEditorMapName. The loaded building and debris dictionaries reach GameData before the
	/// manager switches to the pass-war state.
	/// </summary>
	public void OnSelectMapFunc(string name)
	{
		BuildingManager.instance.CurrEditorMapName = name;

		// Both dictionaries start as null and are filled by LoadMapData through ref.
		Dictionary<int, CntUserBuildInfo> retTuituBuildInfo = null;
		Dictionary<int, CntUserDebrisInfo> retTuituBlockInfo = null;
		BuildingManager.instance.LoadMapData(BuildingManager.instance.CurrEditorMapName, ref retTuituBuildInfo, ref retTuituBlockInfo);
		mGameData.Receive_TuituInfo(retTuituBuildInfo, retTuituBlockInfo);
		BuildingManager.instance.GoToPassWarState();
	}

	/// <summary>
	/// Opens the scroll panel in map-file-select mode and shows the editor panel and Cube. It also
	/// hides the main UI and the login panel.
	/// </summary>
	private void EditorInit()
	{
		OpenCloseScrollPanel(true);
		ChangeScorllStage(ScorllState.eSS_MapFileSelect);
		OpenCloseMainUIPanel(false);
		mUIReference.EditorPanel.SetActiveRecursively(true);
		mUIReference.Cube.SetActiveRecursively(true);
		mUIReference.LoginPanel.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Widgets are first copied into a separate list so that RemoveWidget does not change
	/// dest.widgets while it is being enumerated. A null panel is ignored.
	/// </summary>
	private void RemovePanelWidget(UIPanel dest) {
		if(dest == null) {
			return;
		}
		
		List<UIWidget> widgets = new List<UIWidget>();
		foreach(UIWidget w in dest.widgets) {
			widgets.Add(w);
		}
		
		foreach(UIWidget w in widgets) {
			dest.RemoveWidget(w);
		}
	}
	
	/// <summary>
	/// Registers every UIWidget under the panel, inactive ones included, with that panel. Unlike
	/// RemovePanelWidget, this method has no null check.
	/// </summary>
	private void AppendPanelWidget(UIPanel dest) {
		UIWidget[] widgets = dest.gameObject.GetComponentsInChildren<UIWidget>(true);
		foreach(UIWidget w in widgets) {
			dest.AddWidget(w);
		}
	}
	
	/// <summary>
	/// Caches the unread-mail badge nodes and the report/mail tab views. It must run before
	/// ShowUnreadMail or the tab methods use these fields.
	/// </summary>
	private void MailInit()
	{
		// 设置邮件数量与层级
		Transform tfWorldMapButtonPanel = mUIReference.MainBottomLeft.transform.Find("BottomLeft Panel/BFReportBtn");
		mUnreadMailNumber = tfWorldMapButtonPanel.Find("UnreadMailLabel").GetComponent<UILabel>();
		mUnreadMailBG = tfWorldMapButtonPanel.Find("UnreadMailSprite").gameObject;//显示未读邮件提醒框
		
		// 战报Panel
		Transform tfBattleReportPanel = mUIReference.BattleReportPanel.transform;
		mBattleReportPanel_ReportView = tfBattleReportPanel.Find("ReportView").gameObject;
		mBattleReportPanel_MailView = tfBattleReportPanel.Find("MailView").gameObject;
		mBattleReportPanel_ReportTab = tfBattleReportPanel.Find("ReportTab/Background").GetComponent<UISprite>();
		mBattleReportPanel_MailTab = tfBattleReportPanel.Find("MailTab/Background").GetComponent<UISprite>();
		mBattleReportPanel_ReportScroll = tfBattleReportPanel.Find("ReportView/Scroll").gameObject;
		mBattleReportPanel_MailScroll = tfBattleReportPanel.Find("MailView/Scroll").gameObject;
		
		// 初始化显示
		ShowUnreadMail();
	}
	
	/// <summary>
	/// Only sends the request. The unread count is rebuilt in GetMailsComplete, which counts the
	/// entries in GameData.instance.MailList.
	/// </summary>
	private void GetMails()
	{
		NetMail.instance.GetMyMailList(1);
	}
	
	public void GetMailsComplete()
	{
		// The count is rebuilt from scratch, so it overwrites any increments made by
		// OnRecieveMail. Example: three mails with IsReaded values 0, 1, 0 give 2.
		mUnreadMail = 0;
		foreach(CntUserMailInfo info in GameData.instance.MailList)
		{
			if (info.IsReaded == 0)
			{
				mUnreadMail++;
			}
		}
		ShowUnreadMail();
	}
	
	public void OnRecieveMail()
	{
		// The counter always grows, but the badge is redrawn only in Main_State. In other states
		// the new value shows on the next ShowUnreadMail call.
		mUnreadMail++;
		
		// 自动改界面，显示新邮件通知只对自动改界面进行控制
		if (mCurState == UI_State.Main_State)
		{
			ShowUnreadMail();
		}
	}
	
	private void ShowUnreadMail()
	{
		// During the newbie guide the badge stays hidden whatever the count; mUnreadMail itself is
		// left unchanged.
		if(m_isNewbieGuide)
		{
			mUnreadMailNumber.gameObject.active = false;//设置未读邮件提醒位置
			mUnreadMailBG.active = false;
			return;
		}
		
		// A count of zero or less hides both the number label and its background, and the stale
		// text is not rewritten.
		bool show = (mUnreadMail > 0);
		mUnreadMailNumber.gameObject.active = show;//设置未读邮件提醒位置
		mUnreadMailBG.active = show;
		
		if(show)
		{
			mUnreadMailNumber.text = mUnreadMail.ToString();//设置未读邮件数量
		}
	}
	
	public void ReadAllMails()
	{
		// Each unread mail gets its own ReadMail request and is flagged read locally at once,
		// without waiting for a reply.
		foreach(CntUserMailInfo info in GameData.instance.MailList)
		{
			if (info.IsReaded == 0)
			{
				NetMail.instance.ReadMail(info.MailID);
				info.IsReaded = 1;//之前这里没有写，会导致在战报界面下不能自动清楚邮件气泡
			}
		}
		mUnreadMail = 0;
		ShowUnreadMail();
	}
	
	public void WarReportItemBtnFunc(Transform tf)
	{
		// tf must belong to a report item registered in m_ReportDict; any other transform makes
		// the dictionary indexer throw.
		ReportInfo reportInfo = m_ReportDict[tf.gameObject];
		m_curSelectEnemyID = reportInfo.userFightReportInfo.RelatedUserID;
		OpenCheckLookBtn(tf);
	}
	
	private void OpenCloseBattleReportPanel(bool isOpen)
	{
		mUIReference.BattleReportPanel.SetActiveRecursively(isOpen);
		// Besides deactivating, a closed panel is shifted 2500 units along x, and an opened panel
		// is placed back at the origin.
		mUIReference.BattleReportPanel.transform.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 0);//2012/12/30 为了保证连续两次使用摄像机绘制不会出现异常问题
	}
	
	/// <summary>
	/// Mail items are cloned fresh on every open, paired with ClearMails in CloseBattleReportPanel.
	/// The report tab is the one shown first.
	/// </summary>
	private void OpenBattleReportPanel()
	{
		//数据
		OpenCloseMainUIPanel(false);
		OpenCloseBattleReportPanel(true);
		OpenCloseScrollCamera(true);
		ChangeScorllStage(ScorllState.eSS_BattleReport);
		
		AddMails();
		BattleReportPanel_ShowReport();
	}
	
	public void BattleReportPanel_ShowReport()
	{
		mBattleReportPanel_ReportTab.spriteName = TAB_ACTIVE_SPRITE;
		mBattleReportPanel_MailTab.spriteName = TAB_INACTIVE_SPRITE;
		
		mBattleReportPanel_ReportView.SetActiveRecursively(true);
		mBattleReportPanel_MailView.SetActiveRecursively(false);
		
		SetLeftAndRigth(mUIReference.ScrollUICamera.gameObject, mBattleReportPanel_ReportScroll);
		
		// The scroll camera is reset to the origin and its drag momentum cleared, so each tab
		// opens at the top instead of where the last tab was scrolled.
		mUIReference.ScrollUICamera.transform.localPosition = Vector3.zero;
		mUIReference.ScrollUICamera.GetComponent<UIDraggableCamera>().ResetForMomentumAndSpring();
		
		//显示总体战报
		foreach(ReportInfo item in m_ReportDict.Values)
		{
			item.item.SetActiveRecursively(true);
			// Reports with FightBackState 1 have their counterattack button hidden. No branch here
			// turns it back on for the others.
			if(item.userFightReportInfo.FightBackState == 1)
			{
				item.CounterattackBtn.gameObject.SetActiveRecursively(false);
			}
		}
		
		//隐藏邮件
		foreach(MailInfo mail in mMailInfos)
		{
			mail.item.SetActiveRecursively(false);
		}
	}
	
	public void BattleReportPanel_ShowMail()
	{
		mBattleReportPanel_ReportTab.spriteName = TAB_INACTIVE_SPRITE;
		mBattleReportPanel_MailTab.spriteName = TAB_ACTIVE_SPRITE;
		
		mBattleReportPanel_ReportView.SetActiveRecursively(false);
		mBattleReportPanel_MailView.SetActiveRecursively(true);
		
		// The camera's scroll bounds are re-targeted to the mail scroll node. Both tabs share the
		// one ScrollUICamera.
		SetLeftAndRigth(mUIReference.ScrollUICamera.gameObject, mBattleReportPanel_MailScroll);
		
		mUIReference.ScrollUICamera.transform.localPosition = Vector3.zero;
		mUIReference.ScrollUICamera.GetComponent<UIDraggableCamera>().ResetForMomentumAndSpring();
		
		//隐藏总体战报
		foreach(ReportInfo item in m_ReportDict.Values)
		{
			item.item.SetActiveRecursively(false);
		}
		
		//显示邮件
		foreach(MailInfo mail in mMailInfos)
		{
			mail.item.SetActiveRecursively(true);
		}
		
		//设置所有邮件已读
		ReadAllMails();
	}
	
	public void CloseBattleReportPanel()
	{
		OpenCloseBattleReportPanel(false);
		OpenCloseScrollCamera(false);
		
		foreach(ReportInfo info in m_ReportDict.Values)
		{
			// Setting transform.parent keeps the world position in Unity, so the local position is
			// saved and restored. This keeps each item's layout offset under ReportList.
			GameObject go = info.item;
			Vector3 pos = go.transform.localPosition;
			go.transform.parent = mUIReference.ReportList.transform;
			go.transform.localPosition = pos;
		}
		
		mUIReference.ReportList.gameObject.SetActiveRecursively(false);
		
		// Destroys the cloned mail items so the next AddMails starts from an empty mMailInfos.
		ClearMails();
		OpenCloseScrollCamera(false);
		CloseCheckLookBtn();
		OpenCloseMainUIPanel(true);
		ExitUIState();
	}
	
	/// <summary>
	/// Nothing is cleared first. Calling this twice without ClearMails would stack duplicate items
	/// in mMailInfos.
	/// </summary>
	public void AddMails()
	{
		float offsetY = 0;
		int lineCount = 0;
		float offset = 0;
		
		foreach(CntUserMailInfo mailInfo in GameData.instance.MailList)
		{
			MailInfo mail = new MailInfo();
			mail.ID = mailInfo.MailID;
			
			GameObject item = GameObject.Instantiate(mUIReference.MailItem) as GameObject;
			mail.item = item;
			
			// Mail clones are parented under ShopListPanel, not under the mail view itself.
			item.transform.parent = mUIReference.ShopListPanel.transform;
			item.transform.localPosition = new Vector3(0, 0, 0);
			
			UILabel mailTypeLabel = item.transform.Find("MailType").GetComponent<UILabel>();
			UILabel titleLabel = item.transform.Find("Title").GetComponent<UILabel>();
			UILabel contentLabel = item.transform.Find("Content").GetComponent<UILabel>();
			UILabel timeLabel = item.transform.Find("Time").GetComponent<UILabel>();
			
			Transform mailBackgroud = item.transform.Find("background");
			Transform mailBG = item.transform.Find("bg");
			Transform mailDeleteBtn = item.transform.Find("DeleteBtn");
			BoxCollider bc = item.GetComponent<BoxCollider>();
			
			// A SendUserID of 0 takes the system-mail branch. The title is read as a numeric key
			// that picks a localized template, and '|'-separated fields from Context fill it in.
			if (mailInfo.SendUserID == 0)
			{
				int title = 0;
				// If the title is not a number, TryParse leaves title at 0, which falls to the
				// default branch and shows the raw title and context.
				int.TryParse(mailInfo.Title, out title);
				
				mailTypeLabel.text = LanguageConfig.GetText(500508);
				titleLabel.text = string.Empty;
				
				string[] split = mailInfo.Context.Split('|');
				
				switch(title)
				{
				case 10447:
				{
					// 激活码消息
					string context = LanguageConfig.GetText(500511);
					// The template cases index split[1] (and split[2] for the third case). The
					// Context must carry enough '|' fields, and split[1] must parse as an int
					// where int.Parse is used, or an exception ends the loop.
					int num = int.Parse(split[1]);
					context = ConvertReplaceString(context, new List<int>(){num});
					contentLabel.text = context;
					break;
				}
				case 10450:
				{
					// 生日蛋糕消息
					string context = LanguageConfig.GetText(500510);
					int num = int.Parse(split[1]);
					context = ConvertReplaceString(context, new List<int>(){num});
					contentLabel.text = context;
					break;
				}
				case 10452:
				{
					// 积分商路
					string context = LanguageConfig.GetText(700403);
					string event_name = split[1];
					string score = split[2];
					context = ConvertReplaceString(context, new List<string>(){score, event_name});
					contentLabel.text = context;
					break;
				}
				default:
				{
					titleLabel.text = mailInfo.Title;
					contentLabel.text = mailInfo.Context;
					break;
				}
				}
			}
			else
			{
				mailTypeLabel.text = LanguageConfig.GetText(500509);
				// Mails from users reuse the title label's color for the type label. System mails
				// keep the type label's own color.
				mailTypeLabel.color = titleLabel.color;
				
				titleLabel.text = mailInfo.Title;
				contentLabel.text = mailInfo.Context;
			}
			
			timeLabel.text = mailInfo.SendTime.ToString();
			item.transform.Find("DeleteBtn").gameObject.SetActiveRecursively(false);
			
			lineCount = contentLabel.curLineCount;
			// Each content line beyond the first adds 28 units. Example: 3 lines give an offset of
			// 56. The collider grows by 56 and its center moves down 28, so its top edge stays
			// put, while both backgrounds stretch by 56 and the delete button drops 56.
			offset = (lineCount - 1) * 28;
			bc.size += new Vector3(0, offset, 0);
			bc.center -= new Vector3(0, offset / 2, 0);
			mailBackgroud.localScale += new Vector3(0, offset, 0);
			mailBG.localScale += new Vector3(0, offset, 0);
			mailDeleteBtn.localPosition -= new Vector3(0, offset, 0);
			
			// 设置Mail位置
			item.transform.localPosition = new Vector3(0, MAIL_INIT - offsetY, 0);
			
			// 记录Mail信息
			mail.Height = mailBackgroud.localScale.y;
			// Heights accumulate so each mail sits directly below the previous one, at MAIL_INIT
			// minus the sum of the earlier heights. ResetMailPos repeats this from the stored
			// Height values.
			offsetY += mail.Height;
			mMailInfos.Add(mail);
		}
	}
	
	private void ClearMails()
	{
		foreach(MailInfo info in mMailInfos)
		{
			UnityEngine.Object.Destroy(info.item);
		}
		
		mMailInfos.Clear();
	}
	
	/// <summary>
	/// Used after a deletion to close the gap. It depends on mMailInfos order and on the Height
	/// recorded in AddMails.
	/// </summary>
	private void ResetMailPos()
	{
		float offsetY = 0;
		
		foreach(MailInfo info in mMailInfos)
		{
			info.item.transform.localPosition = new Vector3(0, MAIL_INIT - offsetY, 0);
			offsetY += info.Height;
		}
	}
	
	public void BattleReportPanel_OnMailBGBtnClick(GameObject mail)
	{
		// Only the clicked mail shows its delete button; any other visible delete button is
		// hidden, so at most one is open at a time.
		foreach(MailInfo info in mMailInfos)
		{
			GameObject mailDeleteBtn = info.item.transform.Find("DeleteBtn").gameObject;
			if (info.item == mail)
			{
				mailDeleteBtn.SetActiveRecursively(true);
			}
			else
			{
				if (mailDeleteBtn.active)
				{
					mailDeleteBtn.SetActiveRecursively(false);
				}
			}
		}
	}
	
	public void BattleReportPanel_OnMailDeleteBtnClick(GameObject mail)
	{
		foreach(MailInfo info in mMailInfos)
		{
			if (info.item == mail)
			{
				NetMail.instance.DelMail(info.ID);
				// Removing inside the foreach is followed at once by break, so the enumerator is
				// never advanced after the list has changed.
				mMailInfos.Remove(info);
				break;
			}
		}
		
		// The passed object is destroyed even if no mMailInfos entry matched it; in that case no
		// DelMail request is sent.
		GameObject.Destroy(mail);
		
		ResetMailPos();
	}
	
	/// <summary>
	/// Clears the mail items and sends one CleanMail request. mUnreadMail and the badge are not
	/// touched here.
	/// </summary>
	public void BattleReportPanel_OnClearMailBtnClick()
	{
		foreach(MailInfo info in mMailInfos)
		{
			UnityEngine.Object.Destroy(info.item);
		}
		mMailInfos.Clear();
		
		NetMail.instance.CleanMail();
	}
	
	private void RefreshBattleReportText()
	{
		// Rewrites the FightResult label on every report item with the same rule as
		// SetFightResult.
		Dictionary<GameObject, ReportInfo>.Enumerator it = m_ReportDict.GetEnumerator();
		while(it.MoveNext())
		{
			ReportInfo info = it.Current.Value;
			
			GameObject item = info.item;
			Transform tfFightResult = item.transform.FindChild("FightResult");
			UILabel labelFightResult = tfFightResult.GetComponent<UILabel>();
			labelFightResult.text = info.userFightReportInfo.FightResult == 4 ? LanguageConfig.GetText(130165):LanguageConfig.GetText(130166);
		}
	}
	
	public void AddReports(List<CntUserFightReportInfo> list)
	{
		//删除之前所有的任务项
		Dictionary<GameObject, ReportInfo>.Enumerator it = m_ReportDict.GetEnumerator();
		while(it.MoveNext())
		{
			ReportInfo info = it.Current.Value;
			UnityEngine.Object.Destroy(info.item);
		}
		m_ReportDict.Clear();
		 
		 //一遍批量添加新任务项
		foreach(CntUserFightReportInfo info in list)
		{
			AddReport(info);
		}
		
		List<ReportInfo> listFights = new List<ReportInfo>();
		foreach(ReportInfo report in m_ReportDict.Values)
		{
			listFights.Add(report);
		}
		
		// ReplayManager receives the ReportInfo entries actually created, which leaves out reports
		// AddReport skipped for a FightResult of 0.
		ReplayManager.Instance.Check(listFights);
		
		mUIReference.ReportList.SetActiveRecursively(false);
	}
	
	public void AddReport(CntUserFightReportInfo info)
	{
		Vector3 localPos = Vector3.zero;
		// Count is read before the new item is added, so the nth stored report sits
		// n·mReportItemOffsetY below mReportItemInitPos. Example: with two reports already stored,
		// the new one goes at initY − 2·offsetY. Skipped reports leave no gap.
		int count = m_ReportDict.Count;
		
		GameObject waritem = null;
		// A FightResult of 0 returns before anything is cloned or stored, so these reports never
		// appear. Because of this, the case 0 branch further down is never reached.
		if(info.FightResult == 0)
		{
			return;
		}
		waritem = (GameObject)GameObject.Instantiate(mUIReference.WarReportItem);
		waritem.name = info.RelatedRoleName;
		
		//加入字典
		ReportInfo rinfo = new ReportInfo();
		rinfo.item = waritem;
		rinfo.userFightReportInfo = info;
		rinfo.ID = info.RelatedUserID;
		
		waritem.transform.parent = mUIReference.ReportList.transform;
		waritem.transform.localPosition = new Vector3(mReportItemInitPos.x, mReportItemInitPos.y - count*mReportItemOffsetY, mReportItemInitPos.z);
		
		SetFightResult(waritem, info.FightResult);
		
		// 兵种部队icon
		List<Transform> tfs = HelperTool.GetChildrenTransform(waritem.transform, true);
		rinfo.iconList = HelperTool.FindChildTransform(tfs, "List").gameObject;
		
		string strTroop = string.Empty;
		string strMagic = string.Empty;
		string strNum = string.Empty;
		string strLevel = string.Empty;
		int index = 0;
		// Troop, magic and beast icons share one index. Each icon sits at
		// index·mSoldierIconOffsetX, and once mMaxConsumeItemCount icons exist, the remaining
		// loops are skipped. ResolveTroopConsume empties info.TroopConsume as it goes, since it
		// rewrites the field through ref.
		while(ResolveTroopConsume(ref info.TroopConsume, ref strTroop, ref strNum, ref strLevel))
		{
			int itemID = Convert.ToInt32(strTroop);
			TroopDescribeInfo troopsInfo = TroopDescribeConfig.GetInfo(itemID);
			int num = int.Parse(strNum);
			int lvl = int.Parse(strLevel);
			
			GameObject consumeIcon = (GameObject)GameObject.Instantiate(mUIReference.SoldierIconItem);
			// Each icon clone is named after the UIMain GameObject, not after the troop.
			consumeIcon.name = this.name;
			
			SetSoldierIcon(consumeIcon, troopsInfo.Icon);
			SetTroopNum(consumeIcon, num);
			// A level of 0, which is also what an entry without a '|' level part produces, removes
			// both the level label and its icon.
			if(lvl>0){
				consumeIcon.transform.Find("Level").GetComponent<UILabel>().text = strLevel;
			}else{
				UnityEngine.Object.Destroy(consumeIcon.transform.Find("Level").gameObject);
				UnityEngine.Object.Destroy(consumeIcon.transform.Find("LevelIcon").gameObject);
			}
			
			
			UIPanel up = consumeIcon.GetComponent<UIPanel>();
			// The clone's own UIPanel, if any, is destroyed before the clone is reparented under
			// the report's icon list.
			if(up!=null) UnityEngine.Object.Destroy(up);
			consumeIcon.transform.parent = rinfo.iconList.transform;
			consumeIcon.transform.localPosition = new Vector3(index*mSoldierIconOffsetX, -11, 0);
			index++;
			if(index>=mMaxConsumeItemCount){
				break;
			}
		}
		if(index<mMaxConsumeItemCount)
		{
			while(ResolveMagicConsume(ref info.MagicConsume, ref strMagic, ref strNum, ref strLevel))
			{
				int itemID = Convert.ToInt32(strMagic);
				MagicDescribeInfo magicInfo = MagicInfoConfig.GetDesInfo(itemID);
				int num = int.Parse(strNum);
				int lvl = int.Parse(strLevel);
				
				GameObject consumeIcon = (GameObject)GameObject.Instantiate(mUIReference.SoldierIconItem);
				consumeIcon.name = this.name;
				
				SetMagicIcon(consumeIcon, magicInfo.Icon);
				SetMagicNum(consumeIcon, num);
				
				if(lvl>0){
					consumeIcon.transform.Find("Level").GetComponent<UILabel>().text = strLevel;
				}else{
					UnityEngine.Object.Destroy(consumeIcon.transform.Find("Level").gameObject);
					UnityEngine.Object.Destroy(consumeIcon.transform.Find("LevelIcon").gameObject);
				}
				
				UIPanel up = consumeIcon.GetComponent<UIPanel>();
				if(up!=null) UnityEngine.Object.Destroy(up);
				
				consumeIcon.transform.parent = rinfo.iconList.transform;
				consumeIcon.transform.localPosition = new Vector3(index*mSoldierIconOffsetX, -11, 0);
				index++;
				if(index>=mMaxConsumeItemCount){
					break;
				}
			}
		}
		string strBeastID = string.Empty;
		string strQu = string.Empty;
		string strQq = string.Empty;
		string strBeastLevel = string.Empty;
		if(index<mMaxConsumeItemCount)
		{
			// Beast entries use a separate parser with four fields, and each beast always shows a
			// count of 1. Its level label is kept even when the level is 0.
			while(ResolveBeastConsume(ref info.AttachBeastConsume, ref strBeastID, ref strQu, ref strQq, ref strBeastLevel))
			{
				int beastItemID = Int32.Parse(strBeastID);
				int qu = Int32.Parse(strQu);
				int qq = Int32.Parse(strQq);
				int lv = Int32.Parse(strBeastLevel);
				BeastBattleInfo beastInfo = BeastConfig.GetAttrInfo(beastItemID, qu, qq);

				GameObject consumeIcon = (GameObject)GameObject.Instantiate(mUIReference.SoldierIconItem);
				consumeIcon.name = this.name;
				
				SetBeastIcon(consumeIcon, beastInfo.Icon);
				SetTroopNum(consumeIcon, 1);
				consumeIcon.transform.Find("Level").GetComponent<UILabel>().text = strBeastLevel;
				
				UIPanel up = consumeIcon.GetComponent<UIPanel>();
				if(up!=null) UnityEngine.Object.Destroy(up);
				
				consumeIcon.transform.parent = rinfo.iconList.transform;
				consumeIcon.transform.localPosition = new Vector3(index*mSoldierIconOffsetX, -11, 0);
				index++;
				if(index>=mMaxConsumeItemCount){
					break;
				}
			}
		}

		//显示资源
		tfs = HelperTool.GetChildrenTransform(waritem.transform, true);
		UILabel label = null;
		label = HelperTool.FindChildTransform(tfs, "CrystalNum").GetComponent<UILabel>();
		label.text = info.CrystalLoss.ToString();
		
		label = HelperTool.FindChildTransform(tfs, "HonorNum").GetComponent<UILabel>();
		label.text = info.GainHonor.ToString();
		// A negative honor gain recolors the label; a positive gain keeps the template's color.
		if (info.GainHonor < 0)
		{
			label.color = new Color(0.91f, 0.7f, 0.47f);
		}
		
		label = HelperTool.FindChildTransform(tfs, "GoldNum").GetComponent<UILabel>();
		label.text = info.GoldLoss.ToString();
		
		UILabel labelTime = HelperTool.FindChildTransform(tfs, "Time").GetComponent<UILabel>();
		SetTime(labelTime, info.FightTime);
		
		//显示被攻击对象信息和勋章
		UILabel labelUserName = HelperTool.FindChildTransform(tfs, "Playname").GetComponent<UILabel>();
		labelUserName.text = info.RelatedRoleName;
		
		UILabel labelLevel = HelperTool.FindChildTransform(tfs, "LevelNum").GetComponent<UILabel>();
		labelLevel.text = info.RelatedLevel.ToString();
		
		rinfo.grade = HelperTool.FindChildTransform(tfs, "grade").gameObject;
		rinfo.back = HelperTool.FindChildTransform(tfs, "back").gameObject;
		rinfo.background = HelperTool.FindChildTransform(tfs, "background").gameObject;
		
		rinfo.first = HelperTool.FindChildTransform(tfs, "first").gameObject;
		rinfo.second = HelperTool.FindChildTransform(tfs, "second").gameObject;
		rinfo.CounterattackBtn = HelperTool.FindChildTransform(tfs, "red");
		
		// A FightResult of 4 switches to the main_bar_BG background and hides the grade sprite.
		// Values 1, 2 and 3 select the copper, silver and gold grade sprites on the UI_frame_BG_5
		// background.
		if(info.FightResult == 4)
		{
			rinfo.background.GetComponent<UISprite>().spriteName = "main_bar_BG";
			rinfo.grade.transform.GetChild(0).GetComponent<UISprite>().enabled = false;
		}
		else
		{
			switch(info.FightResult)
			{
			case 0:
				rinfo.grade.transform.GetChild(0).GetComponent<UISprite>().enabled = false;
				break;
			case 1:
				rinfo.grade.transform.GetChild(0).GetComponent<UISprite>().spriteName = "copper";
				break;
			case 2:
				rinfo.grade.transform.GetChild(0).GetComponent<UISprite>().spriteName = "silver";
				break;
			case 3:
				rinfo.grade.transform.GetChild(0).GetComponent<UISprite>().spriteName = "gold";
				break;
			}
			rinfo.background.GetComponent<UISprite>().spriteName = "UI_frame_BG_5";
		}
		
		// The cloned GameObject is the key, which is how WarReportItemBtnFunc maps a clicked item
		// back to its report.
		m_ReportDict.Add(waritem, rinfo);
	}
	
	private void SetSoldierIcon(GameObject go, string icon)
	{
		Transform[] tfs = go.GetComponentsInChildren<Transform>(true);
		UISprite s = HelperTool.FindChildTransform(tfs, "IconSpr").GetComponent<UISprite>();
		s.spriteName = icon;
		// MakePixelPerfect resizes the widget to the new sprite's source size, so icons of
		// different sizes do not inherit the template's size.
		s.MakePixelPerfect();//就是将某个Widget的大小恢复原图大小；
	}
	
	private void SetMagicIcon(GameObject go, string icon)
	{
		//暂时不作区分
		SetSoldierIcon(go, icon);
	}
	
	private void SetBeastIcon(GameObject go, string icon)
	{
		Transform[] tfs = go.GetComponentsInChildren<Transform>(true);
		UISprite s = HelperTool.FindChildTransform(tfs, "IconSpr").GetComponent<UISprite>();
		
		// The atlas is switched before the sprite name is set, so the name is looked up in the
		// beast atlas and not in the template's default one.
		s.atlas =  mUIReference.BeastUIatlas;
		s.spriteName = icon;
		s.MakePixelPerfect();//就是将某个Widget的大小恢复原图大小；
	}
	
	private void SetFightResult(GameObject go, byte FightResult)
	{
		Transform tfFightResult = go.transform.FindChild("FightResult");
		UILabel labelFightResult = tfFightResult.GetComponent<UILabel>();
		// 4 selects text 130165; every other value, including 1–3, shows 130166.
		labelFightResult.text = FightResult == 4 ? LanguageConfig.GetText(130165):LanguageConfig.GetText(130166);
	}
	
	/// <summary>
	/// Pops one "id=num" or "id=num|level" entry off the front of a ';'-separated list and returns
	/// false once the list is empty. Example: "101=5|2;102=3" yields id "101", num "5", level "2"
	/// and leaves "102=3". The next call yields "102", "3", level "0" and leaves an empty string.
	/// </summary>
	private bool ResolveTroopConsume(ref string TroopConsume, ref string strTroopItemID, ref string strNum, ref string strLevel)
	{
		if(TroopConsume.Length <= 0)
			return false;
		
		// The entry is cut from a copy, so the ref parameter can be reassigned to the remainder
		// while the original text is still being read.
		string tmpconsume = string.Copy(TroopConsume);
		int nIndex = tmpconsume.IndexOf(';');
		string sub;
		if(nIndex < 0)
		{
			sub = tmpconsume;
			TroopConsume = string.Empty;
		}
		else
		{
			sub = tmpconsume.Substring(0, nIndex);
			TroopConsume = tmpconsume.Substring(nIndex + 1, tmpconsume.Length - nIndex - 1);
		}
		
		nIndex = sub.IndexOf('=');
		// Each entry must contain '='. Without it IndexOf returns -1 and Substring throws.
		strTroopItemID = sub.Substring(0, nIndex);
		
		
		// The '|' is searched within the single entry only, so a level mark in a later entry
		// cannot be picked up.
		int levelIndex = sub.IndexOf('|');
		if(levelIndex != -1)
		{
			strNum = sub.Substring(nIndex + 1, levelIndex - nIndex - 1);
			strLevel = sub.Substring(levelIndex + 1, sub.Length - levelIndex - 1);
		}
		else
		{
			strNum = sub.Substring(nIndex + 1, sub.Length - nIndex - 1);
			strLevel = "0";
		}
		
		return true;
	}
	
	private bool ResolveMagicConsume(ref string MagicConsume, ref string strMagicItemID, ref string strNum, ref string strLevel)
	{
		// Magic consume strings use the same "id=num|level;" format, so parsing is delegated
		// unchanged.
		return ResolveTroopConsume(ref MagicConsume, ref strMagicItemID, ref strNum, ref strLevel);
	}
}
