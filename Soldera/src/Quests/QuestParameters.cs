/*
 * Turns the type-specific block of a quest DTO into a parameter object.
 * QuestParametersUtility.FromDto picks one subclass per DTO quest type. Each subclass factory
 * reads the target from its own DTO member, plus any extra field such as a troop or vehicle type,
 * a boss index, or a grade and division. All subclasses share the base QuestParameters, which
 * holds the target, a parameter count and localized parameter strings. The
 * COMPLETE_ALL_DAILY_QUESTS variant reads nothing from the DTO; QuestsListData fills its target
 * and id list afterwards.
 */
using Com.NordeVo.Calls.Dto;
using Troops;
using HQ;
using QuestDto = Com.NordeVo.Calls.Dto.Quest;
using TroopType = Troops.TroopType;
using VehicleType = HQ.VehicleType;

namespace Quests
{
  public class QuestParametersUtility
  {
    public QuestParametersUtility()
    {
    }

    /// <summary>
    /// Switches on the raw DTO enum dto.quest_type; the converted questType is only passed on for
    /// the subclasses' NONE check. The dto must be non-null, and QuestData.FromDto has rejected
    /// null before calling here. DTO types without a case return null. For example, COUNT_RECRUIT
    /// survives QuestTypeUtility.FromDto as COUNT_RECRUIT but gets no parameters here, so its
    /// QuestData has a null QuestParam.
    /// </summary>
    public static QuestParameters FromDto(QuestDto dto, QuestType questType)
    {
      switch (dto.quest_type)
      {
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_SCOUT:
          return QuestParametersCountScout.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.COUNT_SCOUT_NEST:
          return QuestParametersCountScoutNest.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.COUNT_SCOUT_BOSS:
          return QuestParametersCountScoutBoss.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.COUNT_SECURED_ZONE:
          return QuestParametersCountSecuredZone.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.TERRITORY_SIZE:
          return QuestParametersTerritorySize.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.COUNT_ZOMBIE_TYPE_KILL:
          return QuestParametersCountZombieTypeKill.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.COUNT_ZOMBIE_KILL:
          return QuestParametersCountZombieKill.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.COUNT_NEST_KILL:
          return QuestParametersCountNestKill.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.KILL_BOSS:
          return QuestParametersKillBoss.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.COUNT_VEHICLE_TYPE_BUILD:
          return QuestParametersCountVehicleTypeBuild.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.COUNT_BUILDING_BUILD:
          return QuestParametersCountBuildingBuild.FromDto(dto, questType);
        case Com.NordeVo.Calls.Dto.QuestType.UPGRADE_VEHICLE_TYPE:
          return QuestParametersUpgradeVehicleType.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.UPGRADE_BUILDING:
          return QuestParametersUpgradeBuilding.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.UPGRADE_PLAYER:
          return QuestParametersUpgradePlayer.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.UPGRADE_RANK:
          return QuestParametersUpgradeRank.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.UPGRADE_GRADE:
          return QuestParametersUpgradeGrade.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.COUNT_IP:
          return QuestParametersCountIP.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.COUNT_IP_DAILY:
          return QuestParametersCountIPDaily.FromDto(dto, questType);

        case Com.NordeVo.Calls.Dto.QuestType.COMPLETE_ALL_DAILY_QUESTS:
          return QuestParametersCompleteAllDailyTasks.FromDto(dto, questType);

      }

      return null;
    }
  }

  /// <summary>
  /// Base for every parameter kind. Its fields are protected so the subclass factories can set them
  /// in object initializers. TargetValue and LocalizedParameters have public setters, which lets
  /// QuestsListData overwrite the target after construction.
  /// </summary>
  public class QuestParameters : IQuestParam
  {
    #region IQuestParams
    public int ParametersCount
    {
      get { return _parametersCount; }
    }

    public int TargetValue
    {
      get { return _targetValue; }
      set { _targetValue = value; }
    }

