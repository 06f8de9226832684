/*
 * Shared integer codes for the game: troop kinds, resource building kinds, operation ids, push
 * kinds, player actions, text states, colours, special events and cash-use reasons, plus three
 * two-field pair structs and two parameterless delegate types. No enum here refers to another, so
 * the numbers themselves are the contract, and changing a value changes every place that stores or
 * compares it. In TROOPENUM, OperationEnum, PUSH_TYPE and SpecialEvent no member is 0, so a
 * default-initialised field of those types holds a value that matches no name.
 */
using UnityEngine;

/// <summary>
/// Only SOLIDER is set explicitly and the rest count up by one, so ARCHER is 2 and DRAGON is 10.
/// </summary>
public enum TROOPENUM
{
	SOLIDER = 1,
	ARCHER,
	THIEF,
	KNIGHT,
	SUICIDE,
	COPTER,
	MASTER,
	HEALER,
	AIRSHIP,
	DRAGON,
}

/// <summary>
/// The members take 0 to 6 in order. Farm is then given Gold's value, so Farm == Gold with both
/// equal to 0, and Enum.ToString on 0 may return either name.
/// </summary>
public enum SOURCE_BUILDING_TYPE {
	Gold,
	Crystal,
	Store_Gold,
	Store_Crystal,
	Store_All,
	People,
	Store_Marrow,
	Farm = Gold,
};

public enum WALL_BUILDING_TYPE
{
	Normal = 0,
};

