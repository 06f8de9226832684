/// <summary> The purpose of this file is to give protocol methods an unique numeric ID.
/// </summary>

namespace protocol 
{

   public partial class METHODS 
   {
      /// <summary>
      /// Each value is a compile-time short constant, so it must stay within -32768 to 32767 or the
      /// declaration will not compile; the values listed here run from 1004 to 3001. Declaration
      /// order is not numeric order, and features share interleaved ranges, so a new ID cannot be
      /// taken as the last value plus one. Search the whole list for a candidate number first,
      /// because C# accepts two constants with the same value without complaint.
      /// </summary>
      public const short ID_C2ADS_GetAdList = 1784;
      /// <summary>
      /// ID_C2ADS_GetAdList at 1784 is answered by a single ...Result constant at 1785 rather than
      /// a ...Fail/...OK pair. GetGuildList (1462/1463), GetLastChatRecord (1862/1868) and
      /// OpenGoodsMall (1255/1256) have the same shape, so success and failure cannot be told apart
      /// from the ID alone.
      /// </summary>
      public const short ID_ADS2C_GetAdListResult = 1785;
      /// <summary>
      /// UntieBeast (1816–1818) and TieBeast (1819–1821) are two back-to-back triples in request,
      /// Fail, OK order, so Fail is request+1 and OK is request+2. The entries that follow show
      /// that these offsets are not a rule for the whole class.
      /// </summary>
      public const short ID_C2LS_UntieBeast = 1816;
      public const short ID_LS2C_UntieBeastFail = 1817;
      public const short ID_LS2C_UntieBeastOK = 1818;
      public const short ID_C2LS_TieBeast = 1819;
      public const short ID_LS2C_TieBeastFail = 1820;
      public const short ID_LS2C_TieBeastOK = 1821;
      public const short ID_C2LS_UpdateBeastHP = 1822;
      public const short ID_LS2C_UpdateBeastHPFail = 1823;
      /// <summary>
      /// UpdateBeastHP shows the break: the request is 1822 and Fail is 1823, but OK is 1826, three
      /// above Fail rather than one. Adding a fixed offset to a request ID would give the wrong
      /// reply number here, so match each request to its replies by name.
      /// </summary>
      public const short ID_LS2C_UpdateBeastHPOK = 1826;
      public const short ID_C2LS_RestoreBeastHP = 1827;
      public const short ID_LS2C_RestoreBeastHPFail = 1828;
      public const short ID_LS2C_RestoreBeastHPOK = 1829;
      public const short ID_C2LS_BeastLevelup = 1830;
      /// <summary>
      /// BeastLevelup jumps from request 1830 to Fail 1837 and OK 1838. Numbers 1831–1833 in that
      /// span belong to the ExchangeActiveCard constants further down, so values near one feature's
      /// block can be taken by an unrelated feature declared elsewhere in the class.
      /// </summary>
      public const short ID_LS2C_BeastLevelupFail = 1837;
      public const short ID_LS2C_BeastLevelupOK = 1838;
      public const short ID_C2LS_BeastDecompose = 1843;
      public const short ID_LS2C_BeastDecomposeFail = 1844;
      public const short ID_LS2C_BeastDecomposeOK = 1845;
      public const short ID_C2LS_BeastEvolution = 1846;
      public const short ID_LS2C_BeastEvolutionFail = 1847;
      public const short ID_LS2C_BeastEvolutionOK = 1848;
      /// <summary>
      /// The three ballot requests fill contiguous triples from 1849 to 1857, and the run goes
      /// straight on into ID_C2GS_GmGetUserBeastList at 1858. Together with Decompose (1843–1845)
      /// and Evolution (1846–1848), every number from 1843 to 1860 is already used.
      /// </summary>
      public const short ID_C2LS_BeastBallotByCash = 1849;
      public const short ID_LS2C_BeastBallotByCashFail = 1850;
      public const short ID_LS2C_BeastBallotByCashOK = 1851;
      public const short ID_C2LS_BeastBallotByGuildScore = 1852;
      public const short ID_LS2C_BeastBallotByGuildScoreFail = 1853;
      public const short ID_LS2C_BeastBallotByGuildScoreOK = 1854;
      public const short ID_C2LS_BeastBallotByCashTenEven = 1855;
      public const short ID_LS2C_BeastBallotByCashTenEvenFail = 1856;
      public const short ID_LS2C_BeastBallotByCashTenEvenOK = 1857;
      public const short ID_C2LS_SetInviteCode = 2266;
      public const short ID_LS2C_SetInviteCodeFail = 2267;
      public const short ID_LS2C_SetInviteCodeOK = 2268;
      /// <summary>
      /// ID_LS2C_NotifyRecvInviteAward (2269) comes right after the SetInviteCode triple
      /// (2266–2268), but no C2LS constant shares its base name. Like the Pause/Resume
      /// notifications further down, it stands alone rather than answering a request.
      /// </summary>
      public const short ID_LS2C_NotifyRecvInviteAward = 2269;
      /// <summary>
      /// ChangeRoleName (1307–1309) sits numerically between GmGetUserBuildList (1304–1306) and
      /// GmGetUserTroopList (1310–1312), which are declared much later. The prefixes differ, but
      /// the numbers themselves carry no trace of the prefix, so every constant here must be
      /// checked when picking a value.
      /// </summary>
      public const short ID_C2LS_ChangeRoleName = 1307;
      public const short ID_LS2C_ChangeRoleNameFail = 1308;
      public const short ID_LS2C_ChangeRoleNameOK = 1309;
      public const short ID_C2LS_ModifyRoleInfo = 1389;
      public const short ID_LS2C_ModifyRoleInfoFail = 1390;
      public const short ID_LS2C_ModifyRoleInfoOK = 1391;
      /// <summary>
      /// BindGameAccount uses request 1123, Fail 1124 and OK 1131, so OK is seven above the
      /// request.
      /// </summary>
      public const short ID_C2LS_BindGameAccount = 1123;
      public const short ID_LS2C_BindGameAccountFail = 1124;
      public const short ID_LS2C_BindGameAccountOK = 1131;
      public const short ID_C2LS_UseRoleUpgradeGoods = 2089;
      public const short ID_LS2C_UseRoleUpgradeGoodsFail = 2090;
      public const short ID_LS2C_UseRoleUpgradeGoodsOK = 2091;
      /// <summary>
      /// SharePhoto (2243), GiveAppScore (2244) and MessageInvite (2513) are request names with no
      /// ...Fail or ...OK constant of the same base name. Several update-style requests follow the
      /// same pattern, for example BuildingRescUpdate 1090, MagicPracticeUpdate 1424,
      /// TroopTrainUpdate 1386 and ReadMail 1597.
      /// </summary>
      public const short ID_C2LS_SharePhoto = 2243;
      public const short ID_C2LS_GiveAppScore = 2244;
      public const short ID_C2LS_MessageInvite = 2513;
      public const short ID_C2LS_SetIosNotifyPush = 2480;
      public const short ID_LS2C_SetIosNotifyPushFail = 2481;
      public const short ID_LS2C_SetIosNotifyPushOK = 2482;
      /// <summary>
      /// Reply order varies as well. Here OK is 1916 and Fail is 1917, while SendUserBroad just
      /// below has Fail 1921 and OK 1923. Assuming that the lower reply is always the failure would
      /// swap the two for this pair.
      /// </summary>
      public const short ID_C2RS_GetUserBroadList = 1915;
      public const short ID_RS2C_GetUserBroadListOK = 1916;
      public const short ID_RS2C_GetUserBroadListFail = 1917;
      public const short ID_C2RS_SendUserBroad = 1920;
      public const short ID_RS2C_SendUserBroadFail = 1921;
      public const short ID_RS2C_SendUserBroadOK = 1923;
      /// <summary>
      /// The HasOne... broadcast notifications have no request partner, and their numbers are
      /// scattered. Two are 1924 and 1929, near the broadcast block, while the others are 2365,
      /// 2433, 2399 and 2401. UnShield (2433) is also declared before SetTop (2399), so declaration
      /// order says nothing about numeric order.
      /// </summary>
      public const short ID_RS2C_HasOneSendUserBroad = 1924;
      public const short ID_RS2C_HasOneDelUserBroad = 1929;
      public const short ID_RS2C_HasOneShieldUserBroad = 2365;
      public const short ID_RS2C_HasOneUnShieldUserBroad = 2433;
      public const short ID_RS2C_HasOneSetTopUserBroad = 2399;
      public const short ID_RS2C_HasOneUnsetTopUserBroad = 2401;
      /// <summary>
      /// CommentUserBroad (1930) has Fail 1940 and OK 1942, yet HasOneCommentUserBroad, declared
      /// after both, is 1931, right after the request. Position in the list and numeric distance
      /// are independent of each other.
      /// </summary>
      public const short ID_C2RS_CommentUserBroad = 1930;
      public const short ID_RS2C_CommentUserBroadFail = 1940;
      public const short ID_RS2C_CommentUserBroadOK = 1942;
      public const short ID_RS2C_HasOneCommentUserBroad = 1931;
      public const short ID_RS2C_HasOneDelUserBroadComment = 1936;
      public const short ID_RS2C_HasOneShieldUserBroadComment = 2379;
      public const short ID_RS2C_HasOneUnShieldUserBroadComment = 2435;
      public const short ID_C2RS_GetUserBroadComment = 1943;
      public const short ID_RS2C_GetUserBroadCommentOK = 1944;
      public const short ID_RS2C_GetUserBroadCommentFail = 1945;
      /// <summary>
      /// Each Pause/Resume pair uses two adjacent numbers, with Resume one above Pause: 1070/1071,
      /// 1072/1073, 1138/1139, 1403/1404 and 1405/1406.
      /// </summary>
      public const short ID_LS2C_NotifyRescProducePause = 1070;
      public const short ID_LS2C_NotifyRescProduceResume = 1071;
      public const short ID_LS2C_NotifyTroopTrainPause = 1072;
      public const short ID_LS2C_NotifyTroopTrainResume = 1073;
      public const short ID_LS2C_NotifyTroopUpgradePause = 1138;
      public const short ID_LS2C_NotifyTroopUpgradeResume = 1139;
      public const short ID_LS2C_NotifyMagicPracticePause = 1403;
      public const short ID_LS2C_NotifyMagicPracticeResume = 1404;
      public const short ID_LS2C_NotifyMagicUpgradePause = 1405;
      public const short ID_LS2C_NotifyMagicUpgradeResume = 1406;
      /// <summary>
      /// The building triples mix spacings. Construct (1074–1076) and Gather (1091–1093) are
      /// contiguous. Upgrade is 1078 with Fail 1085 and OK 1086, and Cancel is 1094 with Fail 1095
      /// and OK 1098. BuildingRescUpdate (1090) is a lone request placed between Finish (1087–1089)
      /// and Gather.
      /// </summary>
      public const short ID_C2LS_BuildingConstruct = 1074;
      public const short ID_LS2C_BuildingConstructFail = 1075;
      public const short ID_LS2C_BuildingConstructOK = 1076;
      public const short ID_C2LS_BuildingUpgrade = 1078;
      public const short ID_LS2C_BuildingUpgradeFail = 1085;
      public const short ID_LS2C_BuildingUpgradeOK = 1086;
      public const short ID_C2LS_BuildingFinish = 1087;
      public const short ID_LS2C_BuildingFinishFail = 1088;
      public const short ID_LS2C_BuildingFinishOK = 1089;
      public const short ID_C2LS_BuildingRescUpdate = 1090;
      public const short ID_C2LS_BuildingGather = 1091;
      public const short ID_LS2C_BuildingGatherFail = 1092;
      public const short ID_LS2C_BuildingGatherOK = 1093;
      public const short ID_C2LS_BuildingCancel = 1094;
      public const short ID_LS2C_BuildingCancelFail = 1095;
      public const short ID_LS2C_BuildingCancelOK = 1098;
      public const short ID_C2LS_BuildingAccelerate = 1101;
      public const short ID_LS2C_BuildingAccelerateFail = 1102;
      public const short ID_LS2C_BuildingAccelerateOK = 1103;
      public const short ID_C2LS_BuildingMove = 1104;
      public const short ID_LS2C_BuildingMoveFail = 1105;
      public const short ID_LS2C_BuildingMoveOK = 1106;
      /// <summary>
      /// BuildingDestroy uses request 1116, Fail 1117 and OK 1120. The number just below, 1115, is
      /// ID_LS2C_UserEnterGameFail near the end of the class.
      /// </summary>
      public const short ID_C2LS_BuildingDestroy = 1116;
      public const short ID_LS2C_BuildingDestroyFail = 1117;
      public const short ID_LS2C_BuildingDestroyOK = 1120;
      public const short ID_C2LS_BuildingSell = 1375;
      public const short ID_LS2C_BuildingSellFail = 1376;
      public const short ID_LS2C_BuildingSellOK = 1377;
      /// <summary>
      /// The debris constants take fifteen consecutive values, 1338 to 1352, as five request, Fail,
      /// OK triples, and 1353–1355 continue the run with GmGetUserDebrisList. In each debris
      /// triple, Fail is request+1 and OK is request+2.
      /// </summary>
      public const short ID_C2LS_SetDebrisPos = 1338;
      public const short ID_LS2C_SetDebrisPosFail = 1339;
      public const short ID_LS2C_SetDebrisPosOK = 1340;
      public const short ID_C2LS_DebrisClear = 1341;
      public const short ID_LS2C_DebrisClearFail = 1342;
      public const short ID_LS2C_DebrisClearOK = 1343;
      public const short ID_C2LS_DebrisClearFinish = 1344;
      public const short ID_LS2C_DebrisClearFinishFail = 1345;
      public const short ID_LS2C_DebrisClearFinishOK = 1346;
      public const short ID_C2LS_DebrisClearCancel = 1347;
      public const short ID_LS2C_DebrisClearCancelFail = 1348;
      public const short ID_LS2C_DebrisClearCancelOK = 1349;
      public const short ID_C2LS_DebrisClearAccelerate = 1350;
      public const short ID_LS2C_DebrisClearAccelerateFail = 1351;
      public const short ID_LS2C_DebrisClearAccelerateOK = 1352;
      public const short ID_C2LS_BuildingModeSwitch = 1771;
      public const short ID_LS2C_BuildingModeSwitchFail = 1772;
      public const short ID_LS2C_BuildingModeSwitchOK = 1773;
      /// <summary>
      /// BuildingFillEnergy uses 1774, with Fail at 1775 and OK at 1781, six above Fail.
      /// </summary>
      public const short ID_C2LS_BuildingFillEnergy = 1774;
      public const short ID_LS2C_BuildingFillEnergyFail = 1775;
      public const short ID_LS2C_BuildingFillEnergyOK = 1781;
      /// <summary>
      /// Each chat kind takes four values: the request, two replies, then the HaveOne...
      /// notification. World (1617–1620), private (1621–1624) and by-role-name (1625–1628) chat put
      /// OK before Fail. Guild chat at 1538–1541 puts Fail before OK, so a reply's slot inside a
      /// block does not tell which reply it is.
      /// </summary>
      public const short ID_C2RS_WorldChat = 1617;
      public const short ID_RS2C_WorldChatOK = 1618;
      public const short ID_RS2C_WorldChatFail = 1619;
      public const short ID_RS2C_HaveOneWorldChat = 1620;
      public const short ID_C2RS_PrivateChat = 1621;
      public const short ID_RS2C_PrivateChatOK = 1622;
      public const short ID_RS2C_PrivateChatFail = 1623;
      public const short ID_RS2C_HaveOnePrivateChat = 1624;
      public const short ID_C2RS_PrivateChatByRoleName = 1625;
      public const short ID_RS2C_PrivateChatByRoleNameOK = 1626;
      public const short ID_RS2C_PrivateChatByRoleNameFail = 1627;
      public const short ID_RS2C_HaveOnePrivateChatByRoleName = 1628;
      public const short ID_C2RS_GuildChat = 1538;
      public const short ID_RS2C_GuildChatFail = 1539;
      public const short ID_RS2C_GuildChatOK = 1540;
      public const short ID_RS2C_HaveOneGuildChat = 1541;
      public const short ID_C2RS_GetLastChatRecord = 1862;
      public const short ID_RS2C_GetLastChatRecordResult = 1868;
      /// <summary>
      /// ProtectCanceled (1225) lies between FightOverOK (1224) and RequestSomeUserData (1226) and
      /// has no request of its own.
      /// </summary>
      public const short ID_LS2C_ProtectCanceled = 1225;
      /// <summary>
      /// The FightRequest replies, OK 1210 and Fail 1211, are seven and eight above the request at
      /// 1203. FightOver (1214) has Fail 1223 and OK 1224. Within one feature, both the spacing and
      /// which reply comes first change from request to request.
      /// </summary>
      public const short ID_C2LS_FightRequest = 1203;
      public const short ID_LS2C_FightRequestOK = 1210;
      public const short ID_LS2C_FightRequestFail = 1211;
      public const short ID_C2LS_FightConsumeAndGain = 1212;
      public const short ID_C2LS_FightOver = 1214;
      public const short ID_LS2C_FightOverFail = 1223;
      public const short ID_LS2C_FightOverOK = 1224;
      public const short ID_LS2C_NotifyFightTimeOutOver = 1270;
      /// <summary>
      /// FightOneRequest (1241) has OK 1248 and Fail 1250. The number between them, 1249, is
      /// ID_LS2C_UpdateUserCash2C, declared far below.
      /// </summary>
      public const short ID_C2LS_FightOneRequest = 1241;
      public const short ID_LS2C_FightOneRequestOK = 1248;
      public const short ID_LS2C_FightOneRequestFail = 1250;
      /// <summary>
      /// From 1251 to 1266 the Tuitu fight constants alternate with shop and push values. Tuitu
      /// request is 1251–1253, UpdateUserMoney2C is 1254, OpenGoodsMall is 1255–1256, BuyGoods is
      /// 1257–1259 and OpenChest is 1260–1262. TuituFightConsumeAndGain (1263) and TuituFightOver
      /// (1264–1266) close the run.
      /// </summary>
      public const short ID_C2LS_TuituFightRequest = 1251;
      public const short ID_LS2C_TuituFightRequestFail = 1252;
      public const short ID_LS2C_TuituFightRequestOK = 1253;
      public const short ID_C2LS_TuituFightConsumeAndGain = 1263;
      public const short ID_C2LS_TuituFightOver = 1264;
      public const short ID_LS2C_TuituFightOverFail = 1265;
      public const short ID_LS2C_TuituFightOverOK = 1266;
      /// <summary>
      /// This timeout notification (1271) is adjacent to NotifyFightTimeOutOver (1270), although
      /// the two are declared apart. The value just below both, 1269, is the
      /// BS2C_HasOfflineFightOccupy constant on the next line.
      /// </summary>
      public const short ID_LS2C_NotifyTuituFightTimeOutOver = 1271;
      public const short ID_BS2C_HasOfflineFightOccupy = 1269;
      /// <summary>
      /// GetMyFightReportList uses 1235, with OK at 1236 and Fail at 1237, and the
      /// HasAddOneFightReport notification sits three above Fail at 1240.
      /// </summary>
      public const short ID_C2BS_GetMyFightReportList = 1235;
      public const short ID_BS2C_GetMyFightReportListOK = 1236;
      public const short ID_BS2C_GetMyFightReportListFail = 1237;
      public const short ID_BS2C_HasAddOneFightReport = 1240;
      public const short ID_LS2C_NotifyModFightBackState = 1358;
      /// <summary>
      /// GetMyFriendList (1464) has OK 1468 and Fail 1469. The next value, 1470, is SearchGuild,
      /// and AddFriendFail (1471) and AddFriendOK (1475) follow after it.
      /// </summary>
      public const short ID_C2BS_GetMyFriendList = 1464;
      public const short ID_BS2C_GetMyFriendListOK = 1468;
      public const short ID_BS2C_GetMyFriendListFail = 1469;
      /// <summary>
      /// ApplyFriend uses request 1734, Fail 1735 and OK 1738. Numbers 1736 and 1737 in between are
      /// QuyTakeSpointAward's request and Fail in the guild section.
      /// </summary>
      public const short ID_C2BS_ApplyFriend = 1734;
      public const short ID_BS2C_ApplyFriendFail = 1735;
      public const short ID_BS2C_ApplyFriendOK = 1738;
      public const short ID_C2BS_AuditFriendApply = 1742;
      public const short ID_BS2C_AuditFriendApplyFail = 1743;
      public const short ID_BS2C_AuditFriendApplyOK = 1744;
      public const short ID_BS2C_NotifyAddFriend = 1747;
      public const short ID_BS2C_AddFriendFail = 1471;
      public const short ID_BS2C_AddFriendOK = 1475;
      public const short ID_C2BS_DelFriend = 1476;
      public const short ID_BS2C_DelFriendFail = 1477;
      public const short ID_BS2C_DelFriendOK = 1481;
      public const short ID_BS2C_NotifyPassiveDelFriend = 2171;
      public const short ID_BS2C_HaveFriendLogin = 1644;
      public const short ID_BS2C_HaveFriendLogout = 1645;
      public const short ID_C2BS_GetMyGameLogList = 1683;
      public const short ID_BS2C_GetMyGameLogListOK = 1684;
      public const short ID_BS2C_GetMyGameLogListFail = 1685;
      public const short ID_BS2C_HasAddOneGameLog = 1688;
      /// <summary>
      /// From here through GmGetUserTaskList, each GM triple is request, OK, Fail, with OK =
      /// request+1 and Fail = request+2; for example, GmGetUserInfo is 1761, 1762, 1763. This is
      /// the reverse of the beast triples at the top of the class.
      /// </summary>
      public const short ID_C2GS_GmStrEncrypt = 1839;
      public const short ID_GS2C_GmStrEncryptOK = 1840;
      public const short ID_GS2C_GmStrEncryptFail = 1841;
      public const short ID_C2GS_GmGetUseridByLoginName = 1758;
      public const short ID_GS2C_GmGetUseridByLoginNameOK = 1759;
      public const short ID_GS2C_GmGetUseridByLoginNameFail = 1760;
      public const short ID_C2GS_GmGetUseridByRoleName = 2355;
      public const short ID_GS2C_GmGetUseridByRoleNameOK = 2356;
      public const short ID_GS2C_GmGetUseridByRoleNameFail = 2357;
      public const short ID_C2GS_GmGetUserInfo = 1761;
      public const short ID_GS2C_GmGetUserInfoOK = 1762;
      public const short ID_GS2C_GmGetUserInfoFail = 1763;
      public const short ID_C2GS_GmGetUserRoleInfo = 1764;
      public const short ID_GS2C_GmGetUserRoleInfoOK = 1765;
      public const short ID_GS2C_GmGetUserRoleInfoFail = 1766;
      public const short ID_C2GS_GmGetUserGoodsList = 1767;
      public const short ID_GS2C_GmGetUserGoodsListOK = 1768;
      public const short ID_GS2C_GmGetUserGoodsListFail = 1769;
      public const short ID_C2GS_GmGetUserBuildList = 1304;
      public const short ID_GS2C_GmGetUserBuildListOK = 1305;
      public const short ID_GS2C_GmGetUserBuildListFail = 1306;
      public const short ID_C2GS_GmGetUserDebrisList = 1353;
      public const short ID_GS2C_GmGetUserDebrisListOK = 1354;
      public const short ID_GS2C_GmGetUserDebrisListFail = 1355;
      public const short ID_C2GS_GmGetUserTroopList = 1310;
      public const short ID_GS2C_GmGetUserTroopListOK = 1311;
      public const short ID_GS2C_GmGetUserTroopListFail = 1312;
      public const short ID_C2GS_GmGetUserMagicList = 1408;
      public const short ID_GS2C_GmGetUserMagicListOK = 1409;
      public const short ID_GS2C_GmGetUserMagicListFail = 1410;
      public const short ID_C2GS_GmGetUserBeastList = 1858;
      public const short ID_GS2C_GmGetUserBeastListOK = 1859;
      public const short ID_GS2C_GmGetUserBeastListFail = 1860;
      public const short ID_C2GS_GmGetUserTuituList = 1317;
      public const short ID_GS2C_GmGetUserTuituListOK = 1318;
      public const short ID_GS2C_GmGetUserTuituListFail = 1319;
      public const short ID_C2GS_GmGetUserOperActList = 2270;
      public const short ID_GS2C_GmGetUserOperActListOK = 2271;
      public const short ID_GS2C_GmGetUserOperActListFail = 2272;
      public const short ID_C2GS_GmGetUserTaskList = 2152;
      public const short ID_GS2C_GmGetUserTaskListOK = 2153;
      public const short ID_GS2C_GmGetUserTaskListFail = 2154;
      public const short ID_C2GS_GmKickOffPlayer = 1787;
      public const short ID_GS2C_GmKickOffPlayerOK = 1788;
      public const short ID_GS2C_GmKickOffPlayerFail = 1789;
      /// <summary>
      /// GmCleanPlayerCache (1450–1452) is contiguous, but GmCleanAllOffCache below uses 1592 with
      /// OK 1598 and Fail 1600. Between them lie DelMail 1593, its Fail 1594 and OK 1596, and
      /// ReadMail 1597.
      /// </summary>
      public const short ID_C2GS_GmCleanPlayerCache = 1450;
      public const short ID_GS2C_GmCleanPlayerCacheOK = 1451;
      public const short ID_GS2C_GmCleanPlayerCacheFail = 1452;
      public const short ID_C2GS_GmCleanAllOffCache = 1592;
      public const short ID_GS2C_GmCleanAllOffCacheOK = 1598;
      public const short ID_GS2C_GmCleanAllOffCacheFail = 1600;
      public const short ID_C2GS_GmBlockUser = 1791;
      public const short ID_GS2C_GmBlockUserOK = 1792;
      public const short ID_GS2C_GmBlockUserFail = 1793;
      public const short ID_C2GS_GmGagUser = 1796;
      public const short ID_GS2C_GmGagUserOK = 1797;
      public const short ID_GS2C_GmGagUserFail = 1798;
      public const short ID_C2GS_GmBindAccount = 1400;
      public const short ID_GS2C_GmBindAccountOK = 1401;
      public const short ID_GS2C_GmBindAccountFail = 1402;
      public const short ID_C2GS_GmAddUserCash = 1809;
      public const short ID_GS2C_GmAddUserCashOK = 1810;
      public const short ID_GS2C_GmAddUserCashFail = 1811;
      /// <summary>
      /// GmModifyUserVip (1602) has OK 1605 and Fail 1606. These surround 1603 and 1604, which are
      /// the AllocEntryPS request and result.
      /// </summary>
      public const short ID_C2GS_GmModifyUserVip = 1602;
      public const short ID_GS2C_GmModifyUserVipOK = 1605;
      public const short ID_GS2C_GmModifyUserVipFail = 1606;
      public const short ID_C2GS_GmActiveDayPresent4ChargeAward = 1658;
      public const short ID_GS2C_GmActiveDayPresent4ChargeAwardOK = 1659;
      public const short ID_GS2C_GmActiveDayPresent4ChargeAwardFail = 1660;
      public const short ID_C2GS_GmAddUserGold = 1812;
      public const short ID_GS2C_GmAddUserGoldOK = 1813;
      public const short ID_GS2C_GmAddUserGoldFail = 1814;
      public const short ID_C2GS_GmPresentGoods = 2349;
      public const short ID_GS2C_GmPresentGoodsOK = 2350;
      public const short ID_GS2C_GmPresentGoodsFail = 2351;
      public const short ID_C2GS_GmSendMail = 2358;
      public const short ID_GS2C_GmSendMailOK = 2359;
      public const short ID_GS2C_GmSendMailFail = 2360;
      /// <summary>
      /// From GmGetUserBroadList through GmLoadCashLog, every triple flips to request, Fail, OK;
      /// for example 2414, 2415, 2416. Carrying over the OK = request+1 pattern from the GM query
      /// block above would swap success and failure for each of these.
      /// </summary>
      public const short ID_C2GS_GmGetUserBroadList = 2414;
      public const short ID_GS2C_GmGetUserBroadListFail = 2415;
      public const short ID_GS2C_GmGetUserBroadListOK = 2416;
      public const short ID_C2GS_GmGetUserBroadComment = 2420;
      public const short ID_GS2C_GmGetUserBroadCommentFail = 2421;
      public const short ID_GS2C_GmGetUserBroadCommentOK = 2422;
      public const short ID_C2GS_GmSendUserBroad = 2426;
      public const short ID_GS2C_GmSendUserBroadFail = 2427;
      public const short ID_GS2C_GmSendUserBroadOK = 2428;
      public const short ID_C2GS_GmDelUserBroad = 2366;
      public const short ID_GS2C_GmDelUserBroadFail = 2367;
      public const short ID_GS2C_GmDelUserBroadOK = 2368;
      public const short ID_C2GS_GmShieldUserBroad = 2372;
      public const short ID_GS2C_GmShieldUserBroadFail = 2373;
      public const short ID_GS2C_GmShieldUserBroadOK = 2374;
      public const short ID_C2GS_GmUnShieldUserBroad = 2436;
      public const short ID_GS2C_GmUnShieldUserBroadFail = 2437;
      public const short ID_GS2C_GmUnShieldUserBroadOK = 2438;
      public const short ID_C2GS_GmDelUserBroadComment = 2392;
      public const short ID_GS2C_GmDelUserBroadCommentFail = 2393;
      public const short ID_GS2C_GmDelUserBroadCommentOK = 2394;
      public const short ID_C2GS_GmShieldUserBroadComment = 2395;
      public const short ID_GS2C_GmShieldUserBroadCommentFail = 2396;
      public const short ID_GS2C_GmShieldUserBroadCommentOK = 2397;
      public const short ID_C2GS_GmUnShieldUserBroadComment = 2442;
      public const short ID_GS2C_GmUnShieldUserBroadCommentFail = 2443;
      public const short ID_GS2C_GmUnShieldUserBroadCommentOK = 2444;
      public const short ID_C2GS_GmSetTopUserBroad = 2402;
      public const short ID_GS2C_GmSetTopUserBroadFail = 2403;
      public const short ID_GS2C_GmSetTopUserBroadOK = 2404;
      public const short ID_C2GS_GmUnsetTopUserBroad = 2408;
      public const short ID_GS2C_GmUnsetTopUserBroadFail = 2409;
      public const short ID_GS2C_GmUnsetTopUserBroadOK = 2410;
      public const short ID_C2GS_GmSendSysChat = 1608;
      public const short ID_GS2C_GmSendSysChatFail = 1609;
      public const short ID_GS2C_GmSendSysChatOK = 1610;
      public const short ID_C2GS_GmLoadPushNotify = 2486;
      public const short ID_GS2C_GmLoadPushNotifyFail = 2487;
      public const short ID_GS2C_GmLoadPushNotifyOK = 2488;
      public const short ID_C2GS_GmSendPushNotify = 2492;
      public const short ID_GS2C_GmSendPushNotifyFail = 2493;
      public const short ID_GS2C_GmSendPushNotifyOK = 2494;
      public const short ID_C2GS_GmLoadCashLog = 1290;
      public const short ID_GS2C_GmLoadCashLogFail = 1291;
      public const short ID_GS2C_GmLoadCashLogOK = 1292;
      /// <summary>
      /// Every GmDataStat triple returns to request, OK, Fail; RegNum, for example, is 2274, OK
      /// 2275, Fail 2276. The Rank and Trend entries are declared alternately but numbered in
      /// pairs: GoodsBuyRank 2322, GoodsUseRank 2325, GoodsBuyTrend 2331 and GoodsUseTrend 2334.
      /// </summary>
      public const short ID_C2GS_GmDataStat_RegNum = 2274;
      public const short ID_GS2C_GmDataStat_RegNumOK = 2275;
      public const short ID_GS2C_GmDataStat_RegNumFail = 2276;
      public const short ID_C2GS_GmDataStat_TotalRegNum = 2277;
      public const short ID_GS2C_GmDataStat_TotalRegNumOK = 2278;
      public const short ID_GS2C_GmDataStat_TotalRegNumFail = 2279;
      public const short ID_C2GS_GmDataStat_ActiveNum = 2280;
      public const short ID_GS2C_GmDataStat_ActiveNumOK = 2281;
      public const short ID_GS2C_GmDataStat_ActiveNumFail = 2282;
      public const short ID_C2GS_GmDataStat_TotalActiveNum = 2283;
      public const short ID_GS2C_GmDataStat_TotalActiveNumOK = 2284;
      public const short ID_GS2C_GmDataStat_TotalActiveNumFail = 2285;
      public const short ID_C2GS_GmDataStat_OwnFriendUserNum = 1031;
      public const short ID_GS2C_GmDataStat_OwnFriendUserNumOK = 1032;
      public const short ID_GS2C_GmDataStat_OwnFriendUserNumFail = 1033;
      public const short ID_C2GS_GmDataStat_OnlinePerHour = 2286;
      public const short ID_GS2C_GmDataStat_OnlinePerHourOK = 2287;
      public const short ID_GS2C_GmDataStat_OnlinePerHourFail = 2288;
      public const short ID_C2GS_GmDataStat_OnlineTimesPerDay = 2289;
      public const short ID_GS2C_GmDataStat_OnlineTimesPerDayOK = 2290;
      public const short ID_GS2C_GmDataStat_OnlineTimesPerDayFail = 2291;
      public const short ID_C2GS_GmDataStat_TOnlineTimesNumPerDay = 2295;
      public const short ID_GS2C_GmDataStat_TOnlineTimesNumPerDayOK = 2296;
      public const short ID_GS2C_GmDataStat_TOnlineTimesNumPerDayFail = 2297;
      public const short ID_C2GS_GmDataStat_LoginTimesNumPerDay = 2298;
      public const short ID_GS2C_GmDataStat_LoginTimesNumPerDayOK = 2299;
      public const short ID_GS2C_GmDataStat_LoginTimesNumPerDayFail = 2300;
      public const short ID_C2GS_GmDataStat_IpLoginNum = 2304;
      public const short ID_GS2C_GmDataStat_IpLoginNumOK = 2305;
      public const short ID_GS2C_GmDataStat_IpLoginNumFail = 2306;
      public const short ID_C2GS_GmDataStat_LoginTimePointUserNum = 2319;
      public const short ID_GS2C_GmDataStat_LoginTimePointUserNumOK = 2320;
      public const short ID_GS2C_GmDataStat_LoginTimePointUserNumFail = 2321;
      public const short ID_C2GS_GmDataStat_ActiveUserNum = 2532;
      public const short ID_GS2C_GmDataStat_ActiveUserNumOK = 2533;
      public const short ID_GS2C_GmDataStat_ActiveUserNumFail = 2534;
      public const short ID_C2GS_GmDataStat_OfflineWeekNum = 2557;
      public const short ID_GS2C_GmDataStat_OfflineWeekNumOK = 2558;
      public const short ID_GS2C_GmDataStat_OfflineWeekNumFail = 2559;
      public const short ID_C2GS_GmDataStat_GoodsBuyRank = 2322;
      public const short ID_GS2C_GmDataStat_GoodsBuyRankOK = 2323;
      public const short ID_GS2C_GmDataStat_GoodsBuyRankFail = 2324;
      public const short ID_C2GS_GmDataStat_GoodsBuyTrend = 2331;
      public const short ID_GS2C_GmDataStat_GoodsBuyTrendOK = 2332;
      public const short ID_GS2C_GmDataStat_GoodsBuyTrendFail = 2333;
      public const short ID_C2GS_GmDataStat_GoodsUseRank = 2325;
      public const short ID_GS2C_GmDataStat_GoodsUseRankOK = 2326;
      public const short ID_GS2C_GmDataStat_GoodsUseRankFail = 2327;
      public const short ID_C2GS_GmDataStat_GoodsUseTrend = 2334;
      public const short ID_GS2C_GmDataStat_GoodsUseTrendOK = 2335;
      public const short ID_GS2C_GmDataStat_GoodsUseTrendFail = 2336;
      public const short ID_C2GS_GmDataStat_UserLevelDistribute = 2526;
      public const short ID_GS2C_GmDataStat_UserLevelDistributeOK = 2527;
      public const short ID_GS2C_GmDataStat_UserLevelDistributeFail = 2528;
      public const short ID_C2GS_GmDataStat_GoldDayChange = 2545;
      public const short ID_GS2C_GmDataStat_GoldDayChangeOK = 2546;
      public const short ID_GS2C_GmDataStat_GoldDayChangeFail = 2547;
      /// <summary>
      /// The two CashCharge statistics use 1320–1325, far below the other GmDataStat values in the
      /// 2270s–2570s. They sit just above ChangeRoleName's neighbours at 1304–1319.
      /// </summary>
      public const short ID_C2GS_GmDataStat_CashChargeDayChange = 1320;
      public const short ID_GS2C_GmDataStat_CashChargeDayChangeOK = 1321;
      public const short ID_GS2C_GmDataStat_CashChargeDayChangeFail = 1322;
      public const short ID_C2GS_GmDataStat_CashChargeUserRank = 1323;
      public const short ID_GS2C_GmDataStat_CashChargeUserRankOK = 1324;
      public const short ID_GS2C_GmDataStat_CashChargeUserRankFail = 1325;
      public const short ID_C2GS_GmDataStat_TaskFinishInfo = 2573;
      public const short ID_GS2C_GmDataStat_TaskFinishInfoOK = 2574;
      public const short ID_GS2C_GmDataStat_TaskFinishInfoFail = 2575;
      /// <summary>
      /// Most guild triples are request, Fail, OK with OK = request+2, such as CreateGuild
      /// (1456–1458) and ModifyGuildInfo (1459–1461). SearchGuild steps differently: request 1470,
      /// Fail 1483, OK 1484.
      /// </summary>
      public const short ID_C2RS_CreateGuild = 1456;
      public const short ID_RS2C_CreateGuildFail = 1457;
      public const short ID_RS2C_CreateGuildOK = 1458;
      public const short ID_C2RS_ModifyGuildInfo = 1459;
      public const short ID_RS2C_ModifyGuildInfoFail = 1460;
      public const short ID_RS2C_ModifyGuildInfoOK = 1461;
      public const short ID_C2RS_GetGuildList = 1462;
      public const short ID_RS2C_GetGuildListResult = 1463;
      public const short ID_C2RS_ViewGuild = 1573;
      public const short ID_RS2C_ViewGuildFail = 1574;
      public const short ID_RS2C_ViewGuildOK = 1575;
      public const short ID_C2RS_SearchGuild = 1470;
      public const short ID_RS2C_SearchGuildFail = 1483;
      public const short ID_RS2C_SearchGuildOK = 1484;
      /// <summary>
      /// ApplyJoinGuild uses the C2LS/LS2C prefixes (1559–1561), while the guild requests around it
      /// use C2RS/RS2C. The RS2C join notifications (1488, 1494, 1495, 1496) are numbered well
      /// below it.
      /// </summary>
      public const short ID_C2LS_ApplyJoinGuild = 1559;
      public const short ID_LS2C_ApplyJoinGuildFail = 1560;
      public const short ID_LS2C_ApplyJoinGuildOK = 1561;
      public const short ID_RS2C_NotifyHasOneApplyJoinGuild = 1488;
      public const short ID_RS2C_NotifyHasOneJoinGuild = 1494;
      public const short ID_C2RS_GetGuildJoinApplyList = 1489;
      public const short ID_RS2C_GetGuildJoinApplyListResult = 1490;
      public const short ID_C2RS_AuditGuildJoinApply = 1491;
      public const short ID_RS2C_AuditGuildJoinApplyFail = 1492;
      public const short ID_RS2C_AuditGuildJoinApplyOK = 1493;
      public const short ID_RS2C_NotifyGuildJoinApplyPassed = 1495;
      public const short ID_RS2C_NotifyGuildJoinApplyRejected = 1496;
      public const short ID_C2RS_GetGuildMemberList = 1497;
      public const short ID_RS2C_GetGuildMemberListResult = 1498;
      public const short ID_C2RS_GuildBroadMail = 1641;
      public const short ID_RS2C_GuildBroadMailFail = 1642;
      public const short ID_RS2C_GuildBroadMailOK = 1643;
      public const short ID_C2RS_QuitGuild = 1499;
      public const short ID_RS2C_QuitGuildFail = 1500;
      public const short ID_RS2C_QuitGuildOK = 1501;
      public const short ID_RS2C_NotifyHasOneQuitGuild = 1502;
      public const short ID_C2RS_KickOffGuild = 1503;
      public const short ID_RS2C_KickOffGuildFail = 1504;
      public const short ID_RS2C_KickOffGuildOK = 1505;
      public const short ID_RS2C_NotifyHasOneKickedOffGuild = 1506;
      public const short ID_C2RS_ChangeGuildChairman = 1507;
      public const short ID_RS2C_ChangeGuildChairmanFail = 1508;
      public const short ID_RS2C_ChangeGuildChairmanOK = 1509;
      public const short ID_RS2C_NotifyGuildChairmanChanged = 1532;
      public const short ID_C2RS_DisbandGuild = 1534;
      public const short ID_RS2C_DisbandGuildFail = 1535;
      public const short ID_RS2C_DisbandGuildOK = 1536;
      public const short ID_RS2C_NotifyGuildDisbanded = 1537;
      /// <summary>
      /// QuyContributeGuildResc (1674–1676, C2LS) and ContributeGuildResc (1668–1670, C2RS) share a
      /// stem but have different prefixes and numbers. QuyGuildSpointContribute (1720/1721) and
      /// GuildSpointContribute (1707, 1711, 1712) follow the same pattern, so a reply to one of
      /// each pair never carries the other's value.
      /// </summary>
      public const short ID_C2LS_QuyContributeGuildResc = 1674;
      public const short ID_LS2C_QuyContributeGuildRescFail = 1675;
      public const short ID_LS2C_QuyContributeGuildRescOK = 1676;
      public const short ID_C2RS_ContributeGuildResc = 1668;
      public const short ID_RS2C_ContributeGuildRescFail = 1669;
      public const short ID_RS2C_ContributeGuildRescOK = 1670;
      public const short ID_RS2C_NotifyGuildLevelUp = 1667;
      public const short ID_C2RS_GetSpointOccupyList = 1677;
      public const short ID_RS2C_GetSpointOccupyListResult = 1678;
      public const short ID_C2RS_GetGuildSpointOccupy = 1713;
      public const short ID_RS2C_GetGuildSpointOccupyFail = 1714;
      public const short ID_RS2C_GetGuildSpointOccupyOK = 1715;
      public const short ID_C2RS_GetSpointVieList = 1691;
      public const short ID_RS2C_GetSpointVieListResult = 1692;
      public const short ID_C2RS_GetGuildSpointVie = 1716;
      public const short ID_RS2C_GetGuildSpointVieFail = 1717;
      public const short ID_RS2C_GetGuildSpointVieOK = 1718;
      public const short ID_C2RS_GetSpointContributeList = 1696;
      public const short ID_RS2C_GetSpointContributeListResult = 1697;
      public const short ID_C2RS_GetMySpointContribute = 1698;
      public const short ID_RS2C_GetMySpointContributeFail = 1699;
      public const short ID_RS2C_GetMySpointContributeOK = 1700;
      public const short ID_C2RS_GuildJoinSpointVie = 1701;
      public const short ID_RS2C_GuildJoinSpointVieFail = 1702;
      public const short ID_RS2C_GuildJoinSpointVieOK = 1703;
      public const short ID_RS2C_NotifyGuildJoinSpointVie = 1719;
      public const short ID_C2LS_QuyGuildSpointContribute = 1720;
      public const short ID_LS2C_QuyGuildSpointContributeResult = 1721;
      public const short ID_C2RS_GuildSpointContribute = 1707;
      public const short ID_RS2C_GuildSpointContributeFail = 1711;
      public const short ID_RS2C_GuildSpointContributeOK = 1712;
      /// <summary>
      /// QuyTakeSpointAward has request 1736 and Fail 1737 but OK 1749. TakeSpointAward, two
      /// entries down, is a plain 1727–1729 triple.
      /// </summary>
      public const short ID_C2RS_QuyTakeSpointAward = 1736;
      public const short ID_RS2C_QuyTakeSpointAwardFail = 1737;
      public const short ID_RS2C_QuyTakeSpointAwardOK = 1749;
      public const short ID_C2RS_TakeSpointAward = 1727;
      public const short ID_RS2C_TakeSpointAwardFail = 1728;
      public const short ID_RS2C_TakeSpointAwardOK = 1729;
      /// <summary>
      /// The RequestSomeUserData replies carry Send suffixes 1, 3 and 5 plus SendOver, and their
      /// values are not in suffix order. Send1 is 1228, Send3 is 1046, Send5 is 1328 and SendOver
      /// is 1231, while Fail is 1227.
      /// </summary>
      public const short ID_C2LS_RequestSomeUserData = 1226;
      public const short ID_LS2C_RequestSomeUserDataFail = 1227;
      public const short ID_LS2C_RequestSomeUserDataOK_Send1 = 1228;
      public const short ID_LS2C_RequestSomeUserDataOK_Send3 = 1046;
      public const short ID_LS2C_RequestSomeUserDataOK_Send5 = 1328;
      public const short ID_LS2C_RequestSomeUserDataOK_SendOver = 1231;
      /// <summary>
      /// The magic constants fill 1421 to 1446 without a break. Each triple is request, Fail, OK,
      /// and the two lone update requests sit at group boundaries: Add is 1421–1423,
      /// MagicPracticeUpdate is 1424 and Finish starts at 1425, while MagicNumUpdate is 1434,
      /// between Accelerate (1431–1433) and UpgradeLaunch (1435).
      /// </summary>
      public const short ID_C2LS_MagicPracticeAdd = 1421;
      public const short ID_LS2C_MagicPracticeAddFail = 1422;
      public const short ID_LS2C_MagicPracticeAddOK = 1423;
      public const short ID_C2LS_MagicPracticeUpdate = 1424;
      public const short ID_C2LS_MagicPracticeFinish = 1425;
      public const short ID_LS2C_MagicPracticeFinishFail = 1426;
      public const short ID_LS2C_MagicPracticeFinishOK = 1427;
      public const short ID_C2LS_MagicPracticeCancel = 1428;
      public const short ID_LS2C_MagicPracticeCancelFail = 1429;
      public const short ID_LS2C_MagicPracticeCancelOK = 1430;
      public const short ID_C2LS_MagicPracticeAccelerate = 1431;
      public const short ID_LS2C_MagicPracticeAccelerateFail = 1432;
      public const short ID_LS2C_MagicPracticeAccelerateOK = 1433;
      public const short ID_C2LS_MagicNumUpdate = 1434;
      public const short ID_C2LS_MagicUpgradeLaunch = 1435;
      public const short ID_LS2C_MagicUpgradeLaunchFail = 1436;
      public const short ID_LS2C_MagicUpgradeLaunchOK = 1437;
      public const short ID_C2LS_MagicUpgradeFinish = 1438;
      public const short ID_LS2C_MagicUpgradeFinishFail = 1439;
      public const short ID_LS2C_MagicUpgradeFinishOK = 1440;
      public const short ID_C2LS_MagicUpgradeCancel = 1441;
      public const short ID_LS2C_MagicUpgradeCancelFail = 1442;
      public const short ID_LS2C_MagicUpgradeCancelOK = 1443;
      public const short ID_C2LS_MagicUpgradeAccelerate = 1444;
      public const short ID_LS2C_MagicUpgradeAccelerateFail = 1445;
      public const short ID_LS2C_MagicUpgradeAccelerateOK = 1446;
      /// <summary>
      /// Mail spacing varies by request. GetMyMailList is 1582 with OK 1583 and Fail 1584, DelMail
      /// is 1593 with Fail 1594 and OK 1596, and CleanMail is 1652 with Fail 1653 and OK 1655. Both
      /// attachment requests use Fail = request+1 and OK = request+6: 2112/2113/2118 and
      /// 2119/2120/2125.
      /// </summary>
      public const short ID_BS2C_HasUnreadMail = 1581;
      public const short ID_C2BS_GetMyMailList = 1582;
      public const short ID_BS2C_GetMyMailListOK = 1583;
      public const short ID_BS2C_GetMyMailListFail = 1584;
      public const short ID_C2BS_GetMyMail = 1649;
      public const short ID_BS2C_GetMyMailOK = 1650;
      public const short ID_BS2C_GetMyMailFail = 1651;
      public const short ID_C2BS_DelMail = 1593;
      public const short ID_BS2C_DelMailFail = 1594;
      public const short ID_BS2C_DelMailOK = 1596;
      public const short ID_C2BS_CleanMail = 1652;
      public const short ID_BS2C_CleanMailFail = 1653;
      public const short ID_BS2C_CleanMailOK = 1655;
      public const short ID_C2BS_ReadMail = 1597;
      public const short ID_C2BS_SendMail = 1585;
      public const short ID_BS2C_SendMailFail = 1586;
      public const short ID_BS2C_SendMailOK = 1590;
      public const short ID_BS2C_HasReceiveOneMail = 1591;
      public const short ID_C2BS_RecvMailAttach = 2112;
      public const short ID_BS2C_RecvMailAttachFail = 2113;
      public const short ID_BS2C_RecvMailAttachOK = 2118;
      public const short ID_C2BS_RecvMailAllAttach = 2119;
      public const short ID_BS2C_RecvMailAllAttachFail = 2120;
      public const short ID_BS2C_RecvMailAllAttachOK = 2125;
      public const short ID_C2LS_OpenGoodsMall = 1255;
      public const short ID_LS2C_OpenGoodsMallResult = 1256;
      public const short ID_C2LS_BuyGoods = 1257;
      public const short ID_LS2C_BuyGoodsFail = 1258;
      public const short ID_LS2C_BuyGoodsOK = 1259;
      public const short ID_C2LS_OpenChest = 1260;
      public const short ID_LS2C_OpenChestFail = 1261;
      public const short ID_LS2C_OpenChestOK = 1262;
      public const short ID_C2LS_OpenGoodsSet = 2175;
      public const short ID_LS2C_OpenGoodsSetFail = 2176;
      public const short ID_LS2C_OpenGoodsSetOK = 2177;
      public const short ID_C2LS_GoodsExchange = 1960;
      public const short ID_LS2C_GoodsExchangeFail = 1961;
      public const short ID_LS2C_GoodsExchangeOK = 1962;
      public const short ID_C2LS_GetGoodsExpiredLogList = 1704;
      public const short ID_LS2C_GetGoodsExpiredLogListOK = 1705;
      public const short ID_LS2C_GetGoodsExpiredLogListFail = 1706;
      public const short ID_C2LS_RecoveryGoods = 1755;
      public const short ID_LS2C_RecoveryGoodsFail = 1756;
      public const short ID_LS2C_RecoveryGoodsOK = 1757;
      public const short ID_C2LS_RenewGoods = 1752;
      public const short ID_LS2C_RenewGoodsFail = 1753;
      public const short ID_LS2C_RenewGoodsOK = 1754;
      public const short ID_C2LS_ExchangeActiveCard = 1831;
      public const short ID_LS2C_ExchangeActiveCardFail = 1832;
      public const short ID_LS2C_ExchangeActiveCardOK = 1833;
      /// <summary>
      /// BuyCashOnApple is 1903 with Fail 1904 and OK 1908. ID_LS2C_BuyCashOnWebOK (1359) is an OK
      /// name with no request or Fail constant beside it.
      /// </summary>
      public const short ID_C2LS_BuyCashOnApple = 1903;
      public const short ID_LS2C_BuyCashOnAppleFail = 1904;
      public const short ID_LS2C_BuyCashOnAppleOK = 1908;
      public const short ID_LS2C_BuyCashOnWebOK = 1359;
      public const short ID_C2LS_UnlockGoods = 2226;
      public const short ID_LS2C_UnlockGoodsFail = 2227;
      public const short ID_LS2C_UnlockGoodsOK = 2228;
      public const short ID_C2LS_ActiveMember = 2510;
      public const short ID_LS2C_ActiveMemberFail = 2511;
      public const short ID_LS2C_ActiveMemberOK = 2512;
      /// <summary>
      /// CashBuyGold (1034–1036) and CashBuyCrystal (1037–1039) are contiguous request, Fail, OK
      /// triples, six values in a row.
      /// </summary>
      public const short ID_C2LS_CashBuyGold = 1034;
      public const short ID_LS2C_CashBuyGoldFail = 1035;
      public const short ID_LS2C_CashBuyGoldOK = 1036;
      public const short ID_C2LS_CashBuyCrystal = 1037;
      public const short ID_LS2C_CashBuyCrystalFail = 1038;
      public const short ID_LS2C_CashBuyCrystalOK = 1039;
      public const short ID_C2LS_BuyBuildQueue = 1272;
      public const short ID_LS2C_BuyBuildQueueFail = 1273;
      public const short ID_LS2C_BuyBuildQueueOK = 1274;
      public const short ID_C2LS_BuyFightProtect = 1275;
      public const short ID_LS2C_BuyFightProtectFail = 1276;
      public const short ID_LS2C_BuyFightProtectOK = 1277;
      public const short ID_C2LS_GetActivityList = 1361;
      public const short ID_LS2C_GetActivityListFail = 1362;
      public const short ID_LS2C_GetActivityListOK = 1363;
      public const short ID_C2LS_TakeGodOfWealthAward = 1364;
      public const short ID_LS2C_TakeGodOfWealthAwardFail = 1365;
      public const short ID_LS2C_TakeGodOfWealthAwardOK = 1366;
      public const short ID_C2LS_TakeActivityAward = 1367;
      public const short ID_LS2C_TakeActivityAwardFail = 1368;
      public const short ID_LS2C_TakeActivityAwardOK = 1369;
      /// <summary>
      /// TakeDayPresent4ChargeAward is 1370 with Fail 1373 and OK 1374. The GM constant with the
      /// same DayPresent4ChargeAward stem uses 1658–1660 and the request, OK, Fail order.
      /// </summary>
      public const short ID_C2LS_TakeDayPresent4ChargeAward = 1370;
      public const short ID_LS2C_TakeDayPresent4ChargeAwardFail = 1373;
      public const short ID_LS2C_TakeDayPresent4ChargeAwardOK = 1374;
      public const short ID_C2LS_QueryCntGiveCashClose = 1571;
      public const short ID_LS2C_QueryCntGiveCashCloseResult = 1572;
      /// <summary>
      /// CntGiveCash has request 1546 and Fail 1547 but OK 1556. QueryCntGiveCashClose (1571/1572),
      /// just above it, is answered by a single Result constant.
      /// </summary>
      public const short ID_C2LS_CntGiveCash = 1546;
      public const short ID_LS2C_CntGiveCashFail = 1547;
      public const short ID_LS2C_CntGiveCashOK = 1556;
      public const short ID_C2LS_QueryVipRescAward = 1656;
      public const short ID_LS2C_QueryVipRescAwardResult = 1657;
      public const short ID_C2LS_VipRescAward = 1629;
      public const short ID_LS2C_VipRescAwardFail = 1630;
      public const short ID_LS2C_VipRescAwardOK = 1631;
      public const short ID_BS2C_HasUnreadMessage = 1515;
      public const short ID_C2BS_GetMyMessageList = 1516;
      public const short ID_BS2C_GetMyMessageListOK = 1517;
      public const short ID_BS2C_GetMyMessageListFail = 1518;
      /// <summary>
      /// SendMessage has the same shape as SendMail. The request is 1519, Fail 1520, OK 1524
      /// (request+5) and HasReceiveOneMessage 1525 (request+6). SendMail matches this with 1585,
      /// 1586, 1590 and 1591.
      /// </summary>
      public const short ID_C2BS_SendMessage = 1519;
      public const short ID_BS2C_SendMessageFail = 1520;
      public const short ID_BS2C_SendMessageOK = 1524;
      public const short ID_BS2C_HasReceiveOneMessage = 1525;
      public const short ID_C2BS_DelMessage = 1527;
      public const short ID_BS2C_DelMessageFail = 1528;
      public const short ID_BS2C_DelMessageOK = 1530;
      public const short ID_C2BS_ReadMessage = 1531;
      /// <summary>
      /// The rank requests space their replies differently. GetUserRank is 1284 with OK 1285 and
      /// Fail 1286, GetGameRank is 1295 with OK 1298 and Fail 1299, and SearchPlayer is 1548 with
      /// OK 1552 and Fail 1553. GetOnlinePlayerList (1554/1555) and GetOnlineNonfriendsList
      /// (2207/2208) have only an OK.
      /// </summary>
      public const short ID_C2RS_GetUserRank = 1284;
      public const short ID_RS2C_GetUserRankOK = 1285;
      public const short ID_RS2C_GetUserRankFail = 1286;
      public const short ID_C2RS_GetMyUserRankNo = 1287;
      public const short ID_RS2C_GetMyUserRankNoOK = 1288;
      public const short ID_RS2C_GetMyUserRankNoFail = 1289;
      public const short ID_C2RS_GetMyPeripheryUserRankNo = 1587;
      public const short ID_RS2C_GetMyPeripheryUserRankNoOK = 1588;
      public const short ID_RS2C_GetMyPeripheryUserRankNoFail = 1589;
      public const short ID_C2RS_GetGameRank = 1295;
      public const short ID_RS2C_GetGameRankOK = 1298;
      public const short ID_RS2C_GetGameRankFail = 1299;
      public const short ID_C2RS_SearchPlayer = 1548;
      public const short ID_RS2C_SearchPlayerOK = 1552;
      public const short ID_RS2C_SearchPlayerFail = 1553;
      public const short ID_C2RS_GetOnlinePlayerList = 1554;
      public const short ID_RS2C_GetOnlinePlayerListOK = 1555;
      public const short ID_C2RS_GetOnlineNonfriendsList = 2207;
      public const short ID_RS2C_GetOnlineNonfriendsListOK = 2208;
      /// <summary>
      /// The PS constants at 1004–1007 are the lowest numbers in the class, and the PAS monitor
      /// pair at 3000 and 3001 are the highest.
      /// </summary>
      public const short ID_C2PS_CommunitToServer = 1004;
      public const short ID_PS2C_CommunitToClient = 1005;
      public const short ID_C2PS_ActivePingCnt = 1006;
      public const short ID_PS2C_ActivePingCntTimeOut = 1007;
      /// <summary>
      /// SendReconnXcode (1950) is followed by ReconnUseXcode (1951), with OK 1954 and Fail 1955.
      /// The Reload4ReconnUseXcode family at the end uses C2LS/LS2C names and values near 2092–2099
      /// instead.
      /// </summary>
      public const short ID_PS2C_SendReconnXcode = 1950;
      public const short ID_C2PS_ReconnUseXcode = 1951;
      public const short ID_PS2C_ReconnUseXcodeOK = 1954;
      public const short ID_PS2C_ReconnUseXcodeFail = 1955;
      public const short ID_C2PAS_AllocEntryPS = 1603;
      public const short ID_PAS2C_AllocEntryPSResult = 1604;
      public const short ID_PAS2C_NotifyGameZoneInfo = 2503;
      public const short ID_C2PAS_GetMonitorInfo = 3000;
      public const short ID_PAS2C_GetMonitorInfoResult = 3001;
      /// <summary>
      /// The task notifications are not next to one another. HasOneTaskFinished is 2159, just
      /// before GetTaskList (2160–2162), while HasOneTaskAppear is 2225. CheckTaskFinishable (1300)
      /// is a lone request far below the other task values.
      /// </summary>
      public const short ID_LS2C_HasOneTaskFinished = 2159;
      public const short ID_LS2C_HasOneTaskAppear = 2225;
      public const short ID_C2LS_GetTaskList = 2160;
      public const short ID_LS2C_GetTaskListFail = 2161;
      public const short ID_LS2C_GetTaskListOK = 2162;
      public const short ID_C2LS_CheckTaskFinishable = 1300;
      public const short ID_C2LS_DirectFinishTask = 2163;
      public const short ID_LS2C_DirectFinishTaskFail = 2164;
      public const short ID_LS2C_DirectFinishTaskOK = 2165;
      public const short ID_C2LS_TakeTaskAward = 2248;
      public const short ID_LS2C_TakeTaskAwardFail = 2249;
      public const short ID_LS2C_TakeTaskAwardOK = 2250;
      /// <summary>
      /// RecNewGuidePos (1278) has Fail 1611 and OK 1612, more than three hundred above the
      /// request. PresentTroop4NewGuide (1301–1303), by contrast, is contiguous.
      /// </summary>
      public const short ID_C2LS_RecNewGuidePos = 1278;
      public const short ID_LS2C_RecNewGuidePosFail = 1611;
      public const short ID_LS2C_RecNewGuidePosOK = 1612;
      public const short ID_C2LS_PresentTroop4NewGuide = 1301;
      public const short ID_LS2C_PresentTroop4NewGuideFail = 1302;
      public const short ID_LS2C_PresentTroop4NewGuideOK = 1303;
      /// <summary>
      /// Troop training steps are spread out, unlike the unbroken magic run. TrainFinish is 1143
      /// with Fail 1148 and OK 1153, TrainCancel is 1154, 1160, 1165, and TrainAccelerate is 1167,
      /// 1170, 1178. TrainUpdate is 1386, far from its siblings.
      /// </summary>
      public const short ID_C2LS_TroopTrainAdd = 1140;
      public const short ID_LS2C_TroopTrainAddFail = 1141;
      public const short ID_LS2C_TroopTrainAddOK = 1142;
      public const short ID_C2LS_TroopTrainUpdate = 1386;
      public const short ID_C2LS_TroopTrainFinish = 1143;
      public const short ID_LS2C_TroopTrainFinishFail = 1148;
      public const short ID_LS2C_TroopTrainFinishOK = 1153;
      public const short ID_C2LS_TroopTrainCancel = 1154;
      public const short ID_LS2C_TroopTrainCancelFail = 1160;
      public const short ID_LS2C_TroopTrainCancelOK = 1165;
      public const short ID_C2LS_TroopTrainAccelerate = 1167;
      public const short ID_LS2C_TroopTrainAccelerateFail = 1170;
      public const short ID_LS2C_TroopTrainAccelerateOK = 1178;
      public const short ID_C2LS_TroopNumUpdate = 1179;
      public const short ID_C2LS_TroopUpgradeLaunch = 1183;
      public const short ID_LS2C_TroopUpgradeLaunchFail = 1185;
      public const short ID_LS2C_TroopUpgradeLaunchOK = 1186;
      /// <summary>
      /// TroopUpgradeFinish (1188) has Fail 1191 and OK 1192, which enclose 1189 and 1190, the
      /// UpdateUserInfo2C and UpdateUserRole2C pushes. The goods pushes at 1193–1195 fall between
      /// this OK and TroopUpgradeCancel (1196).
      /// </summary>
      public const short ID_C2LS_TroopUpgradeFinish = 1188;
      public const short ID_LS2C_TroopUpgradeFinishFail = 1191;
      public const short ID_LS2C_TroopUpgradeFinishOK = 1192;
      public const short ID_C2LS_TroopUpgradeCancel = 1196;
      public const short ID_LS2C_TroopUpgradeCancelFail = 1197;
      public const short ID_LS2C_TroopUpgradeCancelOK = 1198;
      public const short ID_C2LS_TroopUpgradeAccelerate = 1199;
      public const short ID_LS2C_TroopUpgradeAccelerateFail = 1200;
      public const short ID_LS2C_TroopUpgradeAccelerateOK = 1201;
      /// <summary>
      /// The fight video requests overlap numerically. Upload is 1387 with OK 1388 and Fail 1392,
      /// and Check is 1393 with OK 1398 and Fail 1399. Download (1395–1397) falls inside Check's
      /// span, and 1389–1391 belong to ModifyRoleInfo.
      /// </summary>
      public const short ID_C2UDS_UploadFightVideo = 1387;
      public const short ID_UDS2C_UploadFightVideoOK = 1388;
      public const short ID_UDS2C_UploadFightVideoFail = 1392;
      public const short ID_C2UDS_CheckFightVideo = 1393;
      public const short ID_UDS2C_CheckFightVideoOK = 1398;
      public const short ID_UDS2C_CheckFightVideoFail = 1399;
      public const short ID_C2UDS_DownloadFightVideo = 1395;
      public const short ID_UDS2C_DownloadFightVideoOK = 1396;
      public const short ID_UDS2C_DownloadFightVideoFail = 1397;
      /// <summary>
      /// None of the ...2C update pushes has a request, and their numbers come from many ranges:
      /// 1065–1068, 1189/1190, 1193–1195, 1249, 1254, 1331, 1415–1417 and 1806.
      /// </summary>
      public const short ID_LS2C_UpdateUserInfo2C = 1189;
      public const short ID_LS2C_UpdateUserCash2C = 1249;
      public const short ID_LS2C_UpdateUserRole2C = 1190;
      public const short ID_LS2C_UpdateUserMoney2C = 1254;
      public const short ID_LS2C_UpdateUserGoods2C = 1193;
      public const short ID_LS2C_ReceiveUserGoods2C = 1194;
      public const short ID_LS2C_ConsumeUserGoods2C = 1195;
      public const short ID_LS2C_UpdateUserBuild2C = 1065;
      public const short ID_LS2C_UpdateUserTrain2C = 1066;
      public const short ID_LS2C_DeleteUserTrain2C = 1067;
      public const short ID_LS2C_UpdateUserPractice2C = 1415;
      public const short ID_LS2C_DeleteUserPractice2C = 1416;
      public const short ID_LS2C_UpdateUserDebris2C = 1331;
      public const short ID_LS2C_UpdateUserTroop2C = 1068;
      public const short ID_LS2C_UpdateUserMagic2C = 1417;
      public const short ID_LS2C_UpdateUserBeast2C = 1806;
      /// <summary>
      /// For the four AS account requests, Fail is request+1 and OK is request+5 in each case:
      /// UserRegAccount 1172/1173/1177, UserChangePass 2583/2584/2588, UserLogin 1107/1108/1112 and
      /// UserLoginWithMacCode 1132/1133/1137. That shape holds within these four and not across the
      /// class.
      /// </summary>
      public const short ID_C2AS_UserRegAccount = 1172;
      public const short ID_AS2C_UserRegAccountFail = 1173;
      public const short ID_AS2C_UserRegAccountOK = 1177;
      public const short ID_C2AS_UserChangePass = 2583;
      public const short ID_AS2C_UserChangePassFail = 2584;
      public const short ID_AS2C_UserChangePassOK = 2588;
      public const short ID_C2AS_UserLogin = 1107;
      public const short ID_AS2C_UserLoginFail = 1108;
      public const short ID_AS2C_UserLoginOK = 1112;
      public const short ID_C2AS_UserLoginWithMacCode = 1132;
      public const short ID_AS2C_UserLoginWithMacCodeFail = 1133;
      public const short ID_AS2C_UserLoginWithMacCodeOK = 1137;
      public const short ID_AS2C_UserNeedCreateRole = 1145;
      /// <summary>
      /// AllowUserEnterGame (1217) and UserEnterGame (1218) are adjacent, yet the UserEnterGameFail
      /// reply (1115) is numbered below its request.
      /// </summary>
      public const short ID_AS2C_AllowUserEnterGame = 1217;
      public const short ID_C2LS_UserEnterGame = 1218;
      public const short ID_LS2C_UserEnterGameFail = 1115;
      /// <summary>
      /// The UserEnterGameOK_Send constants shown carry suffixes 1 to 7 and 10 plus SendOver, and
      /// their values do not follow suffix order: 1151, 1152, 1047, 1048, 1332, 1418, 1049, 1807,
      /// then 1155 for SendOver.
      /// </summary>
      public const short ID_LS2C_UserEnterGameOK_Send1 = 1151;
      public const short ID_LS2C_UserEnterGameOK_Send2 = 1152;
      public const short ID_LS2C_UserEnterGameOK_Send3 = 1047;
      public const short ID_LS2C_UserEnterGameOK_Send4 = 1048;
      public const short ID_LS2C_UserEnterGameOK_Send5 = 1332;
      public const short ID_LS2C_UserEnterGameOK_Send6 = 1418;
      public const short ID_LS2C_UserEnterGameOK_Send7 = 1049;
      public const short ID_LS2C_UserEnterGameOK_Send10 = 1807;
      public const short ID_LS2C_UserEnterGameOK_SendOver = 1155;
      /// <summary>
      /// ID_S2C_WillDisconnect (1790) has the bare S2C prefix, unlike every other constant here.
      /// Numerically it sits between GmKickOffPlayer (1787–1789) and GmBlockUser (1791).
      /// </summary>
      public const short ID_S2C_WillDisconnect = 1790;
      /// <summary>
      /// UserLogout (1127) is a lone request with no reply constant of the same stem, and it is
      /// numbered far from UserLogin (1107).
      /// </summary>
      public const short ID_C2AS_UserLogout = 1127;
      /// <summary>
      /// UserCreateRole (1156) has Fail 1157, and its OK replies carry Send suffixes 1, 2, 3 and 5
      /// plus SendOver: 1168, 1169, 1055, 1336 and 1171.
      /// </summary>
      public const short ID_C2LS_UserCreateRole = 1156;
      public const short ID_LS2C_UserCreateRoleFail = 1157;
      public const short ID_LS2C_UserCreateRoleOK_Send1 = 1168;
      public const short ID_LS2C_UserCreateRoleOK_Send2 = 1169;
      public const short ID_LS2C_UserCreateRoleOK_Send3 = 1055;
      public const short ID_LS2C_UserCreateRoleOK_Send5 = 1336;
      public const short ID_LS2C_UserCreateRoleOK_SendOver = 1171;
      /// <summary>
      /// UserHasExpiredGoods (1296) and UserGoodsExpired (1297) are adjacent, squeezed between
      /// GetGameRank (1295) and its OK (1298).
      /// </summary>
      public const short ID_LS2C_UserHasExpiredGoods = 1296;
      public const short ID_LS2C_UserGoodsExpired = 1297;
      public const short ID_LS2C_UserRoleLevelUp = 1316;
      public const short ID_LS2C_HasContinousLoginAward = 1842;
      public const short ID_LS2C_VipChanged = 2502;
      /// <summary>
      /// Reload4ReconnUseXcode uses the same Send suffix set as UserEnterGame. Same-suffix values
      /// across families are close but distinct: Send3 is 1046, 1047, 1055 and 1056 in the four
      /// families, and Send5 is 1328, 1332, 1336 and 1337. A suffix alone never identifies one
      /// value.
      /// </summary>
      public const short ID_C2LS_Reload4ReconnUseXcode = 2092;
      /// <summary>
      /// Here Fail (2099) is the highest number in the family, with SendOver (2098) just below it,
      /// while Send1 and Send2 are 2094 and 2095.
      /// </summary>
      public const short ID_LS2C_Reload4ReconnUseXcodeFail = 2099;
      public const short ID_LS2C_Reload4ReconnUseXcodeOK_Send1 = 2094;
      public const short ID_LS2C_Reload4ReconnUseXcodeOK_Send2 = 2095;
      public const short ID_LS2C_Reload4ReconnUseXcodeOK_Send3 = 1056;
      public const short ID_LS2C_Reload4ReconnUseXcodeOK_Send4 = 1057;
      public const short ID_LS2C_Reload4ReconnUseXcodeOK_Send5 = 1337;
      public const short ID_LS2C_Reload4ReconnUseXcodeOK_Send6 = 1420;
      public const short ID_LS2C_Reload4ReconnUseXcodeOK_Send7 = 1058;
      public const short ID_LS2C_Reload4ReconnUseXcodeOK_Send10 = 1815;
      public const short ID_LS2C_Reload4ReconnUseXcodeOK_SendOver = 2098;
   }
}
