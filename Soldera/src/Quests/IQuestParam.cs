/*
 * Parameter contracts for quests. The shared base gives a parameter count, a settable target value
 * and localized parameter strings. Subinterfaces add the fields a kind of quest needs: daily quest
 * ids, a vehicle type, a zombie type, a boss index, or a grade and division index. The remaining
 * subinterfaces add no members at all.
 */
using System.Collections.Generic;
using HQ;
using Troops;

namespace Quests
{
    public interface IQuestParam
    {
        int ParametersCount{ get; }
        /// <summary>
        /// TargetValue is the only settable member in these contracts, so code holding a parameter
        /// object can change its goal.
        /// </summary>
        int TargetValue{ get; set; }
        string[] LocalizedParameters{ get; }
    }

    public interface IQuestParamCompleteAllDailyTasks : IQuestParam
    {
        /// <summary>
        /// The list exposes every daily quest id, while IsContainsDailyQuestId answers for a single
        /// id.
        /// </summary>
        List<int> DailyQuestsIds{ get; }
        bool IsContainsDailyQuestId(int questId);
    }

    public interface IQuestParamCountVehicleTypeBuild : IQuestParam
    {
        VehicleType VehicleType{ get; }
    }

    public interface IQuestParamCountZombieTypeKill : IQuestParam
    {
        TroopType ZombieType{ get; }
    }

    public interface IQuestParamKillBoss : IQuestParam
    {
        int BossIndex{ get; }
    }

    public interface IQuestParamUpgradeVehicleType : IQuestParam
    {
        VehicleType VehicleType{ get; }
    }

    public interface IQuestParamUpgradeGrade : IQuestParam
    {
        int GradeIndex{ get; }
        int DivisionIndex{ get; }
    }

    /// <summary>
    /// This and the following empty interfaces only mark a quest kind, so the kind can be told
    /// apart with a type test alone.
    /// </summary>
    public interface IQuestParamCountIP : IQuestParam
    {
    }

    public interface IQuestParamCountScout : IQuestParam
    {
    }

    public interface IQuestParamCountScoutNest : IQuestParam
    {
    }

    public interface IQuestParamCountScoutBoss : IQuestParam
    {
    }

    public interface IQuestParamCountSecuredZone : IQuestParam
    {
    }

    public interface IQuestParamTerritorySize : IQuestParam
    {
    }

    public interface IQuestParamCountZombieKill : IQuestParam
    {
    }

    public interface IQuestParamCountNestKill : IQuestParam
    {
    }

    public interface IQuestParamCountBuildingBuild : IQuestParam
    {
    }

    public interface IQuestParamUpgradeBuilding : IQuestParam
    {
    }

    public interface IQuestParamUpgradePlayer : IQuestParam
    {
    }

    public interface IQuestParamUpgradeRank : IQuestParam
    {
    }
}
