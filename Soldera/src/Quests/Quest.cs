/*
 * Wraps a QuestData with one player's progress and reward collection. Progress is written through
 * CurrentProgressionValue, which drops writes while any prerequisite is uncollected, clamps to the
 * target range, signals a change and signals completion once the ratio reaches 1. Collect starts
 * the reward transaction, and that transaction's callback raises the collected and dispose events.
 * Lock state is read from the list logic manager's collected quest ids.
 */
using System;
using System.Collections.Generic;

using Com.NordeVo.Asset;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Shop;
using Com.NordeVo.Utility;

namespace Quests
{
  public class Quest : EventDispatcher, IQuestData, IQuest
  {
    #region Members
    /// <summary>
    /// Both events are raised together, collected first and then dispose, only from the transaction
    /// callback.
    /// </summary>
    public const string EVT_DID_COLLECT_QUEST       = "EVT_DID_COLLECT_QUEST";
    public const string EVT_MDL_SHOULD_DISPOSE      = "EVT_MDL_SHOULD_DISPOSE";
    #endregion

    #region Members
    private AssetDefinition                   _asset                = new AssetDefinition();
    private QuestData                         _data                 = null;
    private IQuestsListLogicManager           _questsListLogicManager = null;
    protected ITransactionProvider         _transactionProvider    = null;
    private ILocalizer                        _localizer            = null;
    private int                               _currentProgressionValue = 0;
    /// <summary>
    /// Makes EVT_QUEST_COMPLETED fire at most once per instance, because nothing sets it back to
    /// false.
    /// </summary>
    private bool                              _bCompleteDispatched     = false;
    #endregion

    #region Lifecycle
    public Quest(QuestData data, IQuestsListLogicManager questsListLogicManager, ITransactionProvider transactionProvider, ILocalizer localizer)
      : base()
    {
      _data                   = data;
      _questsListLogicManager = questsListLogicManager;
      _transactionProvider    = transactionProvider;
      _localizer              = localizer;
    }
    #endregion

    #region Methods
    private void _switchToCollected()
    {
      DispatchEvent(Quest.EVT_DID_COLLECT_QUEST);
      DispatchEvent(Quest.EVT_MDL_SHOULD_DISPOSE);
    }

    private void _collectRewards()
    {
      // _switchToCollected is passed as the callback, so the collection events fire only when the
      // transaction provider invokes it.
      _transactionProvider.ExecuteTransactionAndGetRemainder(QuestRewards, false, false, _switchToCollected);
    }
    #endregion

    #region IQuest members
    // IQuestData members
    public int QuestId
    {
      get
      {
        return _data.QuestId;
      }
    }

    public QuestType QuestType
    {
      get
      {
        return _data.QuestType;
      }
    }

    public Description QuestDescription
    {
      get
      {
        return _data.QuestDescription;
      }
    }

    public Transaction QuestRewards
    {
      get
      {
        return _data.QuestRewards;
      }
    }

    public int QuestRank
    {
      get
      {
        return _data.QuestRank;
      }
    }

    public IEnumerator<int> GetPrerequisiteQuestIds()
    {
      return _data.GetPrerequisiteQuestIds();
    }

    public bool IsPrerequisite(int questId)
    {
      return _data.IsPrerequisite(questId);
    }

    public IQuestParam QuestParam
    {
      get
      {
        return _data.QuestParam;
      }
    }

    public string QuestAchievementIdGC
    {
      get
      {
        return _data.QuestAchievementIdGC;
      }
    }

    public string QuestAchievementIdGPGS
    {
      get
      {
        return _data.QuestAchievementIdGPGS;
      }
    }

    /// <summary>
    /// [Deprecated] Use QuestAchievementIdGPGS instead.
    /// </summary>
    public string QuestAchievementId
    {
      get
      {
        return _data.QuestAchievementIdGPGS;
      }
    }

    // IQuest members
    public bool IsCollectable
    {
      get
      {
        // With a target of 0 the ratio is 0, so such a quest is never collectable.
        return (this.CurrentProgressionRatio >= 1.0f);
      }
    }

    public bool Collect()
    {
      // True means the reward transaction was started, not that the rewards have been applied.
      if (!IsCollectable)
      {
        return false;
      }

      _collectRewards();

      return true;
    }

    public int CurrentProgressionValue
    {
      get
      {
        return _currentProgressionValue;
      }
      set
      {
        // Writes on a locked quest are dropped, including progress restored from the backup.
        if (IsLocked() == true)
        {
          return;
        }

        // For example, with a target of 10, a value of 14 becomes 10 and -3 becomes 0.
        value = Math.Max(0, Math.Min(this.ValueToReach, value));

        int lastValue = _currentProgressionValue;
        _currentProgressionValue = value;

        // The change event fires only when the stored value differs, but the completion check runs
        // on every set.
        if (lastValue != _currentProgressionValue)
        {
          DispatchEvent("EVT_QUEST_PROGRESSION_CHANGED");
        }

        _checkProgression();
      }
    }

    public int ValueToReach
    {
      get
      {
        return _data.QuestParam.TargetValue;
      }
    }

    public float CurrentProgressionRatio
    {
      get
      {
        // Guards against division by zero when the target is 0.
        if (this.ValueToReach == 0)
        {
          return 0;
        }

        return ((float)this.CurrentProgressionValue / this.ValueToReach);
      }
    }

    public bool IsLocked()
    {
      // A null enumerator means there are no prerequisites. The quest is locked if any
      // prerequisite id is not yet collected.
      var enumerator = this.GetPrerequisiteQuestIds();
      if (enumerator != null)
      {
        while (enumerator.MoveNext())
        {
          var item = enumerator.Current;
          if (!_questsListLogicManager.IsCollectedQuestId(item))
          {
            return true;
          }
        }
      }
      return false;
    }

    public string LocalizedTitle
    {
      get
      {
        // Localization parameters are passed only when there is at least one.
        if (QuestParam.LocalizedParameters != null && QuestParam.LocalizedParameters.Length > 0)
        {
          return _localizer.GetLocalizedText(this.QuestDescription.Title, QuestParam.LocalizedParameters);
        }
        return _localizer.GetLocalizedText(this.QuestDescription.Title);
      }
    }

    public AssetDefinition Asset
    {
      get
      {
        return _asset;
      }
    }
    #endregion

    #region IDispose members
    public override void Dispose()
    {
      base.Dispose();
    }
    #endregion

    #region Progression
    /// <summary>
    /// For example, with a target of 5, setting 5 gives a ratio of 1.0 and fires the event once.
    /// Later sets return early.
    /// </summary>
    private void _checkProgression()
    {
      if (_bCompleteDispatched)
      {
        return;
      }

      if (this.CurrentProgressionRatio < 1.0f)
      {
        return;
      }

      DispatchEvent("EVT_QUEST_COMPLETED");
      _bCompleteDispatched = true;
    }
    #endregion
  }
}
