/*
 * Translates quest types between the DTO enum and the Quests enum in both directions, one case per
 * value. The two maps are not symmetric. ToDto has cases for COUNT_INSTANT_TASK and
 * COUNT_SCOUT_ACCELERATION, while FromDto turns those two DTO values into NONE, and
 * QuestData.FromDto treats NONE as a quest to skip. Values without a case fall back to
 * COUNT_RECRUIT going to the DTO and to NONE coming from it.
 */
using Com.NordeVo.Calls.Dto;

namespace Quests
{
  public static class QuestTypeUtility
  {
    /// <summary>
    /// Round trip example: ToDto(COUNT_IP_DAILY) gives the DTO COUNT_IP_DAILY, and FromDto maps
    /// that back to COUNT_IP_DAILY. COUNT_INSTANT_TASK, by contrast, goes out unchanged but comes
    /// back as NONE.
    /// </summary>
    public static Com.NordeVo.Calls.Dto.QuestType ToDto(Quests.QuestType type)
    {
      switch (type)
      {
        case Quests.QuestType.COUNT_RECRUIT:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_RECRUIT;
        case Quests.QuestType.COUNT_SCOUT:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_SCOUT;
        case Quests.QuestType.COUNT_SCOUT_NEST:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_SCOUT_NEST;
        case Quests.QuestType.COUNT_SCOUT_BOSS:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_SCOUT_BOSS;
        case Quests.QuestType.COUNT_SECURED_ZONE:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_SECURED_ZONE;
        case Quests.QuestType.TERRITORY_SIZE:
          return Com.NordeVo.Calls.Dto.QuestType.TERRITORY_SIZE;
        case Quests.QuestType.COUNT_ZOMBIE_TYPE_KILL:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_ZOMBIE_TYPE_KILL;
        case Quests.QuestType.COUNT_ZOMBIE_KILL:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_ZOMBIE_KILL;
        case Quests.QuestType.COUNT_NEST_KILL:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_NEST_KILL;
        case Quests.QuestType.KILL_BOSS:
          return Com.NordeVo.Calls.Dto.QuestType.KILL_BOSS;
        case Quests.QuestType.COUNT_VEHICLE_TYPE_BUILD:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_VEHICLE_TYPE_BUILD;
        case Quests.QuestType.COUNT_BUILDING_BUILD:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_BUILDING_BUILD;
        case Quests.QuestType.UPGRADE_VEHICLE_TYPE:
          return Com.NordeVo.Calls.Dto.QuestType.UPGRADE_VEHICLE_TYPE;
        case Quests.QuestType.UPGRADE_BUILDING:
          return Com.NordeVo.Calls.Dto.QuestType.UPGRADE_BUILDING;
        case Quests.QuestType.UPGRADE_PLAYER:
          return Com.NordeVo.Calls.Dto.QuestType.UPGRADE_PLAYER;
        case Quests.QuestType.UPGRADE_RANK:
          return Com.NordeVo.Calls.Dto.QuestType.UPGRADE_RANK;
        case Quests.QuestType.UPGRADE_GRADE:
          return Com.NordeVo.Calls.Dto.QuestType.UPGRADE_GRADE;
        case Quests.QuestType.COUNT_IP:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_IP;
        case Quests.QuestType.COUNT_IP_DAILY:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_IP_DAILY;
        case Quests.QuestType.COUNT_INSTANT_TASK:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_INSTANT_TASK;
        case Quests.QuestType.COUNT_SCOUT_ACCELERATION:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_SCOUT_ACCELERATION;
        case Quests.QuestType.COMPLETE_ALL_DAILY_QUESTS:
          return Com.NordeVo.Calls.Dto.QuestType.COMPLETE_ALL_DAILY_QUESTS;
        // NONE has no case of its own, so ToDto(NONE) lands here and looks like a recruit quest on
        // the DTO side.
        default:
          return Com.NordeVo.Calls.Dto.QuestType.COUNT_RECRUIT;
      }
    }

    /// <summary>
    /// Returning NONE is how unsupported DTO types are filtered out. QuestData.FromDto returns null
    /// for them, and QuestsListData then leaves them out of its list.
    /// </summary>
    public static Quests.QuestType FromDto(Com.NordeVo.Calls.Dto.QuestType dto)
    {
      switch (dto)
      {
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_RECRUIT:
          return Quests.QuestType.COUNT_RECRUIT;
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_SCOUT:
          return Quests.QuestType.COUNT_SCOUT;
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_SCOUT_NEST:
          return Quests.QuestType.COUNT_SCOUT_NEST;
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_SCOUT_BOSS:
          return Quests.QuestType.COUNT_SCOUT_BOSS;
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_SECURED_ZONE:
          return Quests.QuestType.COUNT_SECURED_ZONE;
        case Com.NordeVo.Calls.Dto.QuestType.TERRITORY_SIZE:
          return Quests.QuestType.TERRITORY_SIZE;
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_ZOMBIE_TYPE_KILL:
          return Quests.QuestType.COUNT_ZOMBIE_TYPE_KILL;
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_ZOMBIE_KILL:
          return Quests.QuestType.COUNT_ZOMBIE_KILL;
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_NEST_KILL:
          return Quests.QuestType.COUNT_NEST_KILL;
        case Com.NordeVo.Calls.Dto.QuestType.KILL_BOSS:
          return Quests.QuestType.KILL_BOSS;
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_VEHICLE_TYPE_BUILD:
          return Quests.QuestType.COUNT_VEHICLE_TYPE_BUILD;
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_BUILDING_BUILD:
          return Quests.QuestType.COUNT_BUILDING_BUILD;
        case Com.NordeVo.Calls.Dto.QuestType.UPGRADE_VEHICLE_TYPE:
          return Quests.QuestType.UPGRADE_VEHICLE_TYPE;
        case Com.NordeVo.Calls.Dto.QuestType.UPGRADE_BUILDING:
          return Quests.QuestType.UPGRADE_BUILDING;
        case Com.NordeVo.Calls.Dto.QuestType.UPGRADE_PLAYER:
          return Quests.QuestType.UPGRADE_PLAYER;
        case Com.NordeVo.Calls.Dto.QuestType.UPGRADE_RANK:
          return Quests.QuestType.UPGRADE_RANK;
        case Com.NordeVo.Calls.Dto.QuestType.UPGRADE_GRADE:
          return Quests.QuestType.UPGRADE_GRADE;
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_IP:
          return Quests.QuestType.COUNT_IP;
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_IP_DAILY:
          return Quests.QuestType.COUNT_IP_DAILY;
        // Both of these DTO types have Quests counterparts in ToDto but map to NONE here, so
        // quests of these types never become QuestData objects.
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_INSTANT_TASK:
          return Quests.QuestType.NONE;
        case Com.NordeVo.Calls.Dto.QuestType.COUNT_SCOUT_ACCELERATION:
          return Quests.QuestType.NONE;
        case Com.NordeVo.Calls.Dto.QuestType.COMPLETE_ALL_DAILY_QUESTS:
          return Quests.QuestType.COMPLETE_ALL_DAILY_QUESTS;
        // Any other DTO value also yields NONE rather than throwing.
        default:
          return Quests.QuestType.NONE;
      }
    }
  }
}
