/*
 * Adapts typed enum reads to callers that work only with object. Each ReadBoxed helper takes a
 * boxed enum value, which may be null, and a ProtoReader. It recovers a typed value and passes
 * both to the ProtoSerializer.Read overload for that enum. A null input is replaced by the enum's
 * default, so the typed overload receives a real value. The result of Read is boxed again on the
 * way out. Nothing is stored here; the reader passed in is the only thing shared with the typed
 * overload.
 */
using Com.NordeVo.Calls.Dto;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel
{
    #region Используемые содержимые

    /// <summary>
    /// The enum in the cast and in default() sets the static type of the first argument. That type
    /// decides at compile time which Read overload runs, so both branches here reach the ActionType
    /// reader.
    /// </summary>
    internal static object ReadBoxedActionType(object value, ProtoReader reader)
    {
        // Null means there is no current value to start from. A non-null value must unbox to
        // ActionType; a boxed value of an unrelated type throws InvalidCastException at the cast,
        // before the reader is used.
        if (value != null)
        {
            // Unboxing hands the typed Read its own copy of the value. Read's enum result is then
            // boxed into a new object, because the method returns object.
            return ProtoSerializer.Read((ActionType)value, reader);
        }
        // default(ActionType) is numeric zero, whether or not the enum declares a member with that
        // value. For example, a null input reaches Read as (ActionType)0.
        return ProtoSerializer.Read(default(ActionType), reader);
    }

    /// <summary>
    /// Same null-to-default rule as ReadBoxedActionType, applied to SocialIdType. Callers must use
    /// the returned object: a boxed enum is never changed in place, so the value passed in does not
    /// reflect what was read.
    /// </summary>
    internal static object ReadBoxedSocialIdType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((SocialIdType)value, reader);
        }
        return ProtoSerializer.Read(default(SocialIdType), reader);
    }

    /// <summary>
    /// Both branches must name the same enum. If one branch named a different type, null and
    /// non-null inputs would go through different Read overloads and could yield values of
    /// different enum types.
    /// </summary>
    internal static object ReadBoxedDbType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((DbType)value, reader);
        }
        return ProtoSerializer.Read(default(DbType), reader);
    }

    /// <summary>
    /// No reading happens in this helper. The reader's position afterwards and any failure on
    /// malformed input come entirely from the typed Read overload it calls.
    /// </summary>
    internal static object ReadBoxedIapStatus(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((IapStatus)value, reader);
        }
        return ProtoSerializer.Read(default(IapStatus), reader);
    }

    internal static object ReadBoxedAnalyticsEventType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((AnalyticsEventType)value, reader);
        }
        return ProtoSerializer.Read(default(AnalyticsEventType), reader);
    }

    /// <summary>
    /// Same shape as ReadBoxedActionType. A null input reaches Read as TaskType zero, and a
    /// non-null input must unbox to TaskType.
    /// </summary>
    internal static object ReadBoxedTaskType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((TaskType)value, reader);
        }
        return ProtoSerializer.Read(default(TaskType), reader);
    }

    internal static object ReadBoxedScoutedResultType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((ScoutedResultType)value, reader);
        }
        return ProtoSerializer.Read(default(ScoutedResultType), reader);
    }

    internal static object ReadBoxedQuestType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((QuestType)value, reader);
        }
        return ProtoSerializer.Read(default(QuestType), reader);
    }

    /// <summary>
    /// A new enum that needs a boxed reader follows this same shape: cast when non-null, use
    /// default when null, and call the same typed overload from both branches.
    /// </summary>
    internal static object ReadBoxedTutorialsLinearSectionType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((TutorialsLinearSectionType)value, reader);
        }
        return ProtoSerializer.Read(default(TutorialsLinearSectionType), reader);
    }

    internal static object ReadBoxedTutorialsLinearStepType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((TutorialsLinearStepType)value, reader);
        }
        return ProtoSerializer.Read(default(TutorialsLinearStepType), reader);
    }

    /// <summary>
    /// Null here becomes TutorialId zero. If zero is also a real member of this enum, a missing
    /// starting value and that member look the same to Read.
    /// </summary>
    internal static object ReadBoxedTutorialId(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((TutorialId)value, reader);
        }
        return ProtoSerializer.Read(default(TutorialId), reader);
    }

    internal static object ReadBoxedNotificationId(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((NotificationId)value, reader);
        }
        return ProtoSerializer.Read(default(NotificationId), reader);
    }

    /// <summary>
    /// The returned object is always a boxed ShopCategory produced by Read, never the object passed
    /// in. Callers must take the return value instead of keeping their own reference.
    /// </summary>
    internal static object ReadBoxedShopCategory(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((ShopCategory)value, reader);
        }
        return ProtoSerializer.Read(default(ShopCategory), reader);
    }

    internal static object ReadBoxedShopProductHighlightType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((ShopProductHighlightType)value, reader);
        }
        return ProtoSerializer.Read(default(ShopProductHighlightType), reader);
    }

    internal static object ReadBoxedLevelType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((LevelType)value, reader);
        }
        return ProtoSerializer.Read(default(LevelType), reader);
    }

    internal static object ReadBoxedSpecialtyType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((SpecialtyType)value, reader);
        }
        return ProtoSerializer.Read(default(SpecialtyType), reader);
    }

    internal static object ReadBoxedEnemyType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((EnemyType)value, reader);
        }
        return ProtoSerializer.Read(default(EnemyType), reader);
    }

    /// <summary>
    /// As with the other helpers, the cast accepts only values that unbox to VehicleCategType.
    /// Passing a boxed VehicleType or CategType value by mistake throws InvalidCastException.
    /// </summary>
    internal static object ReadBoxedVehicleCategType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((VehicleCategType)value, reader);
        }
        return ProtoSerializer.Read(default(VehicleCategType), reader);
    }

    internal static object ReadBoxedAnalyticsClientTutoLinEventType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((AnalyticsClientTutoLinEventType)value, reader);
        }
        return ProtoSerializer.Read(default(AnalyticsClientTutoLinEventType), reader);
    }

    internal static object ReadBoxedTerritoryNextState(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((TerritoryNextState)value, reader);
        }
        return ProtoSerializer.Read(default(TerritoryNextState), reader);
    }

    internal static object ReadBoxedLocationState(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((LocationState)value, reader);
        }
        return ProtoSerializer.Read(default(LocationState), reader);
    }

    internal static object ReadBoxedLocationMode(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((LocationMode)value, reader);
        }
        return ProtoSerializer.Read(default(LocationMode), reader);
    }

    internal static object ReadBoxedResourceType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((ResourceType)value, reader);
        }
        return ProtoSerializer.Read(default(ResourceType), reader);
    }

    /// <summary>
    /// Platform follows the same rules: null becomes zero, and any non-null value is unboxed and
    /// forwarded, then the result is boxed again.
    /// </summary>
    internal static object ReadBoxedPlatform(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((Platform)value, reader);
        }
        return ProtoSerializer.Read(default(Platform), reader);
    }

    internal static object ReadBoxedCurrencyType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((CurrencyType)value, reader);
        }
        return ProtoSerializer.Read(default(CurrencyType), reader);
    }

    internal static object ReadBoxedVehicleType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((VehicleType)value, reader);
        }
        return ProtoSerializer.Read(default(VehicleType), reader);
    }

    internal static object ReadBoxedTroopType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((TroopType)value, reader);
        }
        return ProtoSerializer.Read(default(TroopType), reader);
    }

    internal static object ReadBoxedFighterType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((FighterType)value, reader);
        }
        return ProtoSerializer.Read(default(FighterType), reader);
    }

    /// <summary>
    /// A Role value that is not a declared member still unboxes without error and is forwarded
    /// unchanged. What happens to it then is up to the typed Read overload.
    /// </summary>
    internal static object ReadBoxedRole(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((Role)value, reader);
        }
        return ProtoSerializer.Read(default(Role), reader);
    }

    internal static object ReadBoxedRecruitmentType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((RecruitmentType)value, reader);
        }
        return ProtoSerializer.Read(default(RecruitmentType), reader);
    }

    internal static object ReadBoxedMessageType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((MessageType)value, reader);
        }
        return ProtoSerializer.Read(default(MessageType), reader);
    }

    /// <summary>
    /// Last helper in the region, with the same contract. Null becomes FactionFightResultType zero,
    /// a non-null value must unbox to that enum, and Read's result is returned boxed.
    /// </summary>
    internal static object ReadBoxedFactionFightResultType(object value, ProtoReader reader)
    {
        if (value != null)
        {
            return ProtoSerializer.Read((FactionFightResultType)value, reader);
        }
        return ProtoSerializer.Read(default(FactionFightResultType), reader);
    }
    #endregion
}
