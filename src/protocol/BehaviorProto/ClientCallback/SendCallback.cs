/*
 * Builds the byte arrays for role and account requests. Each static method starts a new InStream,
 * writes its fixed short id, writes any arguments in parameter order and returns the bytes. The
 * methods hold no state and can be called independently. Three of them send the id alone with no
 * body.
 */
using VirtualWorld;

namespace protocol.BehaviorProto.ClientCallback
{
    /// <summary>
    /// Builds the requests: id short, then the parameters in order.
    /// </summary>
    public class SendCallback
    {
        static public byte[] C2LS_SetInviteCode(string invitecode)
        {
            InStream IS = new InStream();
            IS.WriteShort(2266);
            IS.WriteString(invitecode);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_ChangeRoleName(string newrolename)
        {
            InStream IS = new InStream();
            IS.WriteShort(1307);
            IS.WriteString(newrolename);
            return IS.GetByteStream();
        }
        /// <summary>
        /// The whole modify record is encoded by METHODS.PtUserRoleModifyInfo_Write. The Fail reply
        /// (1390) reads the same record back after its error record.
        /// </summary>
        static public byte[] C2LS_ModifyRoleInfo(PtUserRoleModifyInfo rolemodify)
        {
            InStream IS = new InStream();
            IS.WriteShort(1389);
            METHODS.PtUserRoleModifyInfo_Write(IS, rolemodify);
            return IS.GetByteStream();
        }
        /// <summary>
        /// Writes account then password as two strings. Both reply parsers for 1123 read them back
        /// in that order.
        /// </summary>
        static public byte[] C2LS_BindGameAccount(string bindaccount,string bindpass)
        {
            InStream IS = new InStream();
            IS.WriteShort(1123);
            IS.WriteString(bindaccount);
            IS.WriteString(bindpass);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_UseRoleUpgradeGoods(int roleupgradegoodsid,string roleupgradegoodsuniqueid)
        {
            InStream IS = new InStream();
            IS.WriteShort(2089);
            IS.WriteInt(roleupgradegoodsid);
            IS.WriteString(roleupgradegoodsuniqueid);
            return IS.GetByteStream();
        }
        /// <summary>
        /// Has no parameters, so the returned array holds only the id; the same is true of the next
        /// two methods.
        /// </summary>
        static public byte[] C2LS_SharePhoto()
        {
            InStream IS = new InStream();
            IS.WriteShort(2243);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_GiveAppScore()
        {
            InStream IS = new InStream();
            IS.WriteShort(2244);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_MessageInvite()
        {
            InStream IS = new InStream();
            IS.WriteShort(2513);
            return IS.GetByteStream();
        }
        /// <summary>
        /// openit is a single byte written before the two strings, so a reader must take one byte,
        /// then deviceToken, then lang.
        /// </summary>
        static public byte[] C2LS_SetIosNotifyPush(byte openit,string deviceToken,string lang)
        {
            InStream IS = new InStream();
            IS.WriteShort(2480);
            IS.WriteByte(openit);
            IS.WriteString(deviceToken);
            IS.WriteString(lang);
            return IS.GetByteStream();
        }
    }
}
