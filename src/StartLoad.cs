/*
 * Boot coroutine: initializes GameData, runs the logo step, loads every configuration table from
 * XML resource paths, then switches to the TestScene level, waiting a frame between steps.
 */
using UnityEngine;
using System.Collections;

public class StartLoad : MonoBehaviour
{

	public StartLoad()
	{
	}

	IEnumerator Start()
	{
		GameData.instance.Init();
		this.SetLogo();
		// Unity treats a yielded plain value as a one-frame wait; the number itself is ignored.
		yield return 1;
		//表加载
		this.LoadConfig();
		yield return 2;
		Application.LoadLevel("TestScene");
	}

	private void LoadConfig()
	{
        BuildingConfig.LoadXML("Xml/BuildingInfo", "Xml/DebrisInfo");
        BuildingLevelConfig.LoadXML("Xml/BuildingLevelInfo");
        TroopBattleAttributeConfig.LoadXML("Xml/TroopBattleAttributeInfo");
        TroopDescribeConfig.LoadXML("Xml/TroopDescribeInfo");
        RoleLevelConfig.LoadXML("Xml/RoleLevel");
        AttributeTableConfig.LoadXML("Xml/AttributeTable");
        MapConfig.LoadXML("Xml/MapInfo");
        BuildingLimitConfig.LoadXML("Xml/BuildingLimitInfo");
        WarProtectConfig.LoadXML("Xml/WarProtectInfo");
        // Unlike the fixed paths, the language table comes from GameData.LanguageType, read after
        // GameData.instance.Init has already run in Start.
        LanguageConfig.LoadXML(GameData.LanguageType);
        TutorialConfig.LoadXML("Xml/TutorialInfo");
        ResourceShopConfig.LoadXML("Xml/ResourceShopInfo");
        TaskConfig.LoadXML("Xml/PtTaskInfo", "Xml/PtTaskCondInfo", "Xml/PtTaskAwardInfo");
        HelpConfig.LoadXML("Xml/HelpInfo");
        PromptMessageConfig.LoadXML("Xml/PromptMessageInfo");
        MagicInfoConfig.LoadXML("Xml/MagicDescribeInfo", "Xml/MagicBattleAttributeInfo");
        ErrorInfoConfig.LoadXML("Xml/ErrorInfo");
        GuildSpointInfoConfig.LoadXML("Xml/GuildSpointInfo");
        BeastConfig.LoadXML("Xml/BeastDescribeInfo", "Xml/BeastBattleAttributeInfo");
	}

	private void SetLogo()
	{
	}
}
