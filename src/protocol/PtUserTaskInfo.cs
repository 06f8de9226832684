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
	/// Codes are sparse and grouped: 1–4 for growth, 10–17 for match fights, 30s and 40 for social
	/// actions.
	/// </summary>
	public enum EnumTaskCondType
	{
		ETCT_Unknown = 0,
		ETCT_RoleLevel = 1,					//　英雄等级
		ETCT_BuildLevel = 2,				//　建筑等级
		ETCT_RescOutput = 3,				//　资源产量
		ETCT_TroopOutput = 4,				//　士兵产量
		ETCT_PlunderRescInMatchFight = 10,	//　比赛战斗掠夺资源
		ETCT_WinTimesInMatchFight = 11,		//　比赛战斗胜利次数
		/// <summary>
		/// Per its note, progress is honor times 10, so earning 5 honor counts as 50 toward the
		/// target.
		/// </summary>
		ETCT_GetHonorInMatchFight = 12,		//　比赛战斗获得荣誉*10
		ETCT_GetCupInTuituFight = 13,		//　推图战斗获得奖杯
		ETCT_DestroyBuildInMatchFight = 14,	//　比赛战斗摧毁城镇建筑
		ETCT_DestroyInBuildInMatchFight = 15,	//　比赛战斗摧毁内部建筑
		ETCT_WinTimesInMatchDefense = 16,	//　比赛防守胜利次数
		ETCT_KillTroopInMatchDefense = 17,	//　比赛防守歼灭士兵
		ETCT_CollectGoods = 32,				//　采集物资
		ETCT_SharePhoto = 34,				//　分享图片
		ETCT_GiveAppScore = 35,				//　给应用评分
		ETCT_MessageInvite = 38,			//　短信邀请
		ETCT_BindAccount = 40,				//　绑定账号
	};

	/// <summary>
	/// Progress values are strings: DataWhenCreate is the baseline and C_DataCurrent the latest
	/// value. C_IsReach flags completion.
	/// </summary>
	public struct PtCntUserTaskCondInfo
	{
		public byte CondID;
		public string DataWhenCreate;
		public string C_DataCurrent;
		public byte C_IsReach;
	}

	public struct PtCntUserTaskInfo
	{
		public int TaskID;
		public byte State;
		public PtCntUserTaskCondList CondList;
	}
}
