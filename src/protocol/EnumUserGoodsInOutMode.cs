//---------------------------------------------------------
//------------  !!!WARNING!!!  ---------------------------
//------------ The Codes are Generated Automatically By ---------------
//-------- Dbcache2008_TakidoPack更新.date/Tools/ProtoTool.exe --
//------------ DO NOT MODIFY!!!   ---------------------------
//-------- Breviloquence takes place of verbosity in Codes -------
//---------------------------------------------------------
using System.Net.Sockets ;
using com.quatevo.coder ;
using protocol ;


namespace protocol
{
	/// <summary>
	/// Inflow modes run from 1 to 16 and outflow modes from 61 upward. 101 is renewal. A range
	/// check can separate gains from spends.
	/// </summary>
	public enum EnumUserGoodsInOutMode
	{
		EUGIOM_Unknown = 0,
		EUGIOM_MallBuy = 1,			//　商城购买
		EUGIOM_TradeGet = 2,		//　市场购得
		EUGIOM_SysPresent = 3,		//　系统赠送
		EUGIOM_PlayerPresent = 4,	//　玩家赠送
		EUGIOM_TaskGet = 5,			//　任务得到
		EUGIOM_DropDown = 6,		//　战闯掉落
		EUGIOM_EquipDown = 7,		//　装备利用
		EUGIOM_RoomUnset = 8,		//　房间放回
		EUGIOM_ChestOpen = 9,		//　宝箱开出
		EUGIOM_SysBack = 10,		//　系统返还
		EUGIOM_ActiveCard = 11,		//　激活卡
		EUGIOM_EventGet = 12,		//　事件获得
		EUGIOM_ExchangeIn = 13,		//　兑换获得
		EUGIOM_MailAttachRecv = 14,	//　邮件附件接收
		EUGIOM_LuckyDraw = 15,		//　幸运抽奖
		EUGIOM_Activity = 16,		//　活动获得
		EUGIOM_GoodsUse = 61,		//　物品使用
		EUGIOM_TradeOut = 62,		//　市场出售
		EUGIOM_GoodsBack = 63,		//　物品返回
		EUGIOM_PresentPlayer = 64,	//　赠送玩家
		EUGIOM_TaskOut = 65,		//　任务消耗
		EUGIOM_EquipUp = 67,		//　装备佩戴
		EUGIOM_RoomSet = 68,		//　房间安置
		EUGIOM_SysAdjust = 69,		//　系统调整
		EUGIOM_ExchangeOut = 73,	//　兑换消耗
		EUGIOM_MailAttachSend = 74,	//　邮件附件发送
		EUGIOM_Renew = 101,			//　续期
	};
}
