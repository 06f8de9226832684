/*
 * Handles the fight-report protocol as a single shared instance. It receives the server's report
 * notices and fetches the player's report list one page at a time. Each successful page is stored
 * in GameData, and the next page is requested from inside the reply handler until the last page
 * arrives; then GameData's full list is passed to UIMain. A failed page is only logged, which ends
 * the fetch. Fight-back state changes are parsed and applied to the stored reports.
 */
using System;
using dataprotocol;
using protocol;
using protocol.FightReportProto.ClientCallback;
using UnityEngine;

public class NetFightReport : protocol.FightReportProto.ClientRequest.IReceiveRequest {
    private static NetFightReport sInstance = null;

    private Netbase netbase;

    private NetFightReport() {
        netbase = NetControl.netbase;
    }

    public static NetFightReport instance {
        get {
            if (sInstance == null) {
                sInstance = new NetFightReport();
            }

            return sInstance;
        }
    }

    public void On_BS2C_HasOfflineFightOccupy(string fromTime, PtCntUserFightReportList fightreportlist, int sessionID) {
        Debug.Log("On_BS2C_HasOfflineFightOccupy");
        GameData.instance.Receive_LandPtCntUserFightReportInfo(fightreportlist);
    }

    public void On_BS2C_GetMyFightReportListOK(byte pageno, byte totalpage, PtCntUserFightReportList fightreportlist, int sessionID) {
        GameData.instance.Receive_MyPtCntUserFightReportInfo(fightreportlist);
        // Example with totalpage 3: the reply for page 1 requests page 2, and page 2's reply gives
        // 3, which is not below 3, so the reports are shown.
        byte pno = (byte)(pageno + 1);

        if (pno < totalpage) {
            GetMyFightReportList(pno);
        } else {
            UIMain.instance.AddReports(GameData.instance.FighReportList);
        }
    }

    public void On_BS2C_GetMyFightReportListFail(PtKeyValueInfo errinfo, byte pageno, int sessionID) {
        Debug.Log("On_BS2C_GetMyFightReportListFail ----" + errinfo.ToString() + "  " + pageno);
    }

    public void On_BS2C_HasAddOneFightReport(PtCntUserFightReportInfo fightreport, int sessionID) {
        Debug.Log("On_BS2C_HasAddOneFightReport ----");
    }

    public void On_LS2C_NotifyModFightBackState(
            string fightTime,
            System.Int32 relatedUserID,
            System.Byte fightBackState,
            string lastFightBackTime,
            int sessionID) {
        Debug.Log("On_LS2C_NotifyModFightBackState" + fightTime + "  " + relatedUserID + "  " + fightBackState + "  " + lastFightBackTime);
        // DateTime.Parse throws FormatException if either string cannot be parsed in the current
        // culture.
        GameData.instance.Receive_MyUpdatePtCntUserFightReportInfo(
            DateTime.Parse(fightTime),
            relatedUserID,
            fightBackState,
            DateTime.Parse(lastFightBackTime));
    }

    public void GetMyFightReportList(byte pageno) {
        // Unlike the NetFight sends, this message carries no order id, so replies are matched only
        // by page number.
        byte[] msgBuff = SendCallback.C2BS_GetMyFightReportList(pageno);
        netbase.SendMsg(netbase.m_asSid, msgBuff);
    }
}
