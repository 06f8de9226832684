namespace protocol.ServerCommunit_PS6C.ClientRequest
{
	/// <summary>
	/// Replies the server sends; implemented by Netbase (the agent and proxy link replies: PS2C and PAS2C, unwrapped).
	/// </summary>
	public interface IReceiveRequest
	{
		void On_PS2C_CommunitToClient(short svrtype, long svrmsgno, PtByteList msgdata, int sessionID);
		void On_PS2C_ActivePingCntTimeOut(int sessionID);
		void On_PS2C_SendReconnXcode(string xcode, int sessionID);
		void On_PS2C_ReconnUseXcodeOK(int userid, string xcode, long lastsvrmsgno, long lastcntmsgno, int sessionID);
		void On_PS2C_ReconnUseXcodeFail(PtKeyValueInfo errinfo, int userid, string xcode, long lastsvrmsgno, int sessionID);
		void On_PAS2C_AllocEntryPSResult(string psName, string addr, short port, string currver, int sessionID);
		void On_PAS2C_NotifyGameZoneInfo(string gameID, string zoneID, int sessionID);
		void On_PAS2C_GetMonitorInfoResult(string svrtime, PtServerInfoList svrlist, int sessionID);
	}
}
