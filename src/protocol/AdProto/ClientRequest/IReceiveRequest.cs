using System;

namespace protocol.AdProto.ClientRequest
{
	/// <summary>
	/// 跟客户端链接相关的请求方法
	/// </summary>
	public interface IReceiveRequest
	{
		/// <summary>
		/// 获取广告列表结果
		/// </summary>
		/// <param name="adProvider">广告提供方</param>
		/// <param name="sendord">顺序</param>
		/// <param name="sendover">表示送出结束</param>
		/// <param name="adlist">广告列表</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_ADS2C_GetAdListResult(string adProvider, byte sendord, byte sendover, PtAdList adlist, System.Int32 sessionID);

	}
}
