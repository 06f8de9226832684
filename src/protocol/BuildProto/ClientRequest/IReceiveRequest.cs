using System;

namespace protocol.BuildProto.ClientRequest
{
	/// <summary>
	/// 跟客户端链接相关的请求方法
	/// </summary>
	public interface IReceiveRequest
	{
		/// <summary>
		/// 资源产出暂停通知
		/// </summary>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="rescStoreNum">资源储存数</param>
		/// <param name="lastRescOutTime">上次资源产出时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_NotifyRescProducePause(System.Int32 buildID, System.Int32 rescStoreNum, System.String lastRescOutTime, System.Int32 sessionID);

		/// <summary>
		/// 资源产出开始通知
		/// </summary>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="rescStoreNum">资源储存数</param>
		/// <param name="lastRescOutTime">上次资源产出时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_NotifyRescProduceResume(System.Int32 buildID, System.Int32 rescStoreNum, System.String lastRescOutTime, System.Int32 sessionID);

		/// <summary>
		/// 战队训练器训练暂停通知
		/// </summary>
		/// <param name="buildID">战队训练器编号</param>
		/// <param name="troopItemID">战队道具编号</param>
		/// <param name="state">训练状态</param>
		/// <param name="trnStartTime">训练开始时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_NotifyTroopTrainPause(System.Int32 buildID, System.Int32 troopItemID, byte state, System.String trnStartTime, System.Int32 sessionID);

		/// <summary>
		/// 战队训练器训练开始通知
		/// </summary>
		/// <param name="buildID">战队训练器编号</param>
		/// <param name="troopItemID">战队道具编号</param>
		/// <param name="state">训练状态</param>
		/// <param name="trnStartTime">训练开始时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_NotifyTroopTrainResume(System.Int32 buildID, System.Int32 troopItemID, byte state, System.String trnStartTime, System.Int32 sessionID);

		/// <summary>
		/// 战队研究所研究暂停通知
		/// </summary>
		/// <param name="troopItemID">战队道具编号</param>
		/// <param name="state">升级状态</param>
		/// <param name="updStartTime">升级开始时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_NotifyTroopUpgradePause(System.Int32 troopItemID, byte state, System.String updStartTime, System.Int32 sessionID);

		/// <summary>
		/// 战队研究所研究开始通知
		/// </summary>
		/// <param name="troopItemID">战队道具编号</param>
		/// <param name="state">升级状态</param>
		/// <param name="updStartTime">升级开始时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_NotifyTroopUpgradeResume(System.Int32 troopItemID, byte state, System.String updStartTime, System.Int32 sessionID);

		/// <summary>
		/// 战队秘法训练器训练暂停通知
		/// </summary>
		/// <param name="buildID">战队秘法训练器编号</param>
		/// <param name="magicItemID">战队秘法道具编号</param>
		/// <param name="state">训练状态</param>
		/// <param name="trnStartTime">训练开始时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_NotifyMagicPracticePause(System.Int32 buildID, System.Int32 magicItemID, byte state, System.String trnStartTime, System.Int32 sessionID);

		/// <summary>
		/// 战队秘法训练器训练开始通知
		/// </summary>
		/// <param name="buildID">战队秘法训练器编号</param>
		/// <param name="magicItemID">战队秘法道具编号</param>
		/// <param name="state">训练状态</param>
		/// <param name="trnStartTime">训练开始时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_NotifyMagicPracticeResume(System.Int32 buildID, System.Int32 magicItemID, byte state, System.String trnStartTime, System.Int32 sessionID);

		/// <summary>
		/// 战队秘法所研究暂停通知
		/// </summary>
		/// <param name="magicItemID">战队秘法道具编号</param>
		/// <param name="state">升级状态</param>
		/// <param name="updStartTime">升级开始时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_NotifyMagicUpgradePause(System.Int32 magicItemID, byte state, System.String updStartTime, System.Int32 sessionID);

		/// <summary>
		/// 战队秘法所研究开始通知
		/// </summary>
		/// <param name="magicItemID">战队秘法道具编号</param>
		/// <param name="state">升级状态</param>
		/// <param name="updStartTime">升级开始时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_NotifyMagicUpgradeResume(System.Int32 magicItemID, byte state, System.String updStartTime, System.Int32 sessionID);

