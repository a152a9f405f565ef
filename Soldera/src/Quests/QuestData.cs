/*
 * Wraps one quest DTO as an IQuestData. FromDto converts the type, description, rewards and
 * type-specific parameters once, and the getters then return the stored values. A DTO whose type
 * maps to QuestType.NONE yields null, so QuestsListData leaves it out. The DTO itself is kept so
 * that ToDto returns that same object.
 */
using System.Collections.Generic;
using Com.NordeVo.Localization;
using Com.NordeVo.Utility;
using Description = Com.NordeVo.Utility.Description;
using Com.NordeVo.Calls.Dto;
using QuestDto = Com.NordeVo.Calls.Dto.Quest;
using Shop;

namespace Quests
{
  public class QuestData : IQuestData
  {
    public QuestData()
    {

    }

    /// <summary>
    /// Returns null for a null DTO, or for a type that QuestTypeUtility.FromDto maps to NONE, such
    /// as COUNT_INSTANT_TASK. The prerequisite list is assigned by reference, so
    /// PrerequisiteQuestIds and the DTO share one list object.
    /// </summary>
    public static QuestData FromDto(QuestDto dto, ILocalizer localizer)
    {
      if (dto == null)
        return null;

      QuestType t = QuestTypeUtility.FromDto(dto.quest_type);
      if (t == QuestType.NONE)
        return null;

      return new QuestData()
        {
          _questType = t,
          _dto = dto,
          _prerequisiteQuestIds = dto.prerequisite_quest_ids,
          _desc = Description.FromDto(dto.quest_desc, localizer),
          _questId = dto.quest_id,
          _rank = dto.rank,
          _rewards = Transaction.FromDto(dto.earnings),
          _param = QuestParametersUtility.FromDto(dto, t),
          _achievementIdGC = dto.achievement_id_gc,
          _achievementIdGPGS = dto.achievement_id_gpgs
        };
    }

    public QuestDto ToDto()
    {
      return _dto;
    }

    public List<int> PrerequisiteQuestIds
    {
      get { return _prerequisiteQuestIds; }
    }

    /// <summary>
    /// Returns null rather than an empty enumerator when the DTO had no prerequisite list, so
    /// callers must check before iterating.
    /// </summary>
    public IEnumerator<int> GetPrerequisiteQuestIds()
    {
      return ((_prerequisiteQuestIds != null) ? (IEnumerator<int>)_prerequisiteQuestIds.GetEnumerator() : null);
    }

    /// <summary>
    /// A missing prerequisite list counts as "not a prerequisite", so this never throws for that
    /// case.
    /// </summary>
    public bool IsPrerequisite(int questId)
    {
      if (_prerequisiteQuestIds == null)
        return false;

      return _prerequisiteQuestIds.Contains(questId);
    }

    public int QuestId
    {
      get { return _questId; }
    }

    public QuestType QuestType
    {
      get { return _questType; }
    }

    public Description QuestDescription
    {
      get { return _desc; }
    }

    public Transaction QuestRewards
    {
      get { return _rewards; }
    }

    public int QuestRank
    {
      get { return _rank; }
    }

    public IQuestParam QuestParam
    {
      get { return _param; }
    }

    public string QuestAchievementIdGC
    {
      get { return _achievementIdGC; }
    }

    public string QuestAchievementIdGPGS
    {
      get { return _achievementIdGPGS; }
    }

    #region
    private QuestDto _dto;
    private List<int> _prerequisiteQuestIds;
    private int _questId;
    private QuestType _questType;
    private Description _desc;
    private Transaction _rewards;
    private int _rank;
    private QuestParameters _param;
    private string _achievementIdGC;
    private string _achievementIdGPGS;
    #endregion
  }
}
