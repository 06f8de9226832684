/*
 * Socket contract keyed by integer session ids: connect with a tag object, send bytes, close, and
 * poll through Update.
 */
using System.Collections ;

namespace HTSocket
{
	public interface IHTSocketComm
	{
		bool Running {
			get ;
		}
		
		void Destroy () ;
		
		void Update (ref ArrayList updateStatList) ;
		
		int SendMsg (int sessionID, byte[] data) ;
		
		void CloseLink (int sessionID) ;
		
		void Connect (string host, int port, object refId) ;
	}
}