    public string[] LocalizedParameters
    {
      get { return _localizedParameters; }
      set { _localizedParameters = value; }
    }
    #endregion

    protected int _parametersCount;
    protected int _targetValue;
    protected string[] _localizedParameters;
  }

  public class QuestParametersCountScout : QuestParameters, IQuestParamCountScout
  {
    #region
    public QuestParametersCountScout()
    {

    }

    /// <summary>
    /// The NONE check repeats the one in QuestData.FromDto, so it only matters when this factory is
    /// called directly. The target comes from the scout block, the one matching COUNT_SCOUT in
    /// QuestParametersUtility.
    /// </summary>
    public static QuestParametersCountScout FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersCountScout()
        {
          _targetValue = dto.quest_param_count_scout.target
        };
    }
    #endregion
  }

  public class QuestParametersCountScoutNest : QuestParameters, IQuestParamCountScoutNest
  {
    #region
    public QuestParametersCountScoutNest()
    {

    }

    /// <summary>
    /// Same shape as the scout factory. The target is read from quest_param_count_scout_nest,
    /// because each quest type reads only its own DTO block.
    /// </summary>
    public static QuestParametersCountScoutNest FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersCountScoutNest()
        {
          _targetValue = dto.quest_param_count_scout_nest.target
        };
    }
    #endregion
  }

  public class QuestParametersCountScoutBoss : QuestParameters, IQuestParamCountScoutBoss
  {
    #region
    public QuestParametersCountScoutBoss()
    {

    }

    /// <summary>
    /// Reads the target from the boss-scouting block and nothing else.
    /// </summary>
    public static QuestParametersCountScoutBoss FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersCountScoutBoss()
        {
          _targetValue = dto.quest_param_count_scout_boss.target
        };
    }
    #endregion
  }

  public class QuestParametersCountSecuredZone : QuestParameters, IQuestParamCountSecuredZone
  {
    #region
    public QuestParametersCountSecuredZone()
    {

    }

    /// <summary>
    /// Only the target is carried over from the secured-zone block.
    /// </summary>
    public static QuestParametersCountSecuredZone FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersCountSecuredZone()
        {
          _targetValue = dto.quest_param_count_secured_zone.target
        };
    }
    #endregion
  }

  public class QuestParametersTerritorySize : QuestParameters, IQuestParamTerritorySize
  {
    #region
    public QuestParametersTerritorySize()
    {

    }

    /// <summary>
    /// Copies the target from the territory-size block unchanged; no range check is made here.
    /// </summary>
    public static QuestParametersTerritorySize FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersTerritorySize()
        {
          _targetValue = dto.quest_param_territory_size.target
        };
    }
    #endregion
  }

  public class QuestParametersCountZombieTypeKill : QuestParameters, IQuestParamCountZombieTypeKill
  {
    #region
    public QuestParametersCountZombieTypeKill()
    {

    }

    /// <summary>
    /// Besides the count, converts the DTO zombie_type through TroopTypeUtility, so ZombieType
    /// holds the Troops.TroopType enum rather than the DTO enum.
    /// </summary>
    public static QuestParametersCountZombieTypeKill FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersCountZombieTypeKill()
        {
          _targetValue = dto.quest_param_count_zombie_type_kill.target,
          _zombieType = TroopTypeUtility.FromDto(dto.quest_param_count_zombie_type_kill.zombie_type)
        };
    }

    public TroopType ZombieType
    {
      get { return _zombieType; }
    }

    private TroopType _zombieType;
    #endregion
  }

  public class QuestParametersCountZombieKill : QuestParameters, IQuestParamCountZombieKill
  {
    #region
    public QuestParametersCountZombieKill()
    {

    }

    /// <summary>
    /// Unlike the typed variant, this carries only a target and no troop type.
    /// </summary>
    public static QuestParametersCountZombieKill FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersCountZombieKill()
        {
          _targetValue = dto.quest_param_count_zombie_kill.target
        };
    }
    #endregion
  }

  public class QuestParametersCountNestKill : QuestParameters, IQuestParamCountNestKill
  {
    #region
    public QuestParametersCountNestKill()
    {

    }

    /// <summary>
    /// Takes only the target from the nest-kill block.
    /// </summary>
    public static QuestParametersCountNestKill FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersCountNestKill()
        {
          _targetValue = dto.quest_param_count_nest_kill.target
        };
    }
    #endregion
  }

  public class QuestParametersKillBoss : QuestParameters, IQuestParamKillBoss
  {
    #region
    public QuestParametersKillBoss()
    {

    }

    /// <summary>
    /// Copies boss_index as sent, without a range check, next to the target.
    /// </summary>
    public static QuestParametersKillBoss FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersKillBoss()
        {
          _targetValue = dto.quest_param_kill_boss.target,
          _bossIndex = dto.quest_param_kill_boss.boss_index
        };
    }

    public int BossIndex
    {
      get { return _bossIndex; }
    }

    private int _bossIndex;
    #endregion
  }

  public class QuestParametersCountVehicleTypeBuild : QuestParameters, IQuestParamCountVehicleTypeBuild
  {
    #region
    public QuestParametersCountVehicleTypeBuild()
    {

    }

    /// <summary>
    /// Converts vehicle_type through VehicleTypeUtility into HQ.VehicleType; the target comes from
    /// the same build block.
    /// </summary>
    public static QuestParametersCountVehicleTypeBuild FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersCountVehicleTypeBuild()
        {
          _targetValue = dto.quest_param_count_vehicle_type_build.target,
          _vehicleType = VehicleTypeUtility.FromDto(dto.quest_param_count_vehicle_type_build.vehicle_type)
        };
    }

    public VehicleType VehicleType
    {
      get { return _vehicleType; }
    }

    private VehicleType _vehicleType;
    #endregion
  }

  public class QuestParametersCountBuildingBuild : QuestParameters, IQuestParamCountBuildingBuild
  {
    #region
    public QuestParametersCountBuildingBuild()
    {

    }

    /// <summary>
    /// Holds no building kind, only the target.
    /// </summary>
    public static QuestParametersCountBuildingBuild FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersCountBuildingBuild()
        {
          _targetValue = dto.quest_param_count_building_build.target
        };
    }
    #endregion
  }

  public class QuestParametersUpgradeVehicleType : QuestParameters, IQuestParamUpgradeVehicleType
  {
    #region
    public QuestParametersUpgradeVehicleType()
    {

    }

    /// <summary>
    /// Same conversion as the vehicle build factory, but both values come from the upgrade block.
    /// </summary>
    public static QuestParametersUpgradeVehicleType FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersUpgradeVehicleType()
        {
          _targetValue = dto.quest_param_upgrade_vehicle_type.target,
          _vehicleType = VehicleTypeUtility.FromDto(dto.quest_param_upgrade_vehicle_type.vehicle_type)
        };
    }

    public VehicleType VehicleType
    {
      get { return _vehicleType; }
    }

    private VehicleType _vehicleType;
    #endregion
  }

  public class QuestParametersUpgradeBuilding : QuestParameters, IQuestParamUpgradeBuilding
  {
    #region
    public QuestParametersUpgradeBuilding()
    {

    }

    /// <summary>
    /// Only the target is read from the building-upgrade block.
    /// </summary>
    public static QuestParametersUpgradeBuilding FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersUpgradeBuilding()
        {
          _targetValue = dto.quest_param_upgrade_building.target
        };
    }
    #endregion
  }

  public class QuestParametersUpgradePlayer : QuestParameters, IQuestParamUpgradePlayer
  {
    #region
    public QuestParametersUpgradePlayer()
    {

    }

    /// <summary>
    /// Reads the target from the player-upgrade block.
    /// </summary>
    public static QuestParametersUpgradePlayer FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersUpgradePlayer()
        {
          _targetValue = dto.quest_param_upgrade_player.target
        };
    }
    #endregion
  }

  public class QuestParametersUpgradeRank : QuestParameters, IQuestParamUpgradeRank
  {
    #region
    public QuestParametersUpgradeRank()
    {

    }

    /// <summary>
    /// Reads the target from the rank-upgrade block.
    /// </summary>
    public static QuestParametersUpgradeRank FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersUpgradeRank()
        {
          _targetValue = dto.quest_param_upgrade_rank.target
        };
    }
    #endregion
  }

  public class QuestParametersUpgradeGrade : QuestParameters, IQuestParamUpgradeGrade
  {
    #region
    public QuestParametersUpgradeGrade()
    {

    }

    /// <summary>
    /// Copies grade_index and division_index as plain ints along with the target; neither is
    /// validated here.
    /// </summary>
    public static QuestParametersUpgradeGrade FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersUpgradeGrade()
        {
          _targetValue = dto.quest_param_upgrade_grade.target,
          _gradeIndex = dto.quest_param_upgrade_grade.grade_index,
          _divisionIndex = dto.quest_param_upgrade_grade.division_index
        };
    }

    public int GradeIndex
    {
      get { return _gradeIndex; }
    }

    public int DivisionIndex
    {
      get { return _divisionIndex; }
    }

    private int _gradeIndex;
    private int _divisionIndex;
    #endregion
  }

  public class QuestParametersCountIP : QuestParameters, IQuestParamCountIP
  {
    #region
    public QuestParametersCountIP()
    {

    }

    /// <summary>
    /// Reads the target from the quest_param_count_ip block.
    /// </summary>
    public static QuestParametersCountIP FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersCountIP()
        {
          _targetValue = dto.quest_param_count_ip.target
        };
    }
    #endregion
  }

  /// <summary>
  /// Implements IQuestParamCountIP, the same interface as QuestParametersCountIP, so code that
  /// tests for that interface treats both alike. Only the DTO block they read differs.
  /// </summary>
  public class QuestParametersCountIPDaily : QuestParameters, IQuestParamCountIP
  {
    #region
    public QuestParametersCountIPDaily()
    {

    }

    public static QuestParametersCountIPDaily FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      return new QuestParametersCountIPDaily()
        {
          _targetValue = dto.quest_param_count_ip_daily.target
        };
    }
    #endregion
  }

  /// <summary>
  /// Tracks the ids of the other quests in its list. QuestsListData fills those ids after every
  /// quest in the list is converted.
  /// </summary>
  public class QuestParametersCompleteAllDailyTasks : QuestParameters, IQuestParamCompleteAllDailyTasks
  {
    #region IQuestParamCompleteAllDailyTasks

    public System.Collections.Generic.List<int> DailyQuestsIds
    {
      get { return _dailyQuestsIds; }
    }
    /// <summary>
    /// Linear search of the id list. It returns false for every id until QuestsListData has filled
    /// the list.
    /// </summary>
    public bool IsContainsDailyQuestId(int questId)
    {
      return _dailyQuestsIds.Contains(questId);
    }

    #endregion

    /// <summary>
    /// Reads nothing from the DTO. The target stays 0 and the id list stays empty until
    /// QuestsListData.FromDto sets TargetValue to the number of other quests in the list and adds
    /// their ids.
    /// </summary>
    public static QuestParametersCompleteAllDailyTasks FromDto(QuestDto dto, QuestType questType)
    {
      if ((dto == null) || (questType == Quests.QuestType.NONE))
        return null;

      QuestParametersCompleteAllDailyTasks data = null;

      data = new QuestParametersCompleteAllDailyTasks();

      return data;
    }

    /// <summary>
    /// Created with the object, so DailyQuestsIds is non-null from the start and QuestsListData can
    /// add to it directly.
    /// </summary>
    private System.Collections.Generic.List<int> _dailyQuestsIds = new System.Collections.Generic.List<int>();
  }
}
