/*
 * Scripts the comm room scene after a boss kill. It first registers listeners that switch the
 * screen, show the boss as normal or killed, and return to the map. It then queues the script:
 * refresh the screen, show the host's killed message, show the normal boss, then the killed boss 3
 * seconds later, switch the button label to finish, and wait for continue. After continue, it goes
 * back to the map. Without boss data, only the return to the map is queued.
 */
using Com.NordeVo.Core.Event;
using UnityEngine;
using SOLDERA.Map.Sprite;
using Troops;
using Boss;
using SOLDERA.Map;

namespace Soldera.CommRoom
{
	public class CommRoomBossKilledDialogFlow : CommRoomBossDialogFlow
	{
		public CommRoomBossKilledDialogFlow (CommRoomBossDialogManager dialogManager): base(dialogManager)
		{

		}

		public override void SetBossDialog ()
		{
			// Listeners are added before any entry is queued, because SetDialogFlow has just
			// removed all listeners and StartDialogs dispatches events right after this method
			// returns.
			dialogManager.AddEventListener(
				BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_SCREEN,
				new EventListener(commRoom.ShowBossScreen)
			);

			dialogManager.AddEventListener(
				BossDialogEvent.EVT_BOSS_DIALOG_GOTO_MAP,
				new EventListener(
					delegate() {
						// The controller is captured before the scene change, and the callback
						// runs after GoToCurrentScene has finished, so the results popup opens
						// only if a controller existed beforehand.
						MapController mapController = MapController.Instance;
                        sceneManager.GoToCurrentScene(delegate() 
							{
								if(mapController != null)
								{
									mapController.FlowUIManager.CreatePopupFightResults(mapLogicProvider.GetTerritory(bossProvider.CurrentBossTerritoryId));
								}
							});
					}
				)
			);

			dialogManager.AddEventListener(
				BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_NORMAL,
				new EventListener(
					delegate
					{ 
						if(bossProvider != null && bossProvider.CurrentBossData != null)
						{
							commRoom.SetBoss(bossProvider.CurrentBossData.BossIndex, BossSceneManager.BossStatus.Normal);
							commRoom.ShowBoss();
						}
					}
				)
			);

			dialogManager.AddEventListener(
				BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_KILLED,
				new EventListener(
					delegate
					{ 
						if(bossProvider != null && bossProvider.CurrentBossData != null)
						{
							commRoom.SetBoss(bossProvider.CurrentBossData.BossIndex, BossSceneManager.BossStatus.Killed);
							commRoom.ShowBoss();
						}
					}
				)
			);

			bossData = bossProvider.CurrentBossData;

			if(bossData == null) {
				// Go to map early if no boss provided (avoid null reference)
				bossDialogManager.SetEvent(
					BossDialogEvent.EVT_BOSS_DIALOG_GOTO_MAP
				);
				return;
			}

			// Comm Room scene is refreshed
			bossDialogManager.SetEvent(
				BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_SCREEN
			);
			
			// "SC Obtained"
			bossDialogManager.SetHostDialog(
				bossData.GetLadyMessage(BossLadyMessageType.KILLED), DialogTransition.Appear
			);
			
			// Set boss as normal baddie
			bossDialogManager.SetEvent(
				BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_NORMAL
			);
			
			// +X and died baddie
			bossDialogManager.SetEvent(
				BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_KILLED, 3f
			);
			
			bossDialogManager.ChangeContinueLabel(
				dialogManager.FINISH_LABEL
			);
			
			// The queue stops here until the player presses continue.
			bossDialogManager.SetContinue();

			// Processed after the continue press. The queue is then empty, so the dialog ends
			// right after this event is dispatched.
			bossDialogManager.SetEvent(
				BossDialogEvent.EVT_BOSS_DIALOG_GOTO_MAP
			);
		}
	}
}