		/// <summary>
		/// 建筑物建造失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingConstructFail(PtKeyValueInfo errinfo, System.Int32 buildID, System.Int32 sessionID);

		/// <summary>
		/// 建筑物建造OK
		/// </summary>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="level">点位等级</param>
		/// <param name="state">状态</param>
		/// <param name="updStartTime">升级开始时间</param>
		/// <param name="rescStoreNum">资源储存数</param>
		/// <param name="lastRescOutTime">上次资源产出时间</param>
		/// <param name="consumeRescType">消耗的资源类型</param>
		/// <param name="consumeRescNum">消耗的资源数量</param>
		/// <param name="leftRescNum">剩下的资源数量</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingConstructOK(System.Int32 buildID, byte level, byte state, System.String updStartTime, System.Int32 rescStoreNum, System.String lastRescOutTime, byte consumeRescType, System.Int32 consumeRescNum, System.Int32 leftRescNum, System.Int32 sessionID);

		/// <summary>
		/// 建筑物升级失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingUpgradeFail(PtKeyValueInfo errinfo, System.Int32 buildID, System.Int32 sessionID);

		/// <summary>
		/// 建筑物升级OK
		/// </summary>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="state">状态</param>
		/// <param name="updStartTime">升级开始时间</param>
		/// <param name="rescStoreNum">资源储存数</param>
		/// <param name="lastRescOutTime">上次资源产出时间</param>
		/// <param name="consumeRescType">消耗的资源类型</param>
		/// <param name="consumeRescNum">消耗的资源数量</param>
		/// <param name="leftRescNum">剩下的资源数量</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingUpgradeOK(System.Int32 buildID, byte state, System.String updStartTime, System.Int32 rescStoreNum, System.String lastRescOutTime, byte consumeRescType, System.Int32 consumeRescNum, System.Int32 leftRescNum, System.Int32 sessionID);

		/// <summary>
		/// 建筑物升级完成或建造完成失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingFinishFail(PtKeyValueInfo errinfo, System.Int32 buildID, System.Int32 sessionID);

		/// <summary>
		/// 建筑物升级完成或建造点位OK
		/// </summary>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="level">点位等级</param>
		/// <param name="state">状态</param>
		/// <param name="rescStoreNum">资源储存数</param>
		/// <param name="lastRescOutTime">上次资源产出时间</param>
		/// <param name="getExp">玩家获得的经验</param>
		/// <param name="roleLevel">角色等级</param>
		/// <param name="roleExp">获取经验后的角色经验值</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingFinishOK(System.Int32 buildID, byte level, byte state, System.Int32 rescStoreNum, System.String lastRescOutTime, System.Int32 getExp, byte roleLevel, System.Int32 roleExp, System.Int32 sessionID);

		/// <summary>
		/// 收资源失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="gatherRescNum">收集的资源数量</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingGatherFail(PtKeyValueInfo errinfo, System.Int32 buildID, System.Int32 gatherRescNum, System.Int32 sessionID);

		/// <summary>
		/// 收资源OK
		/// </summary>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="gatherRescNum">收集的资源数量</param>
		/// <param name="rescStoreNum">资源储存数</param>
		/// <param name="lastRescOutTime">上次资源产出时间</param>
		/// <param name="currRescNum">当前获取到的资源总数</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingGatherOK(System.Int32 buildID, System.Int32 gatherRescNum, System.Int32 rescStoreNum, System.String lastRescOutTime, System.Int32 currRescNum, System.Int32 sessionID);

		/// <summary>
		/// 放弃资源失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="backRescType">返还的资源类型</param>
		/// <param name="backRescNum">返还的资源数量</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingCancelFail(PtKeyValueInfo errinfo, System.Int32 buildID, byte backRescType, System.Int32 backRescNum, System.Int32 sessionID);

		/// <summary>
		/// 放弃资源OK
		/// </summary>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="state">状态</param>
		/// <param name="rescStoreNum">资源储存数</param>
		/// <param name="lastRescOutTime">上次资源产出时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingCancelOK(System.Int32 buildID, byte state, System.Int32 rescStoreNum, System.String lastRescOutTime, System.Int32 sessionID);

