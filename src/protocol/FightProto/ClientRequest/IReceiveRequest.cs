using System;
using protocol;
using protocol.TypeDefine;
using protocol.Commons;

namespace protocol
{
    namespace FightProto
    {
        using DataSet = System.Collections.Generic.Dictionary<string, object>;
        using qFloat = System.Double;
        using qByte = System.Byte;
        using qWord = System.Int16;
        using qDWord = System.Int32;
        using qQWord = System.Int64;
        namespace ClientRequest
        {
          /// <summary>
          /// 接收服务端请求方法委托
          /// </summary>
          public interface IReceiveRequest
          {
        	//********** 被打扰后保护状态被取消的消息 *******/
        	void On_LS2C_ProtectCanceled(string protectStartTime, int protectHoldSeconds, int sessionID);
        	///********* 发出找对手请求成功 *******/
        	void On_LS2C_FightRequestOK(int requestProtoOrd, int consumeGold, int leftGold, PtCntUserRoleInfo matchedUser, int sessionID);
        	///********* 发出找对手请求失败 *******/
        	void On_LS2C_FightRequestFail(PtKeyValueInfo errinfo, int requestProtoOrd, int sessionID);
        	///********* 战罢报告处理失败 *******/
        	void On_LS2C_FightOverFail(PtKeyValueInfo errinfo, int matchedUserID, string videoName, int sessionID);
        	///********* 战罢报告处理成功 *******/
        	void On_LS2C_FightOverOK(int matchedUserID, string videoName, qByte fightResult, int gainHonor, int afterHonor, int getRoleExp, qByte afterRoleLevel, int afterRoleExp, int sessionID);
        	///********* 战罢计时器到时还未收到对打结果
        	void On_LS2C_NotifyFightTimeOutOver(int matchedUserID, qByte fightResult, int gainHonor, int afterHonor, int getRoleExp, qByte afterRoleLevel, int afterRoleExp, int sessionID);
        	///********* 发出点对点挑战请求成功 *******/
        	void On_LS2C_FightOneRequestOK(PtCntUserRoleInfo targetUser, int sessionID);
        	///********* 发出点对点挑战请求失败 *******/
        	void On_LS2C_FightOneRequestFail(PtKeyValueInfo errinfo, int targetUserID, int sessionID);
        	///********* 发起推图副本战请求失败 *******/
        	void On_LS2C_TuituFightRequestFail(PtKeyValueInfo errinfo, int tuituID, int pointID, qByte canUseCash, int sessionID);
        	///********* 发起推图副本战请求成功 *******/
        	void On_LS2C_TuituFightRequestOK(int tuituID, int pointID, qByte canUseCash, int consumedCash, int leftGold, int leftCrystal, int leftMarrow, PtCntUserBeastInfo appearBeast, int sessionID);
        	///********* 推图副本战罢报告处理失败 *******/
        	void On_LS2C_TuituFightOverFail(PtKeyValueInfo errinfo, int tuituID, int pointID, int sessionID);
        	///********* 推图副本战罢报告处理成功 *******/
        	void On_LS2C_TuituFightOverOK(int tuituID, int pointID, qByte fightResult, int getRoleExp, qByte afterRoleLevel, int afterRoleExp, int tuituSilverCup, int tuituGoldCup, PtCntUserBeastInfo catchBeast, int sessionID);
        	///********* 推图副本战罢计时器到时还未收到对打结果
        	void On_LS2C_NotifyTuituFightTimeOutOver(int tuituID, int pointID, qByte fightResult, int getRoleExp, qByte afterRoleLevel, int afterRoleExp, int tuituSilverCup, int tuituGoldCup, PtCntUserBeastInfo catchBeast, int sessionID);
          }
        }
    }
    
}
