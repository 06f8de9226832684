//---------------------------------------------------------
//------------  !!!WARNING!!!  ---------------------------
//------------ The Codes are Generated Automatically By ---------------
//-------- Dbcache2008_TakidoPack更新.date/Tools/ProtoTool.exe --
//------------ DO NOT MODIFY!!!   ---------------------------
//-------- Breviloquence takes place of verbosity in Codes -------
//---------------------------------------------------------
using System.Net.Sockets ;
using com.quatevo.coder ;
using protocol ;


namespace protocol
{
	/// <summary>
	/// Only EST_Admin is set explicitly and the rest count up from it, so EST_Dbcache is 2 and
	/// EST_Ad is 12. Inserting a member in the middle shifts every later value.
	/// </summary>
	public enum EnumServerType
	{
		EST_Unknown = 0,
		EST_Admin = 1,
		EST_Dbcache,
		EST_Logic,
		EST_Branch,
		EST_Fight,
		EST_Map,
		EST_Rank,
		EST_ProxyAlloc,
		EST_Proxy,
		EST_Gm,
		EST_UpDown,
		EST_Ad,
	};
	
	/// <summary>
	/// Price is a string while point and pkg_size are ints. The three targeting fields are
	/// PtStringList values.
	/// </summary>
	public struct PtAdInfo
	{
		public string adid;
		public string adname;
		public string ad_copy;
		public string incentive_action;
		public string detail_incentive_action;
		public string logo_url;
		public string app_store_url;
		public string click_url;
		public string price;
		public int point;
		public int pkg_size;
		public PtStringList device_targeting;
		public PtStringList network_targeting;
		public PtStringList matching_requirements;
	}
}