		/// <summary>
		/// 建筑物升级加速失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="accelerateTime">要缩减的升级时间</param>
		/// <param name="consumeCashNum">消耗的宝石数量</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingAccelerateFail(PtKeyValueInfo errinfo, System.Int32 buildID, System.String accelerateTime, System.Int32 consumeCashNum, System.Int32 sessionID);

		/// <summary>
		/// 建筑物升级加速OK
		/// </summary>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="level">点位等级</param>
		/// <param name="state">状态</param>
		/// <param name="rescStoreNum">资源储存数</param>
		/// <param name="lastRescOutTime">上次资源产出时间</param>
		/// <param name="leftCashNum">剩下的宝石数量</param>
		/// <param name="getExp">玩家获得的经验</param>
		/// <param name="roleLevel">角色等级</param>
		/// <param name="roleExp">获取经验后的角色经验值</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingAccelerateOK(System.Int32 buildID, byte level, byte state, System.Int32 rescStoreNum, System.String lastRescOutTime, System.Int32 leftCashNum, System.Int32 getExp, byte roleLevel, System.Int32 roleExp, System.Int32 sessionID);

		/// <summary>
		/// 建筑物移动失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="oldPosX">原位置X</param>
		/// <param name="oldPosY">原位置Y</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingMoveFail(PtKeyValueInfo errinfo, System.Int32 buildID, System.Int16 oldPosX, System.Int16 oldPosY, System.Int32 sessionID);

		/// <summary>
		/// 建筑物移动OK
		/// </summary>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingMoveOK(System.Int32 buildID, System.Int32 sessionID);

		/// <summary>
		/// 建筑物拆除失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingDestroyFail(PtKeyValueInfo errinfo, System.Int32 buildID, System.Int32 sessionID);

		/// <summary>
		/// 建筑物拆除OK
		/// </summary>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingDestroyOK(System.Int32 buildID, System.Int32 sessionID);

		/// <summary>
		/// 建筑物出售失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="getRescType">获取的资源类型</param>
		/// <param name="getRescNum">获取的资源数量</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingSellFail(PtKeyValueInfo errinfo, System.Int32 buildID, System.Byte getRescType, System.Int32 getRescNum, System.Int32 sessionID);

		/// <summary>
		/// 建筑物出售OK
		/// </summary>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingSellOK(System.Int32 buildID, System.Int32 sessionID);

		/// <summary>
		/// 设置废墟位置失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="debrisID">废墟编码</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_SetDebrisPosFail(PtKeyValueInfo errinfo, System.Int32 debrisID, System.Int32 sessionID);

		/// <summary>
		/// 设置废墟位置OK
		/// </summary>
		/// <param name="debrisID">废墟编码</param>
		/// <param name="posX">位置x</param>
		/// <param name="posY">位置y</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_SetDebrisPosOK(System.Int32 debrisID, System.Int16 posX, System.Int16 posY, System.Int32 sessionID);

		/// <summary>
		/// 清除废墟失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="debrisID">废墟编号</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_DebrisClearFail(PtKeyValueInfo errinfo, System.Int32 debrisID, System.Int32 sessionID);

		/// <summary>
		/// 清除废墟OK
		/// </summary>
		/// <param name="debrisID">废墟编号</param>
		/// <param name="state">废墟状态</param>
		/// <param name="cleanStartTime">清除开始时间</param>
		/// <param name="consumeRescType">消耗的资源类型</param>
		/// <param name="consumeRescNum">消耗的资源数量</param>
		/// <param name="leftRescNum">剩下的资源数量</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_DebrisClearOK(System.Int32 debrisID, byte state, System.String cleanStartTime, byte consumeRescType, System.Int32 consumeRescNum, System.Int32 leftRescNum, System.Int32 sessionID);

		/// <summary>
		/// 清除废墟完成失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="debrisID">废墟编号</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_DebrisClearFinishFail(PtKeyValueInfo errinfo, System.Int32 debrisID, System.Int32 sessionID);

