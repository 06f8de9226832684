using System;
using protocol;
using protocol.TypeDefine;
using protocol.Commons;

namespace protocol
{
    namespace GameLogProto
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
        	//********** 获取我的日志成功 *******/
        	void On_BS2C_GetMyGameLogListOK(EnumGameLogType logtype, qByte pageno, qByte totalpage, PtCntUserGameLogList gameloglist, int sessionID);
        	//********** 获取我的日志失败 *******/
        	void On_BS2C_GetMyGameLogListFail(PtKeyValueInfo errinfo, EnumGameLogType logtype, qByte pageno, int sessionID);
        	//********** 通知客户端有新增日志 *******/
        	void On_BS2C_HasAddOneGameLog(PtCntUserGameLogInfo gamelog, int sessionID);
          }
        }
    }
    
}
