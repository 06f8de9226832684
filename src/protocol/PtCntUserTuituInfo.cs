//---------------------------------------------------------
//------------  !!!WARNING!!!  ---------------------------
//------------ The Codes are Generated Automatically By ---------------
//-------- Dbcache2008_TakidoPack更新.date/Tools/ProtoTool.exe --
//------------ DO NOT MODIFY!!!   ---------------------------
//-------- Breviloquence takes place of verbosity in Codes -------
//---------------------------------------------------------
using System.Net.Sockets ;
using com.quatevo.coder ;


namespace protocol
{
	/// <summary>
	/// Plunder totals are ints per resource. C_BreakTimes is counted from C_BreakStatTime.
	/// </summary>
	public struct PtCntUserTuituInfo
	{
		public int TuituID;
		public int PointID;
		public byte BreakState;
		public string LastBreakTime;
		public int PlunderGoldSum;
		public int PlunderCrystalSum;
		public int PlunderMarrowSum;
		public int C_BreakTimes;
		public string C_BreakStatTime;
	}
}