		/// <summary>
		/// 清除废墟完成OK
		/// </summary>
		/// <param name="debrisID">废墟编号</param>
		/// <param name="getCash">获得的宝石</param>
		/// <param name="leftCashNum">剩下的宝石数量</param>
		/// <param name="getExp">玩家获得的经验</param>
		/// <param name="roleLevel">角色等级</param>
		/// <param name="roleExp">获取经验后的角色经验值</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_DebrisClearFinishOK(System.Int32 debrisID, System.Int32 getCash, System.Int32 leftCashNum, System.Int32 getExp, byte roleLevel, System.Int32 roleExp, System.Int32 sessionID);

		/// <summary>
		/// 废墟清除放弃失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="debrisID">废墟编号</param>
		/// <param name="backRescType">返还的资源类型</param>
		/// <param name="backRescNum">返还的资源数量</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_DebrisClearCancelFail(PtKeyValueInfo errinfo, System.Int32 debrisID, byte backRescType, System.Int32 backRescNum, System.Int32 sessionID);

		/// <summary>
		/// 废墟清除放弃OK
		/// </summary>
		/// <param name="debrisID">废墟编号</param>
		/// <param name="state">废墟状态</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_DebrisClearCancelOK(System.Int32 debrisID, byte state, System.Int32 sessionID);

		/// <summary>
		/// 废墟清除加速失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="debrisID">废墟编号</param>
		/// <param name="accelerateTime">要缩减的时间</param>
		/// <param name="consumeCashNum">消耗的宝石数量</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_DebrisClearAccelerateFail(PtKeyValueInfo errinfo, System.Int32 debrisID, System.String accelerateTime, System.Int32 consumeCashNum, System.Int32 sessionID);

		/// <summary>
		/// 废墟清除加速OK
		/// </summary>
		/// <param name="debrisID">废墟编号</param>
		/// <param name="consumeCashNum">消耗的宝石数量</param>
		/// <param name="getCash">获得的宝石数量</param>
		/// <param name="leftCashNum">剩下的宝石数量</param>
		/// <param name="getExp">玩家获得的经验</param>
		/// <param name="roleLevel">角色等级</param>
		/// <param name="roleExp">获取经验后的角色经验值</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_DebrisClearAccelerateOK(System.Int32 debrisID, System.Int32 consumeCashNum, System.Int32 getCash, System.Int32 leftCashNum, System.Int32 getExp, byte roleLevel, System.Int32 roleExp, System.Int32 sessionID);

		/// <summary>
		/// 建筑物转产模式失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="newBuildItemID">转产目的物品编号</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingModeSwitchFail(PtKeyValueInfo errinfo, System.Int32 buildID, System.Int32 newBuildItemID, System.Int32 sessionID);

		/// <summary>
		/// 建筑物转产模式OK
		/// </summary>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="oldBuildItemID">原物品编号</param>
		/// <param name="newBuildItemID">转产目的物品编号</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingModeSwitchOK(System.Int32 buildID, System.Int32 oldBuildItemID, System.Int32 newBuildItemID, System.Int32 sessionID);

		/// <summary>
		/// 建筑物充能失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="consumeCrystal">消耗的水晶</param>
		/// <param name="rescStoreNum">资源储存数</param>
		/// <param name="lastRescOutTime">上次资源产出时间</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingFillEnergyFail(PtKeyValueInfo errinfo, System.Int32 buildID, System.Int32 consumeCrystal, System.Int32 rescStoreNum, System.String lastRescOutTime, System.Int32 sessionID);

		/// <summary>
		/// 建筑物充能OK
		/// </summary>
		/// <param name="buildID">建筑物编号</param>
		/// <param name="consumeCrystal">消耗的水晶</param>
		/// <param name="rescStoreNum">资源储存数</param>
		/// <param name="lastRescOutTime">上次资源产出时间</param>
		/// <param name="leftCrystalNum">消耗水晶后的剩余数量</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BuildingFillEnergyOK(System.Int32 buildID, System.Int32 consumeCrystal, System.Int32 rescStoreNum, System.String lastRescOutTime, System.Int32 leftCrystalNum, System.Int32 sessionID);

	}
}
