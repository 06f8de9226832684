/*
 * Sends troop training and troop upgrade requests to the server and receives the replies. Every
 * outgoing call first increments netbase.UsedOrderId, puts the new value into the encoded request,
 * and sends the buffer on session m_asSid. Calls that carry a time format it as text with the same
 * pattern. Every Fail callback calls NetControl's DataExceptionForReStart, and every OK callback
 * only writes a log line. No values from server replies are applied to client state here.
 */
using UnityEngine;
using System;
using System.Globalization;
using dataprotocol;
using protocol;

public class NetTroop: protocol.TroopProto.ClientRequest.IReceiveRequest
{			
	private static NetTroop sInstance = null;
	
	private Netbase netbase;
	
	private NetTroop()
	{
		// Reads NetControl.netbase once, on the first read of instance, so it must be set before
		// that.
		netbase = NetControl.netbase;
	}
	
	public static NetTroop instance
	{
		get
		{
			if(sInstance == null)
			{
				sInstance = new NetTroop();
			}
			return sInstance;
		}
	}
	
	/// <summary>
	/// Only errinfo.Value is logged; the other parameters are unused, and any failure restarts the
	/// client.
	/// </summary>
	public void On_LS2C_TroopTrainAddFail(protocol.PtKeyValueInfo errinfo, int buildID, int troopItemID, int addNum, int sessionID)
	{
		Debug.Log("On_LS2C_TroopTrainAddFail" + errinfo.Value);
		NetControl.instance.DataExceptionForReStart();
	}
	
	/// <summary>
	/// The returned totals, resource counts and start time are not applied anywhere; only the log
	/// line is written.
	/// </summary>
	public void On_LS2C_TroopTrainAddOK(int buildID, int troopItemID, int totalNum, byte state, string trnStartTime, byte consumeRescType, int consumeRescNum, int leftRescNum, int sessionID)
	{
		Debug.Log("On_LS2C_TroopTrainAddOK");
	}
	
	public void On_LS2C_TroopTrainFinishFail(protocol.PtKeyValueInfo errinfo, int buildID, int troopItemID, int finishNum, int sessionID)
	{
		Debug.Log("On_LS2C_TroopTrainFinishFail" + errinfo.Value);
		NetControl.instance.DataExceptionForReStart();
	}
	
	public void On_LS2C_TroopTrainFinishOK(int buildID, int troopItemID, int leftNum, int nextTroopItemID, string nextTrnStartTime, int sessionID)
	{
		Debug.Log("On_LS2C_TroopTrainFinishOK");
	}
	
	public void On_LS2C_TroopTrainCancelFail(protocol.PtKeyValueInfo errinfo, int buildID, int troopItemID, int cancelNum, byte backRescType, int backRescNum, int sessionID)
	{
		Debug.Log("On_LS2C_TroopTrainCancelFail");
		NetControl.instance.DataExceptionForReStart();
	}
	
	public void On_LS2C_TroopTrainCancelOK(int buildID, int troopItemID, int leftNum, int changedTroopItemID, string changedTrnStartTime, int sessionID)
	{
		Debug.Log("On_LS2C_TroopTrainCancelOK");
	}
	
	public void On_LS2C_TroopTrainAccelerateFail(protocol.PtKeyValueInfo errinfo, int buildID, string accelerateTime, int consumeCashNum, int sessionID)
	{
		Debug.Log("On_LS2C_TroopTrainAccelerateFail");
		NetControl.instance.DataExceptionForReStart();
	}
	
	public void On_LS2C_TroopTrainAccelerateOK(int buildID, int leftCashNum, int sessionID)
	{
		Debug.Log("On_LS2C_TroopTrainAccelerateOK");
	}
	
	public void On_LS2C_TroopUpgradeLaunchFail(protocol.PtKeyValueInfo errinfo, int buildID, int troopItemID, int sessionID)
	{
		Debug.Log("On_LS2C_TroopUpgradeLaunchFail" + errinfo.Value);
		NetControl.instance.DataExceptionForReStart();
	}
	
	public void On_LS2C_TroopUpgradeLaunchOK(int buildID, int troopItemID, byte state, string updStartTime, byte consumeRescType, int consumeRescNum, int leftRescNum, int sessionID)
	{
		Debug.Log("On_LS2C_TroopUpgradeLaunchOK");
	}
	
	public void On_LS2C_TroopUpgradeFinishFail(protocol.PtKeyValueInfo errinfo, int troopItemID, int sessionID)
	{
		Debug.Log("On_LS2C_TroopUpgradeFinishFail");
		NetControl.instance.DataExceptionForReStart();
	}
	
	public void On_LS2C_TroopUpgradeFinishOK(int troopItemID, byte level, byte state, int getExp, byte roleLevel, int roleExp, int sessionID)
	{
		Debug.Log("On_LS2C_TroopUpgradeFinishOK");
	}
	
	public void On_LS2C_TroopUpgradeCancelFail(protocol.PtKeyValueInfo errinfo, int troopItemID, byte backRescType, int backRescNum, int sessionID)
	{
		Debug.Log("On_LS2C_TroopUpgradeCancelFail");
		NetControl.instance.DataExceptionForReStart();
	}
	
	public void On_LS2C_TroopUpgradeCancelOK(int troopItemID, byte state, int sessionID)
	{
		Debug.Log("On_LS2C_TroopUpgradeCancelOK");
	}
	
	public void On_LS2C_TroopUpgradeAccelerateFail(protocol.PtKeyValueInfo errinfo, int troopItemID, string accelerateTime, int consumeCashNum, int sessionID)
	{
		Debug.Log("On_LS2C_TroopUpgradeAccelerateFail");
		NetControl.instance.DataExceptionForReStart();
	}
	
