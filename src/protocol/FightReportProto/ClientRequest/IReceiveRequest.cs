using System;
using protocol;
using protocol.TypeDefine;
using protocol.Commons;

namespace protocol
{
    namespace FightReportProto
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
        	///********* 通知客户端有离线侦查占领
        	void On_BS2C_HasOfflineFightOccupy(string fromTime, PtCntUserFightReportList fightreportlist, int sessionID);
        	///********* 获取我自己的多个战报成功 *******/
        	void On_BS2C_GetMyFightReportListOK(qByte pageno, qByte totalpage, PtCntUserFightReportList fightreportlist, int sessionID);
        	///********* 获取我自己的多个战报失败 *******/
        	void On_BS2C_GetMyFightReportListFail(PtKeyValueInfo errinfo, qByte pageno, int sessionID);
        	///********* 通知客户端有新增战报 *******/
        	void On_BS2C_HasAddOneFightReport(PtCntUserFightReportInfo fightreport, int sessionID);
        	///********* LS通知我修改战报回放状态 *******/
        	void On_LS2C_NotifyModFightBackState(string fightTime, int relatedUserID, qByte fightBackState, string lastFightBackTime, int sessionID);
          }
        }
    }
    
}
