using System;
using TNetSdk;
using UnityEngine;
using protocol;
using protocol.BeastProto;
using ClientRequest = protocol.BeastProto.ClientRequest;
using ClientCallback = protocol.BeastProto.ClientCallback;
using dataprotocol;

/// <summary>
/// Lazily created singleton that sends creature requests to the LS session and receives its replies
/// through the IReceiveRequest callbacks; Fail handlers only log unless noted.
/// </summary>
public class NetBeast : ClientRequest.IReceiveRequest
{
    static NetBeast sInstance;
    public static NetBeast instance
    {
        get
        {
            // Not locked, so this relies on being reached only from the main thread; two threads
            // could each build an instance.
            if (sInstance == null)
            {
                sInstance = new NetBeast();
            }
            return sInstance;
        }
    }
    /// <summary>
    /// Bound once in the constructor, so NetControl.netbase must already exist when instance is
    /// first read, or every later send dereferences null.
    /// </summary>
    Netbase netbase;
    private NetBeast()
    {
        netbase = NetControl.netbase;
    }

    //解锁一个召唤兽
    public void UntieBeast(int beastID,int bindCages)
    {
        // Every request pre-increments UsedOrderId so each message carries a fresh order id; the
        // shared counter is also bumped by other senders.
        Byte[] buf = ClientCallback.SendCallback.C2LS_UntieBeast(++netbase.UsedOrderId,beastID,bindCages);
        netbase.SendMsg(netbase.m_asSid,buf);
    }

    /// <summary>
    /// 解锁Error response
    /// 错误类型：错误信息			errinfo
    /// NOT OWNER	/*不是该角色的召唤兽*/	if (uinfo._bRet == 0) 
    /// NOT IDLE	/*没在笼子里，不能放出来*/	if (uinfo._bRet == 1) 
    /// NOT ENOUGH CAGE		if (uinfo._bRet == 2) 
    /// ORIGINAL STATE		if (uinfo._bRet == 3) 
    /// </summary>
    /// <param name="errinfo"></param>
    /// <param name="beastID"></param>
    /// <param name="bindCages"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_UntieBeastFail(PtKeyValueInfo errinfo, int beastID, int bindCages, int sessionID)
    {
        Debug.Log("On_LS2C_UntieBeastFail="+ErrorInfoConfig.GetError(errinfo.Value));
    }
  
    public void On_LS2C_UntieBeastOK(int beastID, byte state, string stateChangeTime, int bindCages, int sessionID)
    {
        Debug.Log("On_LS2C_UntieBeastOK="+ beastID);
        // Only the id is passed on; the returned state, change time and cage count are not used
        // here.
        SummonedBeastManager.instance.BeastReleaseOk(beastID);
    }

    //收回一个召唤兽
    public void TieBeast(int beastID)
    {
        Byte[] buf = ClientCallback.SendCallback.C2LS_TieBeast(++netbase.UsedOrderId, beastID);
        netbase.SendMsg(netbase.m_asSid, buf);
    }
    public void On_LS2C_TieBeastFail(PtKeyValueInfo errinfo, int beastID, int sessionID)
    {
        Debug.Log("On_LS2C_TieBeastFail="+ ErrorInfoConfig.GetError(errinfo.Value));
    }
    /// <summary>
    /// The manager is told only that recall succeeded, not which creature, so it must already know
    /// which one was pending.
    /// </summary>
    public void On_LS2C_TieBeastOK(int beastID, byte state, string stateChangeTime, int bindCages, int sessionID)
    {
        SummonedBeastManager.instance.TieBeastOK();
    }
    
    /// <summary>
    /// 更新HP协议：每5分钟发一次。每次进游戏先发一次。（在游戏内k挂着，时间超长。也是需要发的）
    /// </summary>
    /// <param name="beastID"></param>
    /// <param name="currHP"></param>
    /// <param name="lastHPCalcTime"></param>
    public void UpdateBeastHP(int beastID, int currHP, string lastHPCalcTime)
    {
        // The client computes currHP and sends it; the server rejects values below the dying limit
        // or above current max HP, per the codes listed below.
        Byte[] buf = ClientCallback.SendCallback.C2LS_UpdateBeastHP(++netbase.UsedOrderId,beastID,currHP,lastHPCalcTime);
        netbase.SendMsg(netbase.m_asSid,buf);
    }

