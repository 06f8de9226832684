/*
 * Each method writes a message id and then its arguments into a new InStream and returns the
 * resulting bytes, sharing no state between calls. The write order is the message layout, so
 * reordering, adding or dropping a write changes what is sent.
 */
using VirtualWorld;

namespace protocol.UserLoginProto.ClientCallback
{
    /// <summary>
    /// Builds the requests: id short, then the parameters in order.
    /// </summary>
    public class SendCallback
    {
        static public byte[] C2AS_UserLogin(string loginName,string password,string currMacCode,string platKey,byte loginMode,byte devicetype)
        {
            InStream IS = new InStream();
            IS.WriteShort(1107);
            IS.WriteString(loginName);
            IS.WriteString(password);
            IS.WriteString(currMacCode);
            IS.WriteString(platKey);
            IS.WriteByte(loginMode);
            IS.WriteByte(devicetype);
            return IS.GetByteStream();
        }
        static public byte[] C2AS_UserLoginWithMacCode(string macCode,byte devicetype)
        {
            InStream IS = new InStream();
            IS.WriteShort(1132);
            IS.WriteString(macCode);
            IS.WriteByte(devicetype);
            return IS.GetByteStream();
        }
        /// <summary>
        /// Logout, enter-game and reload requests carry only the id short, with no body.
        /// </summary>
        static public byte[] C2AS_UserLogout()
        {
            InStream IS = new InStream();
            IS.WriteShort(1127);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_UserEnterGame()
        {
            InStream IS = new InStream();
            IS.WriteShort(1218);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_UserCreateRole(PtUserRoleCreateInfo rolecreate)
        {
            InStream IS = new InStream();
            IS.WriteShort(1156);
            // ReceiveRequest reads this record type back with PtUserRoleCreateInfo_Read in the
            // create-role failure reply.
            METHODS.PtUserRoleCreateInfo_Write(IS, rolecreate);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_Reload4ReconnUseXcode()
        {
            InStream IS = new InStream();
            IS.WriteShort(2092);
            return IS.GetByteStream();
        }
    }
}
