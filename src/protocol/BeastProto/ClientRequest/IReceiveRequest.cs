using System;

namespace protocol.BeastProto.ClientRequest
{
	/// <summary>
	/// 跟客户端链接相关的请求方法
	/// </summary>
	public interface IReceiveRequest
	{
		/// <summary>
		/// 解绑神兽失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="beastID">要解绑的神兽编码</param>
		/// <param name="bindCages">绑定笼数</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_UntieBeastFail(PtKeyValueInfo errinfo, System.Int32 beastID, System.Int32 bindCages, System.Int32 sessionID);

		/// <summary>
		/// 解绑神兽成功
		/// </summary>
		/// <param name="beastID">要解绑的神兽编码</param>
		/// <param name="state">神兽状态</param>
		/// <param name="stateChangeTime">状态改变时间</param>
		/// <param name="bindCages">绑定笼数</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_UntieBeastOK(System.Int32 beastID, byte state, System.String stateChangeTime, System.Int32 bindCages, System.Int32 sessionID);

		/// <summary>
		/// 绑定神兽失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="beastID">要绑定的神兽编码</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_TieBeastFail(PtKeyValueInfo errinfo, System.Int32 beastID, System.Int32 sessionID);

		/// <summary>
		/// 绑定神兽成功
		/// </summary>
		/// <param name="beastID">要绑定的神兽编码</param>
		/// <param name="state">神兽状态</param>
		/// <param name="stateChangeTime">状态改变时间</param>
		/// <param name="bindCages">绑定笼数</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_TieBeastOK(System.Int32 beastID, byte state, System.String stateChangeTime, System.Int32 bindCages, System.Int32 sessionID);

		/// <summary>
		/// 修改神兽血量失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="beastID">神兽编码</param>
		/// <param name="currHP">当前HP</param>
		/// <param name="lastHPCalcTime">上次HP刷新时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_UpdateBeastHPFail(PtKeyValueInfo errinfo, System.Int32 beastID, System.Int32 currHP, System.String lastHPCalcTime, System.Int32 sessionID);

		/// <summary>
		/// 修改神兽血量成功
		/// </summary>
		/// <param name="beastID">神兽编码</param>
		/// <param name="currHP">当前HP</param>
		/// <param name="lastHPCalcTime">上次HP刷新时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_UpdateBeastHPOK(System.Int32 beastID, System.Int32 currHP, System.String lastHPCalcTime, System.Int32 sessionID);

		/// <summary>
		/// 恢复神兽生命值失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="beastID">神兽编码</param>
		/// <param name="currHP">当前神兽HP</param>
		/// <param name="lastHPCalcTime">上次刷新HP的时间</param>
		/// <param name="consumedCash">消耗的现金</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_RestoreBeastHPFail(PtKeyValueInfo errinfo, System.Int32 beastID, System.Int32 currHP, System.String lastHPCalcTime, System.Int32 consumedCash, System.Int32 sessionID);

		/// <summary>
		/// 恢复神兽生命值成功
		/// </summary>
		/// <param name="beastID">神兽编码</param>
		/// <param name="currHP">当前神兽HP</param>
		/// <param name="lastHPCalcTime">上次刷新HP的时间</param>
		/// <param name="consumedCash">消耗的现金</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_RestoreBeastHPOK(System.Int32 beastID, System.Int32 currHP, System.String lastHPCalcTime, System.Int32 consumedCash, System.Int32 sessionID);

		/// <summary>
		/// 神兽升级失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="beastID">神兽编码</param>
		/// <param name="targetLevel">将要升级到的等级</param>
		/// <param name="consumedMarrow">消耗的骨髓</param>
		/// <param name="consumedCash">消耗的宝石</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BeastLevelupFail(PtKeyValueInfo errinfo, System.Int32 beastID, byte targetLevel, System.Int32 consumedMarrow, System.Int32 consumedCash, System.Int32 sessionID);

		/// <summary>
		/// 神兽升级成功
		/// </summary>
		/// <param name="usebeast">神兽信息</param>
		/// <param name="consumedMarrow">消耗的骨髓</param>
		/// <param name="consumedCash">消耗的宝石</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BeastLevelupOK(PtCntUserBeastInfo usebeast, System.Int32 consumedMarrow, System.Int32 consumedCash, System.Int32 sessionID);

		/// <summary>
		/// 神兽分解失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="beastID">神兽编码</param>
		/// <param name="backMarrow">返还骨髓</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BeastDecomposeFail(PtKeyValueInfo errinfo, System.Int32 beastID, System.Int32 backMarrow, System.Int32 sessionID);

		/// <summary>
		/// 神兽分解成功
		/// </summary>
		/// <param name="beastID">神兽编码</param>
		/// <param name="backMarrow">返还骨髓</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BeastDecomposeOK(System.Int32 beastID, System.Int32 backMarrow, System.Int32 sessionID);

		/// <summary>
		/// 神兽进阶失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="beastID">神兽编码</param>
		/// <param name="targetQuality">目标品阶</param>
		/// <param name="consumedBeastList">消耗的材料神兽</param>
		/// <param name="consumedCrystal">消耗的水晶</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BeastEvolutionFail(PtKeyValueInfo errinfo, System.Int32 beastID, byte targetQuality, PtIntList consumedBeastList, System.Int32 consumedCrystal, System.Int32 sessionID);

		/// <summary>
		/// 神兽进阶成功
		/// </summary>
		/// <param name="usebeast">神兽信息</param>
		/// <param name="consumedBeastList">消耗的材料神兽</param>
		/// <param name="consumedCrystal">消耗的水晶</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BeastEvolutionOK(PtCntUserBeastInfo usebeast, PtIntList consumedBeastList, System.Int32 consumedCrystal, System.Int32 sessionID);

		/// <summary>
		/// 神兽投骰子失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="consumedCash">要消耗的宝石</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BeastBallotByCashFail(PtKeyValueInfo errinfo, System.Int32 consumedCash, System.Int32 sessionID);

		/// <summary>
		/// 神兽投骰子成功
		/// </summary>
		/// <param name="usebeast">神兽列表</param>
		/// <param name="consumedCash">要消耗的宝石</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BeastBallotByCashOK(PtCntUserBeastInfo usebeast, System.Int32 consumedCash, System.Int32 sessionID);

		/// <summary>
		/// 战队贡献投骰子失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="consumedGuildScore">要消耗的战队贡献</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BeastBallotByGuildScoreFail(PtKeyValueInfo errinfo, System.Int32 consumedGuildScore, System.Int32 sessionID);

		/// <summary>
		/// 战队贡献投骰子成功
		/// </summary>
		/// <param name="usebeast">神兽列表</param>
		/// <param name="consumedGuildScore">要消耗的战队贡献</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BeastBallotByGuildScoreOK(PtCntUserBeastInfo usebeast, System.Int32 consumedGuildScore, System.Int32 sessionID);

		/// <summary>
		/// 投骰子10连抽失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="consumedCash">要消耗的宝石</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BeastBallotByCashTenEvenFail(PtKeyValueInfo errinfo, System.Int32 consumedCash, System.Int32 sessionID);

		/// <summary>
		/// 投骰子10连抽成功
		/// </summary>
		/// <param name="usebeastlist">神兽列表</param>
		/// <param name="consumedCash">要消耗的宝石</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BeastBallotByCashTenEvenOK(PtCntUserBeastList usebeastlist, System.Int32 consumedCash, System.Int32 sessionID);

	}
}
