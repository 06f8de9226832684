/*
 * Per-session callbacks; a failed connect reports only the refId and has no session id.
 */
namespace HTSocket
{
	public interface IHTSocketEvent
	{		
		void OnClose (int sessionID, string reason) ;
		void OnReceive (int sessionID, byte[] data) ;
		
		void OnConnect (int sessionID, object refId) ;
		void OnConnectFail (object refId, string reason) ;
	}
}
