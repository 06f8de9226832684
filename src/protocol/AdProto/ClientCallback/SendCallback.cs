// !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! 注意，本代码为自动生成代码，请不要更改 ！！！！！！！！！！！！！！！！！！！！！！！！！！
using System;
using ICSharpCode.SharpZipLib.GZip;

using VirtualWorld;

namespace protocol.AdProto.ClientCallback
{
    public class SendCallback
    {
        /// <summary>
        /// Serializes an ad-list request into a new byte array. The array holds a short message ID
        /// followed by the seven strings in parameter order, so the peer must read them back in
        /// exactly this order.
        /// </summary>
        public static Byte[] C2ADS_GetAdList(string adProvider, string model, string net, string mac, string udid, string openudid, string idfa)
        {
            InStream ins = new InStream();
            ins.WriteShort(1784);
            ins.WriteString(adProvider);
            ins.WriteString(model);
            ins.WriteString(net);
            ins.WriteString(mac);
            ins.WriteString(udid);
            ins.WriteString(openudid);
            ins.WriteString(idfa);
            return ins.GetByteStream();
        }
    }
}
