/*
 * Declares the callbacks for mail replies, each taking decoded fields plus the sessionID.
 * ReceiveRequest.Parse in this namespace calls exactly one of them per recognised message. Fail
 * callbacks begin with a PtKeyValueInfo error record and echo what was asked for.
 */
namespace protocol.MailProto.ClientRequest
{
	/// <summary>
	/// Replies the server sends; implemented by NetMail (mail replies).
	/// </summary>
	public interface IReceiveRequest
	{
		/// <summary>
		/// HasUnreadMail carries nothing but the sessionID; its message has no fields after the id.
		/// </summary>
		void On_BS2C_HasUnreadMail(int sessionID);
		void On_BS2C_GetMyMailListOK(byte pageno, byte totalpage, PtCntUserMailList maillist, int sessionID);
		void On_BS2C_GetMyMailListFail(PtKeyValueInfo errinfo, byte pageno, int sessionID);
		void On_BS2C_GetMyMailOK(PtCntUserMailInfo mail, int sessionID);
		void On_BS2C_GetMyMailFail(PtKeyValueInfo errinfo, long mailid, int sessionID);
		void On_BS2C_DelMailFail(PtKeyValueInfo errinfo, long mailid, int sessionID);
		void On_BS2C_DelMailOK(long mailid, int sessionID);
		void On_BS2C_CleanMailFail(PtKeyValueInfo errinfo, int sessionID);
		void On_BS2C_CleanMailOK(int sessionID);
		/// <summary>
		/// SendMailFail echoes the whole attempted mail, including title, context and attachment
		/// list, so the content is in hand again after a failure.
		/// </summary>
		void On_BS2C_SendMailFail(PtKeyValueInfo errinfo, int targetuserid, string title, string context, PtCntMailAttachSendList attachsendlist, int sessionID);
		void On_BS2C_SendMailOK(int targetuserid, int sessionID);
		void On_BS2C_HasReceiveOneMail(PtCntUserMailInfo mail, int sessionID);
		void On_BS2C_RecvMailAttachFail(PtKeyValueInfo errinfo, long mailid, byte attachid, int sessionID);
		/// <summary>
		/// The attachment callbacks split received value into cash, gold and crystal ints plus a
		/// goods list; only the single-attachment form names an attachid.
		/// </summary>
		void On_BS2C_RecvMailAttachOK(long mailid, byte attachid, int recvedcash, int recvedgold, int recvedcrystal, PtCntUserGoodsList recvedgoodslist, int sessionID);
		void On_BS2C_RecvMailAllAttachFail(PtKeyValueInfo errinfo, long mailid, int sessionID);
		void On_BS2C_RecvMailAllAttachOK(long mailid, int recvedcash, int recvedgold, int recvedcrystal, PtCntUserGoodsList recvedgoodslist, int sessionID);
	}
}
