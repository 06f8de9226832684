using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("GameServer")]
	public class ConfigTests
	{
		/// <summary>
		/// StartLoad's table loading over the shipped files, each table checked through a lookup a job
		/// makes.
		/// </summary>
		[Fact]
		public void StartLoadLoadsEveryTable()
		{
			StartLoad load = new GameObject("StartLoad").AddComponent<StartLoad>();
			typeof(StartLoad).GetMethod("LoadConfig", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(load, null);

			// Base: the castle and the laboratory are found by their kind, the castle heads the shop's
			// sort list, levels come as their building class, and limits follow the castle level.
			Assert.Equal(1, BuildingConfig.GetHouseBuildInfo().ID);
			Assert.Equal(13, BuildingConfig.GetResearchBuildInfo().ID);
			Assert.Equal(1, BuildingConfig.BuildingSortList[0].x);
			Assert.Equal(5, DebrisConfig.GetDebrisInfo(10101).AwardExp);
			Assert.Equal(1000, BuildingLevelConfig.Source_GetDictInfo(1, 1).Capacity);
			Assert.Equal(1, BuildingLevelConfig.Military_GetDictInfo(7, 1).ArmsType);
			Assert.IsType<BuildingLevelConfig.BeastBuildLevelInfo>(BuildingLevelConfig.Build_GetDictInfo(47, 1));
			Assert.Equal(20, BuildingLimitConfig.GetLimitLevelInfo(12, 2).Count);

			// Army: troops 1 to 10, research capped by the laboratory level, spells and beasts.
			Assert.Equal(10, TroopDescribeConfig.TroopBattleInfoDict.Count);
			Assert.Equal(2, TroopDescribeConfig.GetInfo(2).AttackMode);
			Assert.Equal(3, TroopBattleAttributeConfig.GetTroopMaxAttributeInfoByID(1).Max_Level);
			Assert.Equal(1, TroopBattleAttributeConfig.GetSoilderUpgradeInfo(1)[1]);
			Assert.Equal(3, TroopBattleAttributeConfig.GetSoilderUpgradeInfo(2)[1]);
			Assert.Equal(5, MagicInfoConfig.MagicDescribeInfoDict.Count);
			Assert.Equal(0.3f, MagicInfoConfig.GetAttrInfo(3, 1).AffectA);
			Assert.Equal(3, BeastConfig.BeastBattleInfoDict.Keys.Count);
			Assert.Equal(600, BeastConfig.GetInfoHP(1, 1, 3, 1));
			Assert.Equal(1.5f, AttributeTableConfig.GetParameter(2, 3));

			// Player and world: levels, shields 1 to 3, the first world's stages.
			Assert.Equal(10, RoleLevelConfig.MaxLevel);
			Assert.Equal(50, RoleLevelConfig.Get_RoleLevelExpInfoByLevel(1));
			Assert.Equal(3, WarProtectConfig.GetWarProtectInfo(3).ID);
			Assert.Equal(1, MapConfig.MapFirstStage(MapConfig.FirstWorld().ID).StageID);
			Assert.Equal(MapConfig.SPECIALSTAGE, MapConfig.GetStageInfo(1, "stage1_3").IsSpecial);
			Assert.Equal(3, MapConfig.MapLastStage(1).StageID);

			// Texts: the language without a file of its own reads English; tasks, prompts, errors,
			// help, strongpoints and the guide point into it.
			Assert.Equal("Tap to continue", LanguageConfig.GetText(180100));
			Assert.Equal("Castle level 3", TaskConfig.GetTaskInfo(4).TaskName);
			Assert.Equal(1, TaskConfig.GetTaskInfo(4).PreTaskID);
			Assert.Equal(1, PromptMessageConfig.GetPromptMessageInfo(150018).Color);
			Assert.Equal("Not enough cash.", ErrorInfoConfig.GetError("2"));
			Assert.Single(HelpConfig.VipHelpDict);
			Assert.Equal("North Fort", LanguageConfig.GetText(GuildSpointInfoConfig.Dict[1].NameID));
			Assert.Equal(14, TutorialConfig.maxTaskID);
			Assert.Equal(9, TutorialConfig.GetTutorialInfo(1).FCParams[0]);
			Assert.NotNull(TutorialConfig.GetTutorialStep(14, 6));
		}
	}
}
