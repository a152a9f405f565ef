/*
 * Loads the daily and survival quest lists from the quests database once both the database and the
 * localizer are ready, and serves them by index. Initialization subscribes to the database's
 * completion and error events, and builds at once if the database is already loaded. A build waits
 * on the localizer's ready event when needed. The first build marks the model ready for game init;
 * if a build runs again, it clears and refills the same lists and dispatches EVT_CHANGE.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Version;

namespace Quests
{
  public class QuestsDataManager : BasicModel, IQuestsDataProvider
  {
    public QuestsDataManager()
    {

    }

    /// <summary>
    /// Does nothing once _isInit is set. If the database is already loaded, the data is built
    /// immediately; otherwise the EVT_COMPLETE listener attached above triggers the build.
    /// </summary>
    public void InitGameActor(IDbProvider dbProvider, ILocalizer localizer)
    {
      if (_isInit)
        return;

      _dbManager = dbProvider;
      _dbManager.AddEventListener("EVT_COMPLETE", _onDbManagerEvent);
      _dbManager.AddEventListener("EVT_ERROR", _onDbManagerEvent);
      _localizer = localizer;

      InitGameActor();

      if (_dbManager.IsDbLoaded == true)
        _buildData();
    }

    #region IQuestsDataProvider
    public bool IsReady
    {
      get { return IsReadyForGameInit; }
    }

    /// <summary>
    /// Clamps the index into range. With three lists, an index of 7 reads list 2 and an index of -1
    /// reads list 0. Returns null when no lists were built or the database had none.
    /// </summary>
    public IEnumerator<IQuestData> GetDailyQuestsListDataAtRvLevelIndex(int index)
    {
      if (_dailyQuestsListsData == null || _dailyQuestsListsData.Count == 0)
        return null;

      index = System.Math.Max(0, System.Math.Min(index, _dailyQuestsListsData.Count - 1));
      return ((IQuestsListData)_dailyQuestsListsData[index]).GetQuestsData();
    }

    /// <summary>
    /// Same clamping as the daily lookup, applied to the survival lists.
    /// </summary>
    public IEnumerator<IQuestData> GetSurvivalQuestsListDataAtRvLevelIndex(int index)
    {
      if (_survivalQuestsListsData == null || _survivalQuestsListsData.Count == 0)
        return null;

      index = System.Math.Max(0, System.Math.Min(index, _survivalQuestsListsData.Count - 1));
      return ((IQuestsListData)_survivalQuestsListsData[index]).GetQuestsData();
    }

    /// <summary>
    /// Returns the live list, which a rebuild clears and refills in place. It is null before the
    /// first build.
    /// </summary>
    public List<IQuestsListData> GetDailyQuestsListsData()
    {
      return _dailyQuestsListsData;
    }

    public List<IQuestsListData> GetSurvivalQuestsListsData()
    {
      return _survivalQuestsListsData;
    }
    #endregion

    /// <summary>
    /// Unsubscribes only when _isInit is set. Removing the localizer listener also covers a build
    /// that is still waiting for the localizer.
    /// </summary>
    public override void Dispose()
    {
      if (_isInit)
      {
        _dbManager.RemoveEventListener("EVT_COMPLETE", _onDbManagerEvent);
        _dbManager.RemoveEventListener("EVT_ERROR", _onDbManagerEvent);
        _localizer.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _buildData);
      }

      base.Dispose();
    }

    /// <summary>
    /// Event types other than these two are ignored, and an error only logs.
    /// </summary>
    private void _onDbManagerEvent(string eventType)
    {
      switch (eventType)
      {
        case "EVT_COMPLETE":
          _buildData();
          break;

        case "EVT_ERROR":
          Debug.LogError("QuestsDataManager::_onDbManagerEvent:: Db loading error!");
          break;
      }
    }

    private void _buildData()
    {
      // Dropped first so a repeated call does not stack a second subscription; once the localizer
      // is ready, it calls back into _buildData.
      _localizer.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _buildData);
      if (_localizer.IsReady == false)
      {
        _localizer.AddEventListener("EVT_READY_FOR_GAME_INIT", _buildData);
        return;
      }

      QuestsDb db = _dbManager.GetDb<QuestsDb>();
      // The lists are created on the first build only. Later builds clear and reuse them, so list
      // references already handed out stay the same objects.
      if (IsReadyForGameInit == false)
      {
        _dailyQuestsListsData = new List<IQuestsListData>();
        _survivalQuestsListsData = new List<IQuestsListData>();
      }
      else
      {
        _dailyQuestsListsData.Clear();
        _survivalQuestsListsData.Clear();
      }

      // A missing database or missing list leaves the lists empty, and the manager still goes on
      // to become ready.
      if (db != null)
      {
        int i;
        List<QuestsList> questsLists;
        if (db.daily_quests != null)
        {
          questsLists = db.daily_quests;
          int count = questsLists.Count;
          i = 0;
          while (i < count)
          {
            _dailyQuestsListsData.Add(QuestsListData.FromDto(questsLists[i], _localizer));
            i++;
          }
        }

        if (db.survival_quests != null)
        {
          questsLists = db.survival_quests;
          int count = questsLists.Count;
          i = 0;
          while (i < count)
          {
            _survivalQuestsListsData.Add(QuestsListData.FromDto(questsLists[i], _localizer));
            i++;
          }

        }

      }

      // After a build, the database's completion event no longer triggers rebuilds; the error
      // listener stays until Dispose.
      _dbManager.RemoveEventListener("EVT_COMPLETE", _onDbManagerEvent);

      // The first successful build signals readiness; any later build notifies listeners with
      // EVT_CHANGE instead.
      if (IsReadyForGameInit == false)
      {
        _setReadyForGameInit();
      }
      else
      {
        DispatchEvent("EVT_CHANGE");
      }
    }

    private IDbProvider _dbManager;
    private ILocalizer _localizer;
    private List<IQuestsListData> _dailyQuestsListsData;
    private List<IQuestsListData> _survivalQuestsListsData;
  }

}
