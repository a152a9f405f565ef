/*
 * Builds one list of quests from a QuestsList DTO and skips entries that QuestData.FromDto
 * rejects. A second pass fills each COMPLETE_ALL_DAILY_QUESTS quest with the ids of the other kept
 * quests and sets its target to their count.
 */
using System.Collections.Generic;
using Com.NordeVo.Utility;
using Com.NordeVo.Localization;
using Com.NordeVo.Calls.Dto;
using Shop;

namespace Quests
{
  public class QuestsListData : IQuestsListData
  {
    public QuestsListData()
    {

    }

    public static QuestsListData FromDto(QuestsList dto, ILocalizer localizer)
    {
      if (dto == null)
        return null;

      QuestsListData data = new QuestsListData();
      data._dto = dto;

      // quests
      data._questsData = new List<IQuestData>();

      if (dto.quests != null)
      {
        List<int> questsIds = new List<int>();
        for (int i = 0; i < dto.quests.Count; ++i)
        {
          IQuestData questData = QuestData.FromDto(dto.quests[i], localizer);
          if (questData == null)
            continue;

          data._questsData.Add(questData);
          if (questData.QuestType != QuestType.COMPLETE_ALL_DAILY_QUESTS)
            questsIds.Add(questData.QuestId);
        }

        // This runs as a second pass because the ids are complete only after every quest is
        // converted. Example: a list with three count quests and one complete-all quest gives that
        // quest TargetValue 3 and the three quests' ids. The cast holds because
        // QuestParametersUtility builds QuestParametersCompleteAllDailyTasks for this type.
        for (int i = 0; i < data._questsData.Count; ++i)
        {
          IQuestData questData = data._questsData[i];
          if (questData.QuestType == QuestType.COMPLETE_ALL_DAILY_QUESTS)
          {
            IQuestParamCompleteAllDailyTasks param = (IQuestParamCompleteAllDailyTasks)questData.QuestParam;
            param.TargetValue = questsIds.Count;
            for (int t = 0; t < questsIds.Count; ++t)
              param.DailyQuestsIds.Add(questsIds[t]);
          }
        }

        questsIds.Clear();
        questsIds = null;
      }

      return data;
    }

    public QuestsList ToDto()
    {
      return _dto;
    }

    /// <summary>
    /// Always non-null, since FromDto creates the list even when dto.quests is null.
    /// </summary>
    public IEnumerator<IQuestData> GetQuestsData()
    {
      return _questsData.GetEnumerator();
    }

    public int GetQuestsDataCount()
    {
      return _questsData.Count;
    }

    #region
    private QuestsList _dto;
    private List<IQuestData> _questsData;
    #endregion
  }
}
