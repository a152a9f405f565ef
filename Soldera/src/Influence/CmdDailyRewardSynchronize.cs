/*
 * Async command that runs when an ended day exists but its rewards are not yet known. It asks
 * PlayingDayManager to fetch them and waits for its COMPLETE or ERROR event before reporting
 * success or failure. Otherwise it succeeds at once.
 */
using Com.NordeVo.Core;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Error;

namespace Influence
{
	public class CmdDailyRewardSynchronize : BasicCommandAsync
	{
		private Plugin _plugin;
		
		private PlayingDayManager _mInfluence
		{ get { return _plugin.GetGameActor<PlayingDayManager>(); } }
		
		private Leaderboard.Grade.GradeManager _mGrade
		{ get { return _plugin.GetGameActor<Leaderboard.Grade.GradeManager>(); } }
		
		public CmdDailyRewardSynchronize(Plugin plugin)
			: base(3, 2)
		{
			_plugin = plugin;
		}
		
		protected override void _process(string eventType, IEventData data)
		{
			// ForceLoadReward is called only when the first two checks pass. It returns false when
			// no request was issued, and then the command completes immediately.
			if(!_mInfluence.HasCollectableFinishedDayToProcess
			   && _mInfluence.HasFinishedDay
			   && _mInfluence.ForceLoadReward())
			{
				_mInfluence.AddEventListener(BasicEventTypes.ERROR, onInfluenceLoadResult);
				_mInfluence.AddEventListener(BasicEventTypes.COMPLETE, onInfluenceLoadResult);
			}
			else
			{
				_setProcessSuccess(null);
				return;
			}
		}
		
		private void onInfluenceLoadResult(string eventType, IEventData data)
		{
			// Both listeners are removed first, so a single result finishes the command only once.
			_mInfluence.RemoveEventListener(BasicEventTypes.ERROR, onInfluenceLoadResult);
			_mInfluence.RemoveEventListener(BasicEventTypes.COMPLETE, onInfluenceLoadResult);
			
			if(eventType == BasicEventTypes.ERROR)
			{
				// The error payload is forwarded only when it is an ErrorEvent; otherwise the
				// failure carries null.
				_setProcessFailure((null != data && data is ErrorEvent)?((ErrorEvent)data).Error:null);
				return;
			}
			
			// [101005] Forcer loadData du grade si pas chargé
			if(_mInfluence.HasCollectableFinishedDayToProcess && _mGrade.IsInvalid)
			{
				// Ouvrir CmdDailyRewardSynchronize bloque un CmdCompleteLeaderboard
				_mGrade.RefreshData();
			}
			
			_setProcessSuccess(data);
		}
		
		public override void Dispose ()
		{
			if(null != _mInfluence)
			{
				_mInfluence.RemoveEventListener(BasicEventTypes.ERROR, onInfluenceLoadResult);
				_mInfluence.RemoveEventListener(BasicEventTypes.COMPLETE, onInfluenceLoadResult);
			}
			base.Dispose ();
		}
	}
}
