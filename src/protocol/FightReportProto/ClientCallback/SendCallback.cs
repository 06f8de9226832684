/*
 * Builds the single outgoing fight report request: a short message code, then a one-byte page
 * number, returned as the InStream's bytes.
 */
namespace protocol
{
	namespace FightReportProto
	{
		namespace ClientCallback
		{
			public class SendCallback
			{
				public SendCallback()
				{
				}
				
				public static byte[] C2BS_GetMyFightReportList(byte pageno)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1235);
					oo.WriteByte(pageno);
					return oo.GetByteStream();
				}

			}
		}
	}
}
