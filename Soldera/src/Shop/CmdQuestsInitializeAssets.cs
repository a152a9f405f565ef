/*
 * Fills in the display data of every available daily and survival quest when any event reaches
 * this controller: for each quest it picks an atlas and sprite id by quest type and gathers the
 * text values for its description. Data comes from the troop, HQ and grade providers and the
 * localization manager given to the constructor. A single StringParameters buffer is shared by all
 * quests: each call fills it, copies it into the quest parameters' LocalizedParameters and clears
 * it, so quests are handled strictly one after another.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Com.NordeVo.Asset ;
using Troops;
using Leaderboard.Grade;
using HQ;
using SOLDERA.Primitive;

namespace Shop
{
    public class CmdQuestsInitializeAssets : BasicController
    {
        //------------------------------------------ CONSTRUCTOR
        public CmdQuestsInitializeAssets(Quests.IQuestsLogicManager questsLogicManager, ITroopLogicProvider troopLogicProvider,
            IHQDataProvider hqDataProvider, IGradeProvider gradeProvider, LocalizationManager localizationManager)
        {
            _questsLogicManager = questsLogicManager;
            _troopLogicProvider = troopLogicProvider;
            _hqDataProvider = hqDataProvider;
            _gradeProvider = gradeProvider;
            _localizationManager = localizationManager;
        }

        //------------------------------------------ INHERITANCE


		//abstract override


		override public void HandleEvent(string eventType, IEventData data)
		{
            // The cast requires DailyQuests to be the concrete DailyQuestsListLogicManager; any
            // other implementation throws InvalidCastException before any quest is touched.
            Quests.DailyQuestsListLogicManager dailyQuestsLogicManager = (Quests.DailyQuestsListLogicManager)_questsLogicManager.DailyQuests;
            System.Collections.Generic.IEnumerator<Quests.IQuest> dailyQuestEnumerator = dailyQuestsLogicManager.GetAvailableQuests();
            while (dailyQuestEnumerator.MoveNext())
            {
                Quests.IQuest quest = dailyQuestEnumerator.Current;
                // Each quest must be a concrete Quest; a failed cast throws and stops the pass,
                // leaving the remaining daily quests and all survival quests unchanged.
                InitializeQuestAsset((Quests.Quest)quest);
            }

            // The same walk runs for survival quests after the daily ones, with the same
            // requirement that SurvivalQuests is the concrete SurvivalQuestsListLogicManager.
            Quests.SurvivalQuestsListLogicManager survivalQuestsLogicManager = (Quests.SurvivalQuestsListLogicManager)_questsLogicManager.SurvivalQuests;
            System.Collections.Generic.IEnumerator<Quests.IQuest> survivalQuestEnumerator = survivalQuestsLogicManager.GetAvailableQuests();
            while (survivalQuestEnumerator.MoveNext())
            {
                Quests.IQuest quest = survivalQuestEnumerator.Current;
                InitializeQuestAsset((Quests.Quest)quest);
            }
        }


        /// <summary>
        /// Sets the atlas and sprite id on the quest's AssetDefinition and puts values into
        /// numbered text slots: 0 is the target value, 1 a grade title, 2 a building or vehicle
        /// name, 4 a zombie title and 5 a boss name. Skipped slots are filled with empty strings,
        /// so a quest that uses only slot 5 gets six values, the first five empty.
        /// </summary>
        private void InitializeQuestAsset(Quests.Quest quest)
        {
            AssetDefinition assetDef = quest.Asset;
            // AtlasUI is set first so that a quest type matched by no branch below, or a vehicle
            // upgrade with an out-of-range target, still ends with an atlas; its Id is then left
            // as it was.
            assetDef.Atlas = "AtlasUI";

            if (quest.QuestType == Quests.QuestType.UPGRADE_PLAYER)
            {
                assetDef.Atlas = "AtlasUI";
                assetDef.Id = "icon_quest_upgrade_player";

                Quests.QuestParametersUpgradePlayer questParam = (Quests.QuestParametersUpgradePlayer)quest.QuestParam;
                // The stored target is shown plus one: a TargetValue of 4 puts "5" in slot 0.
                _stringParameters.AddValue(questParam.TargetValue + 1, 0);
            }
            else if (quest.QuestType == Quests.QuestType.UPGRADE_RANK)
            {
                assetDef.Atlas = "AtlasUI";
                assetDef.Id = "icon_quest_upgrade_rank";
                Quests.QuestParametersUpgradeRank questParam = (Quests.QuestParametersUpgradeRank)quest.QuestParam;
                _stringParameters.AddValue(questParam.TargetValue, 0);
            }
            else if (quest.QuestType == Quests.QuestType.UPGRADE_GRADE)
            {
                Quests.QuestParametersUpgradeGrade questParam = (Quests.QuestParametersUpgradeGrade)quest.QuestParam;
                assetDef.Atlas = "AtlasUI";
                // The sprite id is built from the grade index, so GradeIndex 3 gives "grade_3".
                assetDef.Id = "grade_" + questParam.GradeIndex;

                // With no grade provider or no sub-grades, nothing is added, and GetParameters
                // then yields null for this quest's LocalizedParameters.
                if (_gradeProvider != null)
                {
                    System.Collections.Generic.List<IGrade> subGrades = _gradeProvider.GetSubGrades(questParam.GradeIndex);
                    if (subGrades != null && subGrades.Count > 0)
                    {
                        IGrade subGrade = subGrades[0];
                        _stringParameters.AddValue(subGrade.Title, 1);
                    }
                }
            }
            else if (quest.QuestType == Quests.QuestType.COUNT_IP)
            {
                assetDef.Atlas = "AtlasUI";
                assetDef.Id = "icon_quest_count_ip";
                Quests.QuestParametersCountIP questParam = (Quests.QuestParametersCountIP)quest.QuestParam;
                _stringParameters.AddValue(questParam.TargetValue, 0);
            }
            else if (quest.QuestType == Quests.QuestType.COUNT_IP_DAILY)
            {
                assetDef.Atlas = "AtlasUI";
                assetDef.Id = "icon_quest_count_ip";
                Quests.QuestParametersCountIPDaily questParam = (Quests.QuestParametersCountIPDaily)quest.QuestParam;
                _stringParameters.AddValue(questParam.TargetValue, 0);
            }
            else if (quest.QuestType == Quests.QuestType.COUNT_ZOMBIE_KILL)
            {
                assetDef.Atlas = "AtlasUI";
                assetDef.Id = "icon_quest_count_zombie_kill";
                Quests.QuestParametersCountZombieKill questParam = (Quests.QuestParametersCountZombieKill)quest.QuestParam;
                _stringParameters.AddValue(questParam.TargetValue, 0);
            }
            else if (quest.QuestType == Quests.QuestType.COUNT_ZOMBIE_TYPE_KILL)
            {
                Quests.QuestParametersCountZombieTypeKill questParam = (Quests.QuestParametersCountZombieTypeKill)quest.QuestParam;
                // Level 0 data of the zombie type supplies the sprite (its description's secondary
                // asset) and the title; with values in slots 0 and 4, the quest gets five values,
                // slots 1 to 3 empty.
                ITroopLevelData zombieLevelData = _troopLogicProvider.GetZombieLevelData(questParam.ZombieType, 0);
                assetDef.Atlas = "AtlasCharacter";
                assetDef.Id = zombieLevelData.Description.SecondaryAsset.Id;
                _stringParameters.AddValue(questParam.TargetValue, 0);
                _stringParameters.AddValue(zombieLevelData.Description.Title, 4);
            }
            else if (quest.QuestType == Quests.QuestType.COUNT_NEST_KILL)
            {
                assetDef.Atlas = "AtlasUI";
                assetDef.Id = "icon_quest_count_nest_kill";
                Quests.QuestParametersCountNestKill questParam = (Quests.QuestParametersCountNestKill)quest.QuestParam;
                _stringParameters.AddValue(questParam.TargetValue, 0);
            }
            else if (quest.QuestType == Quests.QuestType.KILL_BOSS)
            {
                Quests.QuestParametersKillBoss questParam = (Quests.QuestParametersKillBoss)quest.QuestParam;
                assetDef.Atlas = "AtlasCharacter";
                // BossIndex 2 gives the sprite id "icon_boss_2"; only slot 5 is filled, so the
                // result holds six values.
                assetDef.Id = "icon_boss_" + questParam.BossIndex;

                IZombieBossData zombieBossData = _troopLogicProvider.GetBoss(questParam.BossIndex);
                _stringParameters.AddValue(zombieBossData.BossName, 5);
            }
            else if (quest.QuestType == Quests.QuestType.COUNT_SECURED_ZONE)
            {
                assetDef.Atlas = "AtlasUI";
                assetDef.Id = "icon_quest_count_secured_zone";
                Quests.QuestParametersCountSecuredZone questParam = (Quests.QuestParametersCountSecuredZone)quest.QuestParam;
                _stringParameters.AddValue(questParam.TargetValue, 0);
            }
            else if (quest.QuestType == Quests.QuestType.COUNT_SCOUT)
            {
                assetDef.Atlas = "AtlasUI";
                assetDef.Id = "icon_quest_count_scout";
                Quests.QuestParametersCountScout questParam = (Quests.QuestParametersCountScout)quest.QuestParam;
                _stringParameters.AddValue(questParam.TargetValue, 0);
            }
            else if (quest.QuestType == Quests.QuestType.TERRITORY_SIZE)
            {
                assetDef.Atlas = "AtlasUI";
                assetDef.Id = "icon_quest_territory_size";
                Quests.QuestParametersTerritorySize questParam = (Quests.QuestParametersTerritorySize)quest.QuestParam;
                _stringParameters.AddValue(questParam.TargetValue, 0);
            }
            else if (quest.QuestType == Quests.QuestType.COUNT_SCOUT_NEST)
            {
                assetDef.Atlas = "AtlasUI";
                assetDef.Id = "icon_quest_count_scout_nest";
                Quests.QuestParametersCountScoutNest questParam = (Quests.QuestParametersCountScoutNest)quest.QuestParam;
                _stringParameters.AddValue(questParam.TargetValue, 0);
            }
            else if (quest.QuestType == Quests.QuestType.COUNT_SCOUT_BOSS)
            {
                assetDef.Atlas = "AtlasUI";
                assetDef.Id = "icon_quest_count_scout_boss";
                Quests.QuestParametersCountScoutBoss questParam = (Quests.QuestParametersCountScoutBoss)quest.QuestParam;
                _stringParameters.AddValue(questParam.TargetValue, 0);
            }
            else if (quest.QuestType == Quests.QuestType.COUNT_BUILDING_BUILD)
            {
                assetDef.Atlas = "AtlasTerritory";
                assetDef.Id = "building_default_0";
                Quests.QuestParametersCountBuildingBuild questParam = (Quests.QuestParametersCountBuildingBuild)quest.QuestParam;
                _stringParameters.AddValue(questParam.TargetValue, 0);
                // The text for key LABEL_BUILDING, requested with "Building" as the second
                // argument, fills slot 2; slot 1 stays empty.
                var buildingName = _localizationManager.GetLocalizedText("LABEL_BUILDING", "Building");
                _stringParameters.AddValue(buildingName, 2);
            }
            else if (quest.QuestType == Quests.QuestType.UPGRADE_BUILDING)
            {
                Quests.QuestParametersUpgradeBuilding questParam = (Quests.QuestParametersUpgradeBuilding)quest.QuestParam;
                assetDef.Atlas = "AtlasTerritory";
                // The sprite id uses the raw target while the shown number adds one: TargetValue 2
                // gives "building_default_2" and "3" in slot 0.
                assetDef.Id = "building_default_" + questParam.TargetValue;
                _stringParameters.AddValue(questParam.TargetValue + 1, 0);
				var buildingName = _localizationManager.GetLocalizedText("LABEL_BUILDING", "Building");
				_stringParameters.AddValue(buildingName, 2);
            }
            else if (quest.QuestType == Quests.QuestType.UPGRADE_VEHICLE_TYPE)
            {
                Quests.QuestParametersUpgradeVehicleType questParam = (Quests.QuestParametersUpgradeVehicleType)quest.QuestParam;
                HQ.VehicleData vehicleData = _hqDataProvider.GetVehicle(questParam.VehicleType);
                System.Collections.Generic.List<VehicleLevelData> vehicleLevelDatas = vehicleData.Levels;
                // The range check keeps the list index valid; when it fails, neither sprite nor
                // text is set, the atlas stays AtlasUI and LocalizedParameters ends up null.
                if (questParam.TargetValue >= 0 && questParam.TargetValue < vehicleLevelDatas.Count)
                {
                    VehicleLevelData vehicleLevel = vehicleLevelDatas[questParam.TargetValue];
                    assetDef.Atlas = "AtlasVehicle";
                    assetDef.Id = vehicleLevel.Description.Asset.Id;
                    _stringParameters.AddValue(questParam.TargetValue + 1, 0);
                    _stringParameters.AddValue(vehicleLevel.Description.Title, 2);
                }
            }
            else if (quest.QuestType == Quests.QuestType.COUNT_VEHICLE_TYPE_BUILD)
            {
                Quests.QuestParametersCountVehicleTypeBuild questParam = (Quests.QuestParametersCountVehicleTypeBuild)quest.QuestParam;
                HQ.VehicleData vehicleData = _hqDataProvider.GetVehicle(questParam.VehicleType);
                System.Collections.Generic.List<VehicleLevelData> vehicleLevelDatas = vehicleData.Levels;
                // The first level is always used here, whatever the target count, for both the
                // sprite and the title.
                VehicleLevelData vehicleLevel = vehicleLevelDatas[0];
                assetDef.Atlas = "AtlasVehicle";
                assetDef.Id = vehicleLevel.Description.Asset.Id;
                _stringParameters.AddValue(questParam.TargetValue, 0);
                _stringParameters.AddValue(vehicleLevel.Description.Title, 2);
            }
			else if (quest.QuestType == Quests.QuestType.COMPLETE_ALL_DAILY_QUESTS)
			{
				// No text values are added for this type, so its LocalizedParameters becomes null.
				assetDef.Atlas = "AtlasUI";
				assetDef.Id = "icon_quest_complete_all_daily_quests";
			}

            // Runs for every quest, including types with no matching branch, so each
            // LocalizedParameters is set from the current buffer; the cast requires QuestParam to
            // derive from QuestParameters.
            Quests.QuestParameters questParameter = (Quests.QuestParameters)quest.QuestParam;
            questParameter.LocalizedParameters = _stringParameters.GetParameters();
            // GetParameters copies into a new array, so clearing the shared buffer here leaves the
            // assigned array intact and starts the next quest from an empty list.
            _stringParameters.Clear();
        }


		//override

        public override void Dispose()
		{
            _questsLogicManager = null;

			base.Dispose() ;
		}

        //------------------------------------------ ATTRIBUT
        private Quests.IQuestsLogicManager _questsLogicManager;
        private ITroopLogicProvider _troopLogicProvider;
        private IHQDataProvider _hqDataProvider;
        private IGradeProvider _gradeProvider;
        private LocalizationManager _localizationManager;
        /// <summary>
        /// Built through Create, which sets up the inner list; the parameterless constructor would
        /// leave it null and AddValue would throw.
        /// </summary>
        private StringParameters _stringParameters = StringParameters.Create();
    }
}