    //错误类型：错误信息			errinfo
    //NOT OWNER	/*不是该角色的召唤兽*/	if (uinfo._bRet == 0) 
    //NOT EXISTS	/*该召唤兽UKey服务器不存在*/	if (uinfo._bRet == 1) 
    //HP CAN NOT UNDER DYING LIMIT		if (uinfo._bRet == 2) 
    //HP CAN NOT OVER CURR MAXHP		if (uinfo._bRet == 3) 
    public void On_LS2C_UpdateBeastHPFail(PtKeyValueInfo errinfo, int beastID, int currHP, string lastHPCalcTime, int sessionID)
    {
        Debug.Log("On_LS2C_UpdateBeastHPFail="+ ErrorInfoConfig.GetError(errinfo.Value));
    }
    /// <summary>
    /// 更新HP成功：2011-4-11  
    /// LS服务器每次成功更新后，在mssql中都会记录其lastrecovertime = getdate()[即更新到数据库时的系统时间]
    /// 恢复速度按 每小时恢复 1% 的速度进行。
    /// 每次登录获取beastinfo后，根据lastrecovertime 时间，在客户端按时间倍率结算恢复出来当前的HP状态。同时发ModifyBeastHP协议给LS服务器一份。LS服务器刷新数据库对应数据
    /// </summary>
    /// <param name="beastID"></param>
    /// <param name="currHP"></param>
    /// <param name="lastHPCalcTime"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_UpdateBeastHPOK(int beastID, int currHP, string lastHPCalcTime, int sessionID)
    {
        Debug.Log("On_LS2C_UpdateBeastHPOK");
    }

    /// <summary>
    /// 立即恢复召唤兽HP到满状态 20110514---每次登陆10秒，3秒恢复3%【满血约100秒】，3-10秒恢复5%【满血约約120秒】
    /// </summary>
    /// <param name="beastID"></param>
    /// <param name="currHP"></param>
    /// <param name="lastHPCalcTime"></param>
    /// <param name="consumedCash"></param>
    public void RestoreBeastHP(int beastID, int currHP, string lastHPCalcTime, int consumedCash)
    {
        // consumedCash is sent by the client, and the server answers with NOT ENOUGH MONEY when
        // the balance cannot cover it.
        Byte[] buf = ClientCallback.SendCallback.C2LS_RestoreBeastHP(++netbase.UsedOrderId,beastID,currHP,lastHPCalcTime,consumedCash);
        netbase.SendMsg(netbase.m_asSid,buf);
    }
    //错误类型：错误信息			errinfo
    //NOT OWNER	/*不是该角色的召唤兽*/	if (uinfo._bRet == 0) 
    //NOT EXISTS	/*该召唤兽UKey服务器不存在*/	if (uinfo._bRet == 1) 
    //HP ALREADY FULL		if (uinfo._bRet == 2) 
    //NOT ENOUGH MONEY		if (uinfo._bRet == 3) 
    public void On_LS2C_RestoreBeastHPFail(PtKeyValueInfo errinfo, int beastID, int currHP, string lastHPCalcTime, int consumedCash, int sessionID)
    {
        Debug.Log("On_LS2C_RestoreBeastHPFail=" + ErrorInfoConfig.GetError(errinfo.Value) +
            ",currHp=" +currHP + 
            ",lastHpCalcTime=" +lastHPCalcTime + 
            ",consumedCash=" +consumedCash);
    }
        
    public void On_LS2C_RestoreBeastHPOK(int beastID, int currHP, string lastHPCalcTime, int consumedCash, int sessionID)
    {
        // The server's currHP and lastHPCalcTime replace the local values, so later HP recovery is
        // timed from the server's point.
        SummonedBeastManager.instance.RecoverImmediatelyOK(currHP,lastHPCalcTime);  
    }
    
