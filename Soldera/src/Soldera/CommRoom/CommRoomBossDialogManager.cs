/*
 * Dialog manager for boss scenes. It adds three entry kinds to the base queue: a host line, a boss
 * line and a bubble dismissal, each handled in processDialogData. When a boss-killed flow is set,
 * it shows the boss-killed panel with the strong-currency reward of the boss's territory. When the
 * dialog stops, it hides that panel again.
 */
using Com.NordeVo.Core;
using Soldera.CommRoom;
using Com.NordeVo.Core.Event;
using UnityEngine;
using SOLDERA.UI;
using SOLDERA.Map;
using Com.NordeVo.Localization;
using Boss;
using SOLDERA.Map.Sprite;

namespace Soldera.CommRoom
{
	public class CommRoomBossDialogManager : CommRoomDialogManager
	{
		protected const string DIALOG_DATA_TYPE_BOSS_FLOW_HOST = "DIALOG_DATA_TYPE_BOSS_FLOW_HOST";
		protected const string DIALOG_DATA_TYPE_BOSS_FLOW_BOSS = "DIALOG_DATA_TYPE_BOSS_FLOW_BOSS";
		protected const string DIALOG_DATA_TYPE_BOSS_FLOW_CLOSE = "DIALOG_DATA_TYPE_BOSS_FLOW_CLOSE";

		private IMapLogicProvider _mapLogic;

		public CommRoomBossDialogManager (BossBubbleManager comicBubbleManager, ILocalizer localiser) : base(comicBubbleManager, localiser)
		{
		}

		private IMapLogicProvider mapLogic {
			get {
				if(_mapLogic == null) {
					_mapLogic = Plugin.Instance.GetGameActor<IMapLogicProvider>();
				}
				return _mapLogic;
			}
		}
		
		
		/// <summary>
		/// SetDialogFlow calls this after StartDialogs has already run the queue up to its first
		/// break. The panel is shown only when boss data exists. The reward falls back to 0 when
		/// the territory or its rewards are missing.
		/// </summary>
		protected override void initDialogFlow(CommRoomDialogFlow dialogFlow)
		{
			if(dialogFlow is CommRoomBossKilledDialogFlow) {
				Troops.IZombieBossData bossData = _bossProvider.CurrentBossData;
				long territoryId = _bossProvider.CurrentBossTerritoryId;
				ITerritory territory = mapLogic.GetTerritory(territoryId);
				
				((BossBubbleManager)phylactereManager).commRoomBossUI.ShowBossKilledInfo(
					bossData != null,
					territory != null && territory.Rewards != null?territory.Rewards.GetItemValue(Shop.CurrencyType.STRONG_CURRENCY):0,
					10
					);
			}
		}
		
		private Plugin __plugin;
		protected Plugin _plugin {
			get {
				if(null != __plugin) return __plugin;
				return __plugin = Plugin.Instance;
			}
		}

		private IZombieBossProvider __bossProvider;
		protected IZombieBossProvider _bossProvider {
			get {
				if(__bossProvider != null) return __bossProvider;
				return __bossProvider = _plugin.GetGameActor<IZombieBossProvider>();
			}
		}

		/// <summary>
		/// Like every enqueue method, this one works only before StartDialogs; once the dialog has
		/// started, the call is ignored.
		/// </summary>
		public void SetHostDialog(string text, DialogTransition transition = DialogTransition.None)
		{
			if(DialogStarted) return;
			
			dialogData.Enqueue(new DialogData(DIALOG_DATA_TYPE_BOSS_FLOW_HOST, text, transition));
		}
		
		public void SetBossDialog(string text, float delay = 0)
		{
			if(DialogStarted) return;
			
			DialogData data = new DialogData(DIALOG_DATA_TYPE_BOSS_FLOW_BOSS, text, DialogTransition.None);
			data.delay = delay;
			
			dialogData.Enqueue(data);
		}
		
		/// <summary>
		/// The text field carries the bubble key, such as "Host" or "Boss", which processClose
		/// hands to Dismiss.
		/// </summary>
		public void CloseDialog(string character)
		{
			if(DialogStarted) return;
			
			dialogData.Enqueue(new DialogData(DIALOG_DATA_TYPE_BOSS_FLOW_CLOSE, character.ToString(), DialogTransition.None));
		}
		
		/// <summary>
		/// The keys "Host" and "Boss" must match the ones processHost, processBoss and CloseDialog
		/// use for the bubbles.
		/// </summary>
		protected override void start()
		{
			((BossBubbleManager)phylactereManager).SetPivot("Host", PhylactereUI_DialogBase.Pivot.Top);
			((BossBubbleManager)phylactereManager).SetPivot("Boss", PhylactereUI_DialogBase.Pivot.Top);
		}
		
		/// <summary>
		/// Passing false resets the panel's stored count to -1 and shrinks the panel before
		/// deactivating it.
		/// </summary>
		protected override void stop()
		{
			((BossBubbleManager)phylactereManager).commRoomBossUI.ShowBossKilledInfo(false, -1, 0);
		}
		
		/// <summary>
		/// Returning true tells goToNextBreak that the entry was handled here. Returning false lets
		/// the base class try its own entry types.
		/// </summary>
		protected override bool processDialogData(DialogData current)
		{
			if(current.type == DIALOG_DATA_TYPE_BOSS_FLOW_HOST) {
				processDelayed(processHost, current);
			}
			else if(current.type == DIALOG_DATA_TYPE_BOSS_FLOW_BOSS) {
				processDelayed(processBoss, current);
			}
			else if(current.type == DIALOG_DATA_TYPE_BOSS_FLOW_CLOSE) {
				processDelayed(processClose, current);
			}
			else {
				return false;
			}
			return true;
		}
		
		private void processHost(DialogData current)
		{
			// Any transition other than None animates the text change, and only Appear also passes
			// true as the last argument.
			phylactereManager.RefreshText("Host", current.text, current.transition != DialogTransition.None, current.transition == DialogTransition.Appear);
		}
		
		private void processBoss(DialogData current)
		{
			phylactereManager.RefreshText("Boss", current.text, current.transition != DialogTransition.None, current.transition == DialogTransition.Appear);
		}
		
		private void processClose(DialogData current)
		{
			phylactereManager.Dismiss(current.text);
		}
	}
}
