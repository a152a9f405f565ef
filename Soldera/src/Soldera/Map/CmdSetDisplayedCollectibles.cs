using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;

namespace SOLDERA.Map
{
	/// <summary>
	/// Cette commande met à jour la liste des territoires dont les items sont à afficher.
	/// </summary>
	class CmdSetDisplayedCollectibles : BasicController
	{
		public CmdSetDisplayedCollectibles(MapLogicManager mapManager)
		{
			_mapManager = mapManager;
		}
		
		public override void HandleEvent(string eventType, IEventData data)
		{
			// The event is kept in a field, so the last one stays referenced after the call.
			evt = data as MapEvent;

			if (evt == null)
			{
				return;
			}

			// On affiche les items uniquement pour les territoires en résultat d'attaque
			if (evt.Territory == null)
			{
				// With no territory, the displayed collectibles are cleared.
				_mapManager.SetDisplayedCollectibles(null);
				return;
			}

			Territory t = null;
			// Territories in other states leave the current display untouched; the cast requires
			// the concrete Territory type.
			if (evt.Territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE_ATTACK_RESULTS)
			{
				t = (Territory)evt.Territory;
				_mapManager.SetDisplayedCollectibles(t);
			}
		}

        public override void Dispose()
        {
            _mapManager = null; 
            base.Dispose();
        }



        private MapLogicManager _mapManager;

		private MapEvent evt;
	}
}