    /// <summary>
    /// 1星以上的召唤兽 会出现进阶成功率  
    /// targetLevel 不能高于 (quality+1)*10    成功率50% 后面越高越低
    /// 消耗骨灰  targetLevel*10
    /// 5星以下 5级以上有概率  灵气消息失败   
    /// 5星以上 10级以上有概率  灵气消息失败
    /// 10星以上 15级以上有概率  灵气消息失败
    /// 16星以上 20级以上有概率  灵气消息失败
    /// 进阶成功： 等级升一级   消息失败  等级不变
    /// </summary>
    /// <param name="beastID"></param>
    /// <param name="targetLevel"></param>
    /// <param name="consumedMarrow"></param>
    /// <param name="consumedCash"></param>
    public void BeastLevelup(int beastID, byte targetLevel, int consumedMarrow, int consumedCash)
    {
        // Per the summary above, targetLevel may not exceed (quality+1)*10, so quality 2 caps at
        // level 30, and marrow cost is targetLevel*10, so level 30 costs 300.
        Byte[] buf = ClientCallback.SendCallback.C2LS_BeastLevelup(++netbase.UsedOrderId,beastID,targetLevel,consumedMarrow,consumedCash);
        netbase.SendMsg(netbase.m_asSid,buf);
    }
    /// <summary>
    /// error_beastlevelup
    /// 错误类型：错误信息			errinfo
    /// NOT OWNER	/*不是该角色的召唤兽*/	if (uinfo._bRet == 0)
    /// NOT EXISTS	/*该召唤兽UKey服务器不存在*/
    /// LEVEL ALREADY MAX	/*召唤兽等级为上限*/	if (uinfo._bRet == 2) 
    /// LEFT EXP NOT ENOUGH	/*剩余经验不够*/	if (uinfo._bRet == 3) 
    /// NOT ENOUGH MARROW	/*不够骨灰*/	if (uinfo._bRet == 4) 
    /// BEAST STATE ERROR	/*召唤兽状态有误*/	if (uinfo._bRet == 5) 
    /// INVALID BEAST QUALITY	/*召唤兽星级不够*/	if (uinfo._bRet == 6) 
    /// TARGET LEVEL LESS THEN OWN LEVEL	/*不能降级*/	if (uinfo._bRet = 7)
    /// </summary>
    /// <param name="errinfo"></param>
    /// <param name="beastID"></param>
    /// <param name="targetLevel"></param>
    /// <param name="consumedMarrow"></param>
    /// <param name="consumedCash"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_BeastLevelupFail(PtKeyValueInfo errinfo, int beastID, byte targetLevel, int consumedMarrow, int consumedCash, int sessionID)
    {
        Debug.Log("On_LS2C_BeastLevelupFail=" + ErrorInfoConfig.GetError(errinfo.Value));
        // Unlike most Fail handlers, this one notifies the manager so the upgrade screen can leave
        // its waiting state.
        SummonedBeastManager.instance.UpgradeBeastFail();
    }
    /// <summary>
    /// 升级成功
    /// 登陆初始化
    /// 5-8
    /// CntUserBeastInfo usebeast对象属性
    /// 1阶  10级
    /// 2阶  20级
    /// 3阶  30级
    /// 4阶  40级
    /// 5阶  50级
    /// 6阶	 60级
    /// 7阶	 70级
    /// 8阶	 80级
    /// </summary>
    /// <param name="usebeast"></param>
    /// <param name="consumedMarrow"></param>
    /// <param name="consumedCash"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_BeastLevelupOK(PtCntUserBeastInfo usebeast, int consumedMarrow, int consumedCash, int sessionID)
    {
        // The level is read before the ref conversion so the log shows the server's value.
        Debug.Log("当前召唤兽等级为："+usebeast.Level);
        //要面板刷新
        SummonedBeastManager.instance.UpgradeBeastOK(DataConvert.PtCntBeastInfo2C(ref usebeast),consumedMarrow);
     }

    /// <summary>
    /// beast_decompose 分解灵兽
    /// </summary>
    /// <param name="beastID"></param>
    /// <param name="backMarrow"></param>
    public void BeastDecompose(int beastID, int backMarrow)
    {
        Byte[] buf = ClientCallback.SendCallback.C2LS_BeastDecompose(++netbase.UsedOrderId,beastID,backMarrow);
        netbase.SendMsg(netbase.m_asSid,buf);
    }