/// <summary>
/// Ids are grouped by hundreds and are not listed in numeric order. Inside the 100, 200, 250, 280,
/// 400 and 500 blocks, the offset from the block base picks the same building: Goldmine is 102,
/// 202, 252, 282, 402 and 502.
/// </summary>
public enum OperationEnum
{
	eOpe_None = -1,
	eOpe_ClickConsumePanelCloseBtn = 1,
	eOpe_ClickCashShopBtn = 2,
	eOpe_ClickDefseShopBtn = 3,
	eOpe_ClickMilitaryShopBtn = 4,
	eOpe_ClickDecorateShopBtn = 5,
	eOpe_ClickShieldShopBtn = 6,
	eOpe_ClickSourceShopBtn = 7,
	eOpe_ClickInShopShield1Btn = 8,
	eOpe_ClickInShopShield2Btn = 9,
	eOpe_ClickInShopShield3Btn = 10,
	eOpe_ClickInShopBtn = 100,
	eOpe_ClickInShopGoldmineBtn = 102,
	eOpe_ClickInShopCrystalmineBtn = 103,
	eOpe_ClickInShopGoldstoreBtn = 104,
	eOpe_ClickInShopCrystalstoreBtn = 105,
	eOpe_ClickInShopHouseBtn = 106,
	eOpe_ClickInShopBarracksBtn = 107,
	eOpe_ClickInShopArcherBtn = 108,
	eOpe_ClickInShopTurretBtn = 109,
	eOpe_ClickInShopCannonBtn = 110,
	eOpe_ClickInShopAirdefenseBtn = 111,
	eOpe_ClickInShopWallBtn = 112,
	eOpe_ClickInShopLaboratoryBtn = 113,
	eOpe_ClickInShopeMagictower = 114,
	eOpe_ClickInShopshocktower = 115,
	eOpe_ClickInShopbombsmall = 116,
	eOpe_ClickInShopgod = 117,
	eOpe_ClickInShopbombbig = 118,
	eOpe_ClickInShopbombair = 119,
	eOpe_ClickInShoptrap = 120,
	eOpe_ClickInShopguild = 121,
	eOpe_ClickInShopwarehouse = 146,
	eOpe_ClickInShoppound = 147,
	eOpe_ClickInShopcrystaltowers = 148,
	eOpe_ClickMainMapBtn = 23,
	eOpe_ClickMainReportBtn = 24,
	eOpe_ClickMainRankListBtn = 25,
	eOpe_ClickMainShopBtn = 26,
	eOpe_ClickMainSetingBtn = 27,
	eOpe_ClickMainRatoBtn = 28,
	eOpe_ClickMainTaskBtn = 29,
	eOpe_ClickCBOKBtn = 30,
	eOpe_ClickCBCancelBtn = 31,
	eOpe_ClickPAInfoBtn = 32,
	eOpe_ClickPAUpgradeBtn = 33,
	eOpe_ClickPACancelBtn = 34,
	eOpe_ClickPAFilishBtn = 35,
	eOpe_ClickPAGatherGoldBtn = 36,
	eOpe_ClickPAGatherCrystalBtn = 37,
	eOpe_ClickPATrainSoldiersBtn = 38,
	eOpe_ClickPASoldiersUpgradeBtn = 39,
	eOpe_ClickReturnShopBtn = 42,
	eOpe_ClickSelectBuildMove = 43,
	eOpe_ClickBuildQueueAddBtn = 45,
	eOpe_ClickProtectTimeAddBtn = 46,
	eOpe_ClickDispatchTroops = 47,
	eOpe_ClickSelectDispatchTroops = 48,
	eOpe_ClickNewbieGuideOKBtn = 49,
	eOpe_ClickSelectWorldBtn = 50,
	eOpe_ClickSelectStageBtn = 51,
	eOpe_ClickCancelSelectStageBtn = 52,
	eOpe_ClickAttackBtn = 53,
	eOpe_ClickTuituOverOK = 54,
	eOpe_ClickTrainSoldiersBtn = 55,
	eOpe_ClickCurraheeUseCash = 56,
	eOpe_ClickUseCashOKBtn = 57,
	eOpe_ClickTuituReturnBtn = 58,
	eOpe_ClickTuituWarReturnHouseBtn = 59,
	eOpe_ClickUseCashCloseBtn = 60,
	eOpe_ClickTrainSoldiersUseCashBtn = 61,
	eOpe_ClickFindPlayerBtn = 62,
	eOpe_ClickUpgradePanelUpgradeBtn = 63,
	eOpe_ClickInfoOrUpgradePanelCloseBtn = 64,
	eOpe_ClickChangeNameOKBtn = 66,
	eOpe_ClickCloseWorldBtn = 67,
	eOpe_ClickBeastManagerBtn = 68,
	eOpe_ClickBeastSummoneBtn = 69,
	eOpe_ClickBeastUICloseBtn = 70,
	eOpe_ClickBeastCashSummoneBtn = 71,
	eOpe_ClickBeastReputationSummoneBtn = 72,
	eOpe_ClickBeastSupperCashSummoneBtn = 73,
	eOpe_ClickBeastBackManagementUIBtn = 74,
	eOpe_ClickBeastSummonAgainUseCashBtn = 75,
	eOpe_OnBeastSummaonOver = 76,
	eOpe_ClickSelectBuild = 200,
	/// <summary>
	/// eOpe_ClickBuild is a second name for 200, as eOpe_ClickBuildEnd is for 250 and
	/// eOpe_ClickSelectBuildCacel is for 280. A switch cannot list both names of such a pair as
	/// separate cases.
	/// </summary>
	eOpe_ClickBuild = eOpe_ClickSelectBuild,
	eOpe_ClickSelectHome = 201,
	eOpe_ClickSelectGoldmine = 202,
	eOpe_ClickSelectCrystalmine = 203,
	eOpe_ClickSelectGoldstore = 204,
	eOpe_ClickSelectCrystalstore = 205,
	eOpe_ClickSelectHouse = 206,
	eOpe_ClickSelectBarracks = 207,
	eOpe_ClickSelectArcher = 208,
	eOpe_ClickSelectTurret = 209,
	eOpe_ClickSelectCannon = 210,
	eOpe_ClickSelectAirdefense = 211,
	eOpe_ClickSelectWall = 212,
	eOpe_ClickSelectLaboratory = 213,
	eOpe_ClickSelecteMagictower = 214,
	eOpe_ClickSelectePound = 247,
	/// <summary>
	/// The not-select block runs up to 297 while the cancel block starts at 280. A range test such
	/// as 250 to 299 would therefore also match cancel ids.
	/// </summary>
	eOpe_ClickNotSelectBuild = 250,
	eOpe_ClickBuildEnd = eOpe_ClickNotSelectBuild,
	eOpe_ClickNotSelectGoldmine = 252,
	eOpe_ClickNotSelectCrystalmine = 253,
	eOpe_ClickNotSelectGoldstore = 254,
	eOpe_ClickNotSelectCrystalstore = 255,
	eOpe_ClickNotSelectHouse = 256,
	eOpe_ClickNotSelectBarracks = 257,
	eOpe_ClickNotSelectArcher = 258,
	eOpe_ClickNotSelectTurret = 259,
	eOpe_ClickNotSelectCannon = 260,
	eOpe_ClickNotSelectAirdefense = 261,
	eOpe_ClickNotSelectWall = 262,
	eOpe_ClickNotSelectLaboratory = 263,
	eOpe_ClickNotSelectMagictower = 264,
	eOpe_ClickNotSelectPound = 297,
	eOpe_ClickCancelSelectBuild = 280,
	eOpe_ClickSelectBuildCacel = eOpe_ClickCancelSelectBuild,
	eOpe_ClickCancelSelectGoldmine = 282,
	eOpe_ClickCancelSelectCrystalmine = 283,
	eOpe_ClickCancelSelectGoldstore = 284,
	eOpe_ClickCancelSelectCrystalstore = 285,
	eOpe_ClickCancelSelectHouse = 286,
	eOpe_ClickCancelSelectBarracks = 287,
	eOpe_ClickCancelSelectArcher = 288,
	eOpe_ClickCancelSelectTurret = 289,
	eOpe_ClickCancelSelectCannon = 290,
	eOpe_ClickCancelSelectAirdefense = 291,
	eOpe_ClickCancelSelectWall = 292,
	eOpe_ClickCancelSelectLaboratory = 293,
	eOpe_ClickCancelSelectMagictower = 294,
	eOpe_BuildConstructFilish = 400,
	eOpe_BuildConstructFilishGoldmine = 402,
	eOpe_BuildConstructFilishCrystalmine = 403,
	eOpe_BuildConstructFilishGoldstore = 404,
	eOpe_BuildConstructFilishCrystalstore = 405,
	eOpe_BuildConstructFilishHouse = 406,
	eOpe_BuildConstructFilishBarracks = 407,
	eOpe_BuildConstructFilishArcher = 408,
	eOpe_BuildConstructFilishTurret = 409,
	eOpe_BuildConstructFilishCannon = 410,
	eOpe_BuildConstructFilishAirdefense = 411,
	eOpe_BuildConstructFilishWall = 412,
	eOpe_BuildConstructFilishLaboratory = 413,
	eOpe_BuildConstructFilishMagictower = 414,
	eOpe_BuildConstructFilishPound = 447,
	/// <summary>
	/// These three ids sit inside the 400 block, between 414 and 447, but they are not
	/// construct-finish ids, so the block offset rule does not hold for 420 to 422.
	/// </summary>
	eOpe_DefenseOneEnemy = 420,
	eOpe_SoldiersAllDead = 421,
	eOpe_SentMoreThan5Mage = 422,
	eOpe_BuildUpgradeFilish = 500,
	eOpe_BuildUpgradeFilishHome = 501,
	eOpe_BuildUpgradeFilishGoldmine = 502,
	eOpe_BuildUpgradeFilishCrystalmine = 503,
	eOpe_BuildUpgradeFilishGoldstore = 504,
	eOpe_BuildUpgradeFilishCrystalstore = 505,
	eOpe_BuildUpgradeFilishHouse = 506,
	eOpe_BuildUpgradeFilishBarracks = 507,
	eOpe_BuildUpgradeFilishArcher = 508,
	eOpe_BuildUpgradeFilishTurret = 509,
	eOpe_BuildUpgradeFilishCannon = 510,
	eOpe_BuildUpgradeFilishAirdefense = 511,
	eOpe_BuildUpgradeFilishWall = 512,
	eOpe_BuildUpgradeFilishLaboratory = 513,
	eOpe_BuildUpgradeFilishMagictower = 514,
	eOpe_ClickSoilderInfoBtn = 600,
}