	public void On_LS2C_TroopUpgradeAccelerateOK(int troopItemID, byte level, byte state, int leftCashNum, int getExp, byte roleLevel, int roleExp, int sessionID)
	{
		Debug.Log("On_LS2C_TroopUpgradeAccelerateOK");
	}
	
	/// <summary>
	/// UsedOrderId is incremented before it is read. If it was 41, this request carries 42, and the
	/// counter stays at 42 for the next call.
	/// </summary>
	public void TroopTrainAdd(int buildID, int troopItemID, int addNum, DateTime trnStartTime)
	{
		Debug.Log("TroopTrainAdd ");
		// Times are sent as local DateTime text with millisecond precision, for example
		// "2020-01-02 03:04:05.678". The format string is shared by every troop call and must
		// match what the server parses. ToString uses the invariant culture's calendar.
		byte[] buffer = protocol.TroopProto.ClientCallback.SendCallback.C2LS_TroopTrainAdd(++netbase.UsedOrderId,buildID,troopItemID,addNum,trnStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
		netbase.SendMsg(netbase.m_asSid, buffer);
	}
	
	/// <summary>
	/// Shares the order-id counter with every other troop call, so the ids of training and upgrade
	/// requests on this netbase rise by one per request.
	/// </summary>
	public void TroopTrainUpdate(int buildID, int troopItemID, DateTime trnStartTime)
	{
		byte[] buffer = protocol.TroopProto.ClientCallback.SendCallback.C2LS_TroopTrainUpdate(++netbase.UsedOrderId,buildID,troopItemID,trnStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
		netbase.SendMsg(netbase.m_asSid, buffer);
	}
	
	/// <summary>
	/// The custom format has no zone specifier, so trnFinishTime is written as its own clock value
	/// whatever its Kind.
	/// </summary>
	public void TroopTrainFinish(int buildID, int troopItemID, int finishNum, DateTime trnFinishTime)
	{
		Debug.Log("TroopTrainFinish");
		byte[] buffer = protocol.TroopProto.ClientCallback.SendCallback.C2LS_TroopTrainFinish(++netbase.UsedOrderId,buildID,troopItemID,finishNum,trnFinishTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
		netbase.SendMsg(netbase.m_asSid, buffer);
	}
	
	
	/// <summary>
	/// backRescType and backRescNum are sent exactly as the caller passes them.
	/// </summary>
	public void TroopTrainCancel(int buildID, int troopItemID, int cancelNum, DateTime cancelTime, byte backRescType, int backRescNum)
	{
		byte[] buffer = protocol.TroopProto.ClientCallback.SendCallback.C2LS_TroopTrainCancel(++netbase.UsedOrderId,buildID,troopItemID,cancelNum,cancelTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),backRescType,backRescNum);
		netbase.SendMsg(netbase.m_asSid, buffer);
	}
	
	
	/// <summary>
	/// Only the building id identifies the target; no troop id is sent.
	/// </summary>
	public void TroopTrainAccelerate(int buildID, DateTime accelerateTime, int consumeCashNum)
	{
		byte[] buffer = protocol.TroopProto.ClientCallback.SendCallback.C2LS_TroopTrainAccelerate(++netbase.UsedOrderId,buildID,accelerateTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),consumeCashNum);
		netbase.SendMsg(netbase.m_asSid, buffer);
	}
	
	/// <summary>
	/// The only troop call without a time field, yet it still uses up an order id.
	/// </summary>
	public void TroopNumUpdate(int troopItemID, int num)
	{
		byte[] buffer = protocol.TroopProto.ClientCallback.SendCallback.C2LS_TroopNumUpdate(++netbase.UsedOrderId,troopItemID,num);
		netbase.SendMsg(netbase.m_asSid, buffer);
	}
	
	/// <summary>
	/// Upgrade requests are keyed by troopItemID, and only the launch also sends buildID.
	/// </summary>
	public void TroopUpgradeLaunch(int buildID, int troopItemID, DateTime updStartTime)
	{
		byte[] buffer = protocol.TroopProto.ClientCallback.SendCallback.C2LS_TroopUpgradeLaunch(++netbase.UsedOrderId,buildID,troopItemID,updStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
		netbase.SendMsg(netbase.m_asSid, buffer);
	}
	public void TroopUpgradeFinish(int troopItemID, DateTime updFinshTime)
	{
		byte[] buffer = protocol.TroopProto.ClientCallback.SendCallback.C2LS_TroopUpgradeFinish(++netbase.UsedOrderId,troopItemID,updFinshTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
		netbase.SendMsg(netbase.m_asSid, buffer);
	}
	
	public void TroopUpgradeCancel(int troopItemID, DateTime cancelTime, byte backRescType, int backRescNum)
	{
		byte[] buffer = protocol.TroopProto.ClientCallback.SendCallback.C2LS_TroopUpgradeCancel(++netbase.UsedOrderId,troopItemID,cancelTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),backRescType,backRescNum);
		netbase.SendMsg(netbase.m_asSid, buffer);
	}
	
	/// <summary>
	/// On success, the leftCashNum in the reply is not applied by On_LS2C_TroopUpgradeAccelerateOK.
	/// </summary>
	public void TroopUpgradeAccelerate(int troopItemID, DateTime accelerateTime, int consumeCashNum)
	{
		byte[] buffer = protocol.TroopProto.ClientCallback.SendCallback.C2LS_TroopUpgradeAccelerate(++netbase.UsedOrderId,troopItemID,accelerateTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),consumeCashNum);
		netbase.SendMsg(netbase.m_asSid, buffer);
	}
	
}