    /// <summary>
    /// 错误类型：错误信息			errinfo
    /// NOT OWNER	/*不是该角色的召唤兽*/	if (uinfo._bRet == 0)
    /// NOT EXISTS	/*该召唤兽UKey服务器不存在*/
    /// BEAST STATE ERROR	/*召唤兽状态有误*/	if (uinfo._bRet == 3) 
    /// INVALID BEAST LEVEL	/*召唤兽等级为上限*/	if (uinfo._bRet == 4) 
    /// BEAST NEED RECOVER	/*召唤兽等级为上限*/	if (uinfo._bRet == 5) 
    /// </summary>
    /// <param name="errinfo"></param>
    /// <param name="beastID"></param>
    /// <param name="backMarrow"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_BeastDecomposeFail(PtKeyValueInfo errinfo, int beastID, int backMarrow, int sessionID)
    {
        Debug.Log("On_LS2C_BeastDecomposeFail=" + ErrorInfoConfig.GetError(errinfo.Value));
    }

    public void On_LS2C_BeastDecomposeOK(int beastID, int backMarrow, int sessionID)
    {
        // Passes backMarrow as sent back by the server so the manager credits the returned marrow.
        SummonedBeastManager.instance.BeastDecompositionOK(beastID, backMarrow);
    }
    /// <summary>
    /// beast_evolution 召唤兽进化（突破星级）
    /// </summary>
    /// <param name="beastID">召唤兽唯一序号</param>
    /// <param name="targetQuality">1星以上召唤兽才有转生,;  突破（进化）目标星级   1-1 是突破到二星 1-2突破到三星</param>
    /// <param name="consumedBeastList">keylist 形式</param>
    /// <param name="consumedCrystal">消耗灵气。消耗公式待定</param>
    /// 目标星级 <=被献祭的灵兽等级   并且  被献祭的灵兽必须是足够5级的 方可突破到2星以上的灵兽
    /// 被献祭的灵兽的蓝色品质和训练提升灵兽转生功能点数值判定： 
    /// 转生时要消耗灵气： 转生目标星级^2*1200   2-2:4800   3-3:10800  4-4:19200
    public void BeastEvolution(int beastID, byte targetQuality, PtIntList consumedBeastList, int consumedCrystal)
    {
        Byte[] buf = ClientCallback.SendCallback.C2LS_BeastEvolution(++netbase.UsedOrderId,beastID,targetQuality,consumedBeastList,consumedCrystal);
        netbase.SendMsg(netbase.m_asSid,buf);
    }
    //错误类型：错误信息			errinfo
    //BEAST IS LOCKED		/*召唤兽使用中，其它功能锁定*/	if (uinfo._bRet == 0) //灵兽出征，灵兽所在 PVE,灵兽所还 公路上，go服务器OI缓存的灵兽星级=4
    //NOT OWNER	/*不是该角色的召唤兽*/	if (uinfo._bRet == 1) 
    //NOT EXISTS	/*该召唤兽UKey服务器不存在*/	if (uinfo._bRet == 2) 
    //BEAST STATE ERROR	/*召唤兽状态有误*/	if (uinfo._bRet == 3) 
    //INVALID BEAST QUALITY	/*星级有误*/	if (uinfo._bRet == 4) 
    //INVALID CONSUMED BEAST QUALITY		if (uinfo._bRet == 5) 
    //CONSUMED BEAST STATE ERROR		if (uinfo._bRet == 6) 
    //CONSUMED BEAST AMOUNT ERROR		if (uinfo._bRet == 7) 
    //CONSUMED BEAST LIST ERROR		if (uinfo._bRet == 8) 
    //NOT ENOUGH CRYSTAL	/*灵气不足*/	if (uinfo._bRet == 9) 
    public void On_LS2C_BeastEvolutionFail(PtKeyValueInfo errinfo, int beastID, byte targetQuality, PtIntList consumedBeastList, int consumedCrystal, int sessionID)
    {
        Debug.Log("On_LS2C_BeastEvolutionFail=" + ErrorInfoConfig.GetError(errinfo.Value));
        // Clears the manager's pending list of chosen creature ids so a failed evolution does not
        // leave sacrifices selected for the next try.
        SummonedBeastManager.instance.beastid.Clear();
    }
    public void On_LS2C_BeastEvolutionOK(PtCntUserBeastInfo usebeast, PtIntList consumedBeastList, int consumedCrystal, int sessionID)
    {
        Debug.Log("当前召唤兽星级为：" + usebeast.Quality);
        SummonedBeastManager.instance.EvolutionBeastOK(DataConvert.PtCntBeastInfo2C(ref usebeast));
    }

