/*
 * Survival variant of the quest list. It gathers quest data from the day entries up to the RV
 * level and splits it into running and collected quests, using both the ids the list already knows
 * and the survival section of the user backup. It restores quest progression from that backup. It
 * also merges the backed-up sent achievement ids into its own set before sending any pending ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using SOLDERA.Map;
using Users;
using Com.NordeVo.Core.Model;
using Boss;
using Influence;
namespace Quests
{
	public class SurvivalQuestsListLogicManager : QuestsListLogicManager
	{
		#region Constructor / Destructor
		public SurvivalQuestsListLogicManager(List<IQuestsListData> data, QuestsLogicManager questsLogicManager, Shop.ITransactionProvider transactionProvider, IUserBackupProvider backupProvider, IDateProvider dateManager, Com.NordeVo.Localization.ILocalizer localizer, HQ.IHQInventoryProvider hqProvider, IMapLogicProvider mapProvider, IUserLevelManager userManager, IZombieBossManager zombieBossManager, IPlayingDayProvider influenceManager) : 
		base(data, questsLogicManager, transactionProvider, backupProvider, dateManager, localizer, hqProvider, mapProvider, userManager, zombieBossManager, influenceManager)
		{
		}
		
		/// <summary>
		/// Returns null when the backup, its quests data or the survival section is missing.
		/// Callers treat null as "no backup" and skip backup-based checks.
		/// </summary>
		private UserDataQuestsSurvival DataQuestsSurvival
		{
			get 
			{
				if(this._backupProvider.UserBackup == null ||
					this._backupProvider.UserBackup.QuestsData == null ||
					this._backupProvider.UserBackup.QuestsData.QuestsSurvival == null)
					return null;
				return this._backupProvider.UserBackup.QuestsData.QuestsSurvival;
			}
		}
		
		protected override List<IQuestData>[] GetValidatedQuestsData()
		{
			UserDataQuestsSurvival dataQuestsSurvival = this.DataQuestsSurvival;
			List<IQuestData> runningDataList = new List<IQuestData>();
			List<IQuestData> emptyDataList = new List<IQuestData>();
			// Limits the loop to entries 0 through the RV level, within the list bounds. Example:
			// RVLevel 2 with 5 entries gives end 2; RVLevel 10 gives end 4; a negative RVLevel
			// gives end 0.
			int end = Math.Max(0, Math.Min(this.RVLevel, this._data.Count-1));
			for(int d = 0; d <= end; d++)
			{
				IQuestsListData dayData = this._data[d];
				IEnumerator<IQuestData> eData = dayData.GetQuestsData();
				while(eData.MoveNext())
				{
					IQuestData questData = eData.Current;
					// A quest counts as collected if either the list or the survival backup
					// reports it collected.
					if(this.IsCollectedQuestId(questData.QuestId) ||
						(dataQuestsSurvival != null && dataQuestsSurvival.IsCollectedQuest(questData.QuestId)))
					{
						emptyDataList.Add(questData);
					}
					else
					{
						runningDataList.Add(questData);
					}
				}
			}
			// Index 0 holds the running quests and index 1 the collected ones.
			return new List<IQuestData>[]{runningDataList, emptyDataList};
		}
		
		protected override void UpdateQuestWithBackup(IQuest quest)
		{
			if(quest == null)
				return;
			UserDataQuestsSurvival dataQuestsSurvival = this.DataQuestsSurvival;
			if(dataQuestsSurvival == null)
				return;
			// Only quests with a running entry in the backup get their progression restored. Other
			// quests keep their current value.
			UserDataQuestProgression qd = dataQuestsSurvival.GetRunningQuest(quest.QuestId);
			if(qd != null)
			{
				(quest as Quest).CurrentProgressionValue = qd.CurrentProgressionValue;
			}
		}
		
		protected override void UpdateSentAchievementIdsWithBackup()
		{
			base.UpdateSentAchievementIdsWithBackup();
			UserDataQuestsSurvival dataQuestsSurvival = this.DataQuestsSurvival;
			if(dataQuestsSurvival == null)
				return;
			// Adds only the backed-up ids that are not already known, so duplicates are skipped
			// before the pending ids are sent.
			List<string> serverAchId = dataQuestsSurvival.SentAchievementIds;
			if(serverAchId != null)
			{
				for(int i = 0; i < serverAchId.Count; i++)
				{
					string achServer = serverAchId[i];
					if(this.IsSentAchievementId(achServer) == false)
					{
						this.AddSentAchievementId(achServer);
					}
				}
			}
			
			this.SendPendingAchievementIds();
		}
		
		#endregion
	}
}