/// <summary>
/// Push kinds run from 1 to 7, and no member is 0.
/// </summary>
public enum PUSH_TYPE
{
	ConstructFinish_Type = 1,
	BuildUpgradeFinish_Type = 2,
	SoilderUpgradeFinish_Type = 3,
	ProtectTime_Type = 4,
	PopulationFull_Type = 5,
	MagicUpgradeFinish_Type = 6,
	MagicPopulationFull_Type = 7,
}

/// <summary>
/// Actions run from 0 to 20 with 15 skipped, so a table indexed by value needs 21 slots.
/// </summary>
public enum PlayerAction
{
	Info = 0,
	Upgrade = 1,
	Cancel = 2,
	FinishNow = 3,
	CollectGold = 4,
	CollectCrystal = 5,
	TrainsTroops = 6,
	Research = 7,
	AdvanceSkill = 8,
	Remove = 9,
	Sell = 10,
	Guild = 11,
	Delete = 12,
	GuildUpdate = 13,
	GuildWar = 14,
	BeastManagement = 16,
	BeastSummone = 17,
	ChangeType = 18,
	Resupply = 19,
	Notify = 20,
}

/// <summary>
/// Byte fields hold each coordinate in 0 to 255, and an unchecked cast from a larger integer wraps
/// around.
/// </summary>
public struct SBytePair
{
	public byte x;
	public byte y;
}

public struct SFloatPair
{
	public float x;
	public float y;
}

public struct SIntPair
{
	public int x;
	public int y;
}

public enum ShowTextState
{
	eShowText_Normal = 0,
	eShowText_Stay = 1,
}

/// <summary>
/// eSE_None is -1 and no member is 0.
/// </summary>
public enum SpecialEvent
{
	eSE_None = -1,
	eSE_ReleseNpcAtcPlayer = 1,
	eSE_GetTheSoldiers = 2,
}

/// <summary>
/// Parameterless callbacks: TNRB_DELEGATE returns a bool and TNRN_DELEGATE returns nothing.
/// </summary>
public delegate bool TNRB_DELEGATE();
public delegate void TNRN_DELEGATE();

public enum TextColor
{
	eTextColor_None = 0,
	eTextColor_Red = 1,
	eTextColor_Green = 2,
	eTextColor_Black = 3,
}

/// <summary>
/// Reasons run from 0 to 9 in order with no gaps.
/// </summary>
public enum USECASH_TYPE
{
	GoldNotEnough = 0,
	CrystalNotEnough = 1,
	BuyGold = 2,
	BuyCrystal = 3,
	BuyGoods = 4,
	BuildQueueNotEnough = 5,
	SoilderResearchNotFinish = 6,
	MagicResearchNotFinish = 7,
	CashNotEnough = 8,
	BuildUCAcc = 9,
}