    /* beastballotbycash 钻石抽灵兽*/
    public void BeastBallotByCash(int consumedCash)
    {
        Debug.Log("钻石抽取");
        Byte[] buf = ClientCallback.SendCallback.C2LS_BeastBallotByCash(++netbase.UsedOrderId, consumedCash);
        netbase.SendMsg(netbase.m_asSid,buf);
    }

    public void On_LS2C_BeastBallotByCashFail(PtKeyValueInfo errinfo, int consumedCash, int sessionID)
    {
        Debug.Log("On_LS2C_BeastBallotByCashFail=" + ErrorInfoConfig.GetError(errinfo.Value));
        SummonedBeastManager.instance.SummoneBeastFail();
    }

    public void On_LS2C_BeastBallotByCashOK(PtCntUserBeastInfo usebeast, int consumedCash, int sessionID)
    {
        Debug.Log("钻石抽取成功");
        // Single-draw replies carry one creature; it is wrapped in a list so single and ten draws
        // share SetBeastREInfo.
        PtCntUserBeastList usebeastList = new PtCntUserBeastList();
        usebeastList.Add(usebeast);
        SummonedBeastManager.instance.SetBeastREInfo(ref usebeastList);
    }

    //声望抽取
    public void BeastBallotByGuildScore(int consumedGuildScore)
    {
        Byte[] buf = ClientCallback.SendCallback.C2LS_BeastBallotByGuildScore(++netbase.UsedOrderId, consumedGuildScore);
        netbase.SendMsg(netbase.m_asSid,buf);
    }

    public void On_LS2C_BeastBallotByGuildScoreFail(PtKeyValueInfo errinfo, int consumedGuildScore, int sessionID)
    {
        Debug.Log("On_LS2C_BeastBallotByGuildScoreFail=" + ErrorInfoConfig.GetError(errinfo.Value));
        // Every draw failure, whether paid in cash, guild score or ten at once, resets the summon
        // screen the same way.
        SummonedBeastManager.instance.SummoneBeastFail();
    }

    public void On_LS2C_BeastBallotByGuildScoreOK(PtCntUserBeastInfo usebeast, int consumedGuildScore, int sessionID)
    {
        Debug.Log("声望抽取成功");
        PtCntUserBeastList usebeastList = new PtCntUserBeastList();
        usebeastList.Add(usebeast);
        SummonedBeastManager.instance.SetBeastREInfo(ref usebeastList);
    }
    /*超级抽灵兽 操作*/
    public void BeastBallotByCashTenEven(int consumedCash)
    {
        Debug.Log("超级抽取");
        Byte[] buf = ClientCallback.SendCallback.C2LS_BeastBallotByCashTenEven(++netbase.UsedOrderId, consumedCash);
        netbase.SendMsg(netbase.m_asSid,buf);
    }

    public void On_LS2C_BeastBallotByCashTenEvenFail(PtKeyValueInfo errinfo, int consumedCash, int sessionID)
    {
        Debug.Log("On_LS2C_BeastBallotByCashTenEvenFail=" + ErrorInfoConfig.GetError(errinfo.Value));
        SummonedBeastManager.instance.SummoneBeastFail();
    }

    public void On_LS2C_BeastBallotByCashTenEvenOK(PtCntUserBeastList usebeastlist, int consumedCash, int sessionID)
    {
        Debug.Log("超级抽取成功");
        // The ten-draw reply already arrives as a list and is handed over as is.
        SummonedBeastManager.instance.SetBeastREInfo(ref usebeastlist);
    }
}
