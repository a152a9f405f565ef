/*
 * Applies an army to a map territory, either locally or after a server call, and reports the
 * outcome to the listener in the triggering event. HandleEvent finds the territory by id or falls
 * back to the selected one. It accepts only hostile zones and owned buildings, and refuses while
 * another request is pending. Hostile zones, and events marked NO, skip the server and are applied
 * at once. Otherwise a building-troops call is queued; its answer, matched by action id, leads
 * either to the same local apply or to ERROR_CANT_REACH_SERVER.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Fight;
using HQ;
using SOLDERA.Map;
using Territory = SOLDERA.Map.Territory;

namespace Troops
{
	public class CmdTroopSetArmyOnTerritory : BasicController, ICallActionHandler
	{
		private ICallsMaker _callsMaker;

		private IMapLogicManager _mapManager;

		private Territory _territory;

		private TroopEventToController _evt;

		private CallActionIn _cai;

		public CmdTroopSetArmyOnTerritory(ICallsMaker callsMaker, IMapLogicManager mapManager, IEventDispatcher frontDispatcher)
		{
			_callsMaker = callsMaker;
			_mapManager = mapManager;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			if (data == null || !(data is TroopEventToController))
			{
				return;
			}
			TroopEventToController troopEventToController = (TroopEventToController)data;
			// A negative TerritoryId means none was named, so the selected territory is used
			// instead.
			ITerritory territory = ((troopEventToController.TerritoryId < 0) ? null : _mapManager.GetTerritoryMutable(troopEventToController.TerritoryId, false));
			if (territory == null)
			{
				territory = ((ITerritoriesProvider)_mapManager).SelectedTerritory;
			}
			if (territory == null || _territory != null)
			{
				if (troopEventToController.Listener != null)
				{
					troopEventToController.Listener.OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.ERROR_GENERIC);
				}
				return;
			}
			// Only hostile zones and owned buildings can take an army; for example, a territory in
			// any other state gets ERROR_TERRITORY_STATE.
			if (territory.TerritoryStateType != TerritoryStateType.HOSTILE_ZONE && territory.TerritoryStateType != TerritoryStateType.BUILDING_OWNED)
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
			// The cast requires every territory returned by the map manager to be a concrete
			// Territory.
			_territory = (Territory)territory;
			// Example: a BUILDING_OWNED territory with ShouldCallServer left at UNDEFINED or set
			// to YES goes to the server; only NO, or a hostile zone, skips it.
			if (_territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE || _evt.ShouldCallServer == TroopEventToController.CallServer.NO)
			{
				_onCallSuccess();
			}
			else
			{
				_cai = _callsMaker.AddCallAction(CallActionsUtility.Instance.BuildSetBuildingTroops(_territory.TerritoryId, _evt.Army), this);
			}
		}

		private void _onCallSuccess()
		{
			// State is taken and cleared before applying, so the controller is free for the next
			// request even if the apply fails.
			Territory territory = _territory;
			_territory = null;
			TroopEventToController evt = _evt;
			_evt = null;
			// The army is stored on the territory only through the map manager; a false return is
			// reported to the listener as ERROR_GENERIC.
			if (!_mapManager.SetTroopsOnTerritory(evt.Army, territory, -1L))
			{
				if (evt.Listener != null)
				{
					evt.Listener.OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.ERROR_GENERIC);
				}
			}
			else if (evt.Listener != null)
			{
				evt.Listener.OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult.SUCCESS);
			}
		}

		/// <summary>
		/// Matches an answer to the pending call by action id; with nothing pending, every answer
		/// is ignored.
		/// </summary>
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
				_territory = null;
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
			_cai = null;
			if (_territory == null)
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
			_mapManager = null;
			_callsMaker = null;
			_territory = null;
			_evt = null;
			base.Dispose();
		}
	}
}
