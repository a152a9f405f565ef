using System.Collections.Generic;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Error;
using Soldera.CommRoom;
using SOLDERA.Map;
using SOLDERA.UI;
using SOLDERA.Utility;
using Troops;

namespace ZombieAttacks
{
	public class CmdApplyZombieAttackReport : BasicController
	{
		private MapLogicManager mapLogic;
		private ZombieAttackManager manager;
		private ZombieNestManager nestManager;
		private Shop.ITransactionProvider transactions;

		public CmdApplyZombieAttackReport(ZombieAttackManager i_manager, ZombieNestManager i_nestManager, MapLogicManager i_mapLogic, Shop.ITransactionProvider i_transactions, IEventDispatcher i_frontDispatcher)
		{
			transactions = i_transactions;
			manager = i_manager;
			nestManager = i_nestManager;
			mapLogic = i_mapLogic;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			if(!manager.HasReportToProcess) return;

			IZombieAttackReport zar = manager.Report;

			// The report and its merged attack may both be absent even when a report is flagged;
			// nothing is applied then.
			if(zar == null) return;

			IZombieAttack zap = zar.Merged;

			if(zap == null) return;

			// retire des bâtiments le prix maintenance des constructions pendant le temps de l'attaque
			transactions.ExecuteTransactionAndGetRemainder(zap.LostResources.Multiply(-1), true);

			//Eliminé du jeu les armées encore sur la carte
			{
				TroopArmy army;
				long territoryId;
				long currentTime;
				Territory territory;
				
				int totalClicks = zar.TotalAttacksCount;
				int currentAttackIndex = 0;
				IEnumerator<IZombieAttack> attacks = zar.Attacks;
				while(attacks.MoveNext())
				{
					IZombieAttack zombieAttack = attacks.Current;
					currentTime = zombieAttack.AttackDateTimestampUtc;

					foreach(KeyValuePair<long, TroopArmy> entry in zombieAttack.Armies)
					{
						territoryId = entry.Key;
						army = entry.Value;

						territory = mapLogic.GetTerritoryMutable(territoryId);
						if(territory == null) continue;
						// Only territories that are currently owned buildings take troops; missing
						// or other tiles are skipped.
						if(territory.TerritoryStateType != TerritoryStateType.BUILDING_OWNED) continue;

						//Applique les troupes aux batiments possedes
						mapLogic.SetTroopsOnBuildingOwned(army, (BuildingOwned)territory.BuildingOwned, currentTime);

						//Nettoye les armées survivante sur la cases
						if(currentAttackIndex == (totalClicks-1)) mapLogic.SetTroopsOnTerritory(army, territory, currentTime);
					}

					currentAttackIndex++;
				}
			}

			//On nettoy les cases perdue
			mapLogic.FlushLostTerritories();

			foreach(KeyValuePair<long, int> entry in zap.LostTerritories.IdsAndInfluence)
			{
				long territoryId = entry.Key;
				mapLogic.SetLostTerritory(territoryId);
			}

			// Recalcul des zones
			if(zar.WaveAttacksCount > 0) mapLogic.ResetZombieZones();

			// on informe ceux qui veulent savoir qu'un rapport a été appliqué
			zar.DispatchEvent(ZombieAttackEvent.EVT_ZOMBIE_ATTACK_REPORT_WAS_APPLIED);


			// On sort de l'app front pour un changement de scène à cause de la destruction de l'objet
			if(CommRoom.instance.inCommRoom)
			{
				CommRoom.instance.AddEventListener(CommRoomEvent.EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE, ondidGoToCurrentScene);

				// va dans l'app principale
				SceneManager.Instance.GoToCurrentScene();
			}
			else {

				ondidGoToCurrentScene();

			}

		}

		private void ondidGoToCurrentScene()
		{
			// Removed at the start so a later scene change does not repeat the cleanup; harmless
			// when no listener was added.
			CommRoom.instance.RemoveEventListener(CommRoomEvent.EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE, ondidGoToCurrentScene);

			IEnumerator<long> lastDestroyedNestIds = nestManager.LastDestroyedNestIds;
			while (lastDestroyedNestIds.MoveNext())
			{
				Territory nestTerritory = mapLogic.GetTerritoryMutable(lastDestroyedNestIds.Current);

				if (nestTerritory.Enemy != null && nestTerritory.Enemy.EnemyType == EnemyType.ZOMBIE_NEST)
				{
					// On supprime la zone existant sur le territoire du nid de zombies
					mapLogic.ResetNestZone(nestTerritory);
				}
			}

			// Ids are cleared after use so the same destroyed nests are not reset on the next
			// report.
			nestManager.ClearLastDestroyedNestIds();

			mapLogic.RefreshAllZones();
		}

		public override void Dispose ()
		{
			mapLogic = null;
			manager = null;
			nestManager = null;
			transactions = null;
			base.Dispose();
		}
	}
}
