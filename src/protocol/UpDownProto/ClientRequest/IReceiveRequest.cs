namespace protocol.UpDownProto.ClientRequest
{
	/// <summary>
	/// Replay upload, check and download replies; nothing implements it (replays go over HTTP).
	/// </summary>
	public interface IReceiveRequest
	{
		void On_UDS2C_UploadFightVideoOK(int matchedUserID, string videoName, int sessionID);
		void On_UDS2C_UploadFightVideoFail(PtKeyValueInfo errInfo, int matchedUserID, string videoName, int sessionID);
		void On_UDS2C_CheckFightVideoOK(PtKeyValueList checkResults, int sessionID);
		void On_UDS2C_CheckFightVideoFail(PtKeyValueInfo errInfo, PtStringList failVidLst, int sessionID);
		void On_UDS2C_DownloadFightVideoOK(int launchUserID, string videoName, PtByteList videoContext, int sessionID);
		void On_UDS2C_DownloadFightVideoFail(PtKeyValueInfo errInfo, int launchUserID, string videoName, int sessionID);
	}
}
