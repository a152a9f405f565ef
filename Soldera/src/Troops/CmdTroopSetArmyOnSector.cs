/*
 * Sends a server request that places an army on a map sector, then reports the outcome to the
 * listener carried by the triggering event. HandleEvent finds the sector by id, or else uses the
 * selected one. It rejects the request with an error result if another request is still pending or
 * the sector cannot be fought on. Otherwise it stores the event, the sector and the queued call.
 * The call maker later answers through OnCallActionResult or OnCallActionError, which match the
 * answer by action id, clear the stored state and notify the listener; on success the sector's
 * full details are requested again.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Fight;
using HQ;
using SOLDERA.Map;

namespace Troops
{
	public class CmdTroopSetArmyOnSector : BasicController, ICallActionHandler
	{
		private ICallsMaker _callsMaker;

		private ISectorManager _sectorManager;

		/// <summary>
		/// Set while a request is in flight; while it is non-null, HandleEvent refuses new requests
		/// with ERROR_GENERIC.
		/// </summary>
		private ISector _sector;

		private TroopEventToController _evt;

		/// <summary>
		/// The queued call; its action_id is how answers from the call maker are matched to this
		/// controller.
		/// </summary>
		private CallActionIn _cai;

		public CmdTroopSetArmyOnSector(ICallsMaker callsMaker, ISectorManager sectorManager, IEventDispatcher frontDispatcher, ILocalizer localizer)
		{
			_callsMaker = callsMaker;
			_sectorManager = sectorManager;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			if (data == null || !(data is TroopEventToController))
			{
				return;
			}
			TroopEventToController troopEventToController = (TroopEventToController)data;
			// A negative SectorId means no sector was named, so the selected sector is used
			// instead.
			ISector sector = ((troopEventToController.SectorId < 0) ? null : _sectorManager.GetSectorMutable(troopEventToController.SectorId, true));
			if (sector == null)
			{
				sector = ((ISectorProvider)_sectorManager).SelectedSector;
			}
			if (sector == null || _sector != null)
			{
				if (troopEventToController.Listener != null)
				{
					troopEventToController.Listener.OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.ERROR_GENERIC);
				}
				return;
			}
			// This check runs after the busy check, so a busy controller reports ERROR_GENERIC
			// even for a sector that cannot fight.
			if (!sector.CanMyFactionFight)
			{
				if (troopEventToController.Listener != null)
				{
					troopEventToController.Listener.OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.ERROR_TERRITORY_STATE);
				}
				return;
			}
			if (_cai != null)
			{
				if (troopEventToController.Listener != null)
				{
					troopEventToController.Listener.OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.ERROR_GENERIC);
				}
				return;
			}
			_evt = troopEventToController;
			_sector = sector;
			_cai = _callsMaker.AddCallAction(CallActionsUtility.Instance.BuildSetTroopArmyOnSector(_sector.SectorId, _evt.Army, _evt.ArmyOld, _evt.aboveFactionTag, _evt.aboveFactionSoldiersCount, _evt.underFactionTag, _evt.underFactionSoldiersCount), this);
		}

		/// <summary>
		/// The stored state is cleared before the listener is notified, so a listener that starts a
		/// new request from its callback is not rejected as busy.
		/// </summary>
		private void _onCallSuccess()
		{
			ISector sector = _sector;
			_sector = null;
			TroopEventToController evt = _evt;
			_evt = null;
			if (evt.Listener != null)
			{
				evt.Listener.OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.SUCCESS);
			}
			if (sector != null)
			{
				_sectorManager.RequestFullDetailsForSector(sector.SectorId, true);
			}
		}

		private bool _isCallAnswerForMe(CallActionOut answer)
		{
			if (_cai == null)
			{
				return false;
			}
			if (answer == null)
			{
				return false;
			}
			// Answers for other calls share this handler path, so only the pending call's action
			// id counts as ours.
			if (answer.action_id != _cai.action_id)
			{
				return false;
			}
			return true;
		}

		public void OnCallActionError(CallActionOut result)
		{
			if (_isCallAnswerForMe(result))
			{
				// Any failure of the matching call reaches the listener as ERROR_CANT_REACH_SERVER
				// and frees the controller for a new request.
				_sector = null;
				TroopEventToController evt = _evt;
				_evt = null;
				_cai = null;
				if (evt.Listener != null)
				{
					evt.Listener.OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.ERROR_CANT_REACH_SERVER);
				}
			}
		}

		public void OnCallActionResult(CallActionOut result)
		{
			if (!_isCallAnswerForMe(result))
			{
				return;
			}
			// Cleared first so the pending slot is free whichever branch follows.
			_cai = null;
			if (_sector == null)
			{
				OnCallActionError(result);
			}
			else
			{
				_onCallSuccess();
			}
		}

		public override void Dispose()
		{
			_sectorManager = null;
			_callsMaker = null;
			_sector = null;
			_evt = null;
			base.Dispose();
		}
	}
}
