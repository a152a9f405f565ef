/*
 * Handles a task resolved by one server-side attack. Run only marks the task running and
 * dispatches EVT_TASK_STARTED. The outcome arrives later through the AttackResult setter, which
 * either reports an error or stores the fight, replaces the rewards with the returned earnings and
 * marks the task ended. Collect then pays only when the fight was won.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls.Dto;
using Fight;
using Shop;

namespace SOLDERA.Map
{
	public class TaskInstant : Task, ITaskInstant
	{
		private bool _isRunning;
		private FightLogic _fight;
		
		public TaskInstant(TaskData data, ITransactionProvider transactionPovider, ITasksProvider tasksProvider, IEventDispatcher frontDispatcher, IDateProvider dates, long territoryId) : base(data, transactionPovider, tasksProvider, frontDispatcher, dates, territoryId)
		{

		}

		#region ITaskInstant
		/// <summary>
		/// The running flag is cleared in both branches, so after an error result Run can start the
		/// task again; a null result leaves the task unended. Earnings overwrite TaskRewards in the
		/// shared TaskData only when present; otherwise the configured rewards stay.
		/// </summary>
		public CAOAttackZombieTask AttackResult
		{
			set
			{
				_isRunning = false;
				
				if(value == null)
				{
					DispatchEvent("EVT_TASK_ERROR");
				}
				else
				{
					_fight = new FightLogic(global::Fight.FightResult.FromDto(value.fight_result));
					
					if(value.earnings != null)
						_data.TaskRewards = Transaction.FromDto(value.earnings);

					_isEnded = true;
					DispatchEvent("EVT_TASK_COMPLETED");
				}
			}
		}
		public override void Run(IPurchaseListener purchaseListener)
		{
			if(_disposed)
				return;

			// Refused while this task runs or awaits collection, or while the provider reports any
			// instant task running; the listener gets ERROR_NOTHING_TO_PURCHASE.
			if(IsRunning || IsCollectable || _tasksProvider.IsInstantTaskRunning)
			{
				purchaseListener.OnPurchaseResult(this, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return;
			}

			_isRunning = true;
			DispatchEvent("EVT_TASK_STARTED");
		}
		public override bool IsRunning
		{
			get
			{
				if(_disposed)
					return false;

				return _isRunning;
			}
		}
		public IFight Fight
		{
			get
			{
				// The fight is exposed only once the result has arrived and the task is
				// collectable.
				if(_disposed || IsCollectable == false || _fight == null)
					return null;

				return _fight;
			}
		}
		#endregion

		override public void Dispose()
		{
			if(_disposed == false)
			{
				_fight = null;
			}

			base.Dispose();
		}

		/// <summary>
		/// Skips payout when there is no fight or the opponent won. Collect still switches to
		/// collected afterwards, so a lost fight consumes the task with no reward.
		/// </summary>
		override protected void _collectRewards()
		{
			if(_disposed)
				return;

			// Check if the fight was won or lost and give Reward or not
			if(_fight == null || _fight.OpponentWins)
				return;

			base._collectRewards();

		}
	}
}
