/*
 * Tracks the daily quest list against a countdown to the next list and against the user's saved
 * daily quest data. The countdown's end timestamp identifies the current day. When a countdown
 * arrives whose end differs from the saved day or from the previous countdown, the saved daily
 * data is cleared, the base list is reset and the quests logic manager is told the backup changed.
 * The level picks which quest list is shown, and setting the level or the countdown calls
 * _checkReady. Quests are split into active and collected, and running quests get their progress
 * back from the backup.
 */
using System.Collections.Generic;
using Boss;
using Com.NordeVo.Localization;
using HQ;
using SOLDERA.Map;
using SOLDERA.Timer;
using Influence;
using Users;
using Shop;

namespace Quests
{
  public class DailyQuestsListLogicManager : QuestsListLogicManager
  {
    /// <summary>
    /// Most recent value given to RVLevel. It reaches _rvLevel only when the day changes, so a
    /// level change mid-day does not swap the list.
    /// </summary>
    private int _latestRvLevel;
    private Countdown _nextQuestsListCountdown;

    public DailyQuestsListLogicManager(List<IQuestsListData> data, QuestsLogicManager questsLogicManager, ITransactionProvider transactionProvider, IUserBackupProvider backupProvider, IDateProvider dateManager, ILocalizer localizer, IHQInventoryProvider hqProvider, IMapLogicProvider mapProvider, IUserLevelManager userManager, IZombieBossManager zombieBossManager, IPlayingDayProvider influenceManager) :
      base(data, questsLogicManager, transactionProvider, backupProvider, dateManager, localizer, hqProvider, mapProvider, userManager, zombieBossManager, influenceManager)
    {

    }

    /// <summary>
    /// Walks the backup chain and returns null if any link is missing, so every caller must
    /// null-check.
    /// </summary>
    UserDataQuestsDaily DataQuestsDaily
    {
      get
      {
        if (_backupProvider.UserBackup != null && _backupProvider.UserBackup.QuestsData != null && _backupProvider.UserBackup.QuestsData.QuestsDaily != null)
        {
          return _backupProvider.UserBackup.QuestsData.QuestsDaily;
        }

        return null;
      }
    }

    public override int RVLevel
    {
      get
      {
        return _rvLevel;
      }
      set
      {
        // The stored level is set at most once here. While _rvLevel is int.MinValue, it takes the
        // saved daily level if there is one, else value. Later sets only record _latestRvLevel.
        if (_rvLevel == int.MinValue)
        {
          UserDataQuestsDaily questsData = DataQuestsDaily;
          _rvLevel = questsData != null ? questsData.RvLevel : value;
        }

        _latestRvLevel = value;
        _checkReady();
      }
    }

    /// <summary>
    /// The countdown end is used if a countdown was set, else the saved CurrentDay, else the epoch
    /// timestamp.
    /// </summary>
    public long CurrentDay
    {
      get
      {
        long date = DateUtils.GetTimestampUTC(DateUtils.EPOCH);

        if (_nextQuestsListCountdown != null)
        {
          date = DateUtils.GetTimestampUTC(_nextQuestsListCountdown.GetEndDateTime());
        }
        else
        {
          UserDataQuestsDaily questsData = DataQuestsDaily;

          if (questsData != null)
          {
            date = questsData.CurrentDay;
          }
        }

        return date;
      }
    }

    public Countdown NextQuestsListCountdown
    {
      get
      {
        return _nextQuestsListCountdown;
      }
      set
      {
        // A null countdown is ignored and the previous one is kept.
        if (value == null)
        {
          return;
        }

        Countdown questCountdown = value;
        long date = DateUtils.GetTimestampUTC(questCountdown.GetEndDateTime());
        long lastDate = long.MinValue;

        // With no countdown yet, the new end is compared with the saved day, so a reload on the
        // same day keeps progress. With no saved data, lastDate stays long.MinValue and the first
        // countdown counts as a new day.
        if (_nextQuestsListCountdown == null)
        {
          UserDataQuestsDaily questsDataDaily = DataQuestsDaily;
          if (questsDataDaily != null)
          {
            lastDate = questsDataDaily.CurrentDay;
          }
        }
        else
        {
          lastDate = DateUtils.GetTimestampUTC(_nextQuestsListCountdown.GetEndDateTime());
        }

        if (date != lastDate)
        {
          // New day: adopt the latest level, wipe the saved daily data, reset the base list and
          // notify the quests logic manager. The level is updated before Reset runs.
          _rvLevel = _latestRvLevel;

          if (DataQuestsDaily != null)
          {
            DataQuestsDaily.Clear();
          }

          Reset();
          _questsLogicManager.OnChangeUserBackup();
        }

        // Stored after the comparison, so the next set compares against this end.
        _nextQuestsListCountdown = questCountdown;
        _checkReady();
      }
    }

    public override int RemainingTimeInSecondsToNextQuestsList
    {
      get
      {
        if (NextQuestsListCountdown == null)
        {
          return 0;
        }
        // The cast truncates to whole seconds.
        return (int)NextQuestsListCountdown.GetTimeSpan().TotalSeconds;
      }
    }

    protected override List<IQuestData>[] GetValidatedQuestsData()
    {
      UserDataQuestsDaily questsData = DataQuestsDaily;

      // Display remaining quests.
      List<IQuestData> activeQuestsData = new List<IQuestData>();

      // Display quests that players collected.
      List<IQuestData> completedQuestsData = new List<IQuestData>();

      // Clamps the level to a valid list index, for example level 7 with 3 lists uses index 2, and
      // a negative level uses index 0.
      int iSafeRVLevel = System.Math.Max(0, System.Math.Min(RVLevel, _data.Count - 1));
      IQuestsListData questsList = _data[ iSafeRVLevel ];

      System.Collections.Generic.IEnumerator<IQuestData> questsDataIterator = questsList.GetQuestsData();

      while (questsDataIterator.MoveNext())
      {
        IQuestData questData = questsDataIterator.Current;

        // A quest counts as completed if it is collected in the base list's state or in the saved
        // daily data.
        if (IsCollectedQuestId(questData.QuestId) == true || (questsData != null && questsData.IsCollectedQuest(questData.QuestId) == true))
        {
          completedQuestsData.Add(questData);
        }
        else
        {
          activeQuestsData.Add(questData);
        }
      }

      // Index 0 holds active quests and index 1 holds completed ones.
      return new List<IQuestData>[] { activeQuestsData, completedQuestsData };
    }

    protected override void UpdateQuestWithBackup(IQuest quest)
    {
      if (quest == null)
      {
        return;
      }

      UserDataQuestsDaily questsData = DataQuestsDaily;
      if (questsData == null)
      {
        return;
      }

      // Only quests with saved running progression change. The value goes through Quest's setter,
      // so it is clamped and may fire progression events.
      UserDataQuestProgression progression = questsData.GetRunningQuest(quest.QuestId);
      if (progression != null)
      {
        ((Quest)quest).CurrentProgressionValue = progression.CurrentProgressionValue;
      }
    }
  }
}
