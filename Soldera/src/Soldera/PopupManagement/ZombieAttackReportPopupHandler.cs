/*
 * Shows a report popup for the last applied zombie attack report. Open logs an error and stops if
 * no unseen applied report exists, and replaces any popup already open. Applying the report from
 * the popup closes it and goes back through the popup manager. The plugin and provider references
 * are cached lazily and dropped on Dispose.
 */
using UnityEngine;
using ZombieAttacks;
using SOLDERA.UI;
using Com.NordeVo.Core;

namespace Soldera.PopupManagement
{
	internal class ZombieAttackReportPopupHandler : GenericPopupHandler, IPopup
	{

		private PopupZombieAttackReport popupReport;
		Com.NordeVo.Core.Plugin __plugin = null;
		Com.NordeVo.Core.Plugin _plugin
		{
			get
			{
				if (null != __plugin)
					return __plugin;
				return __plugin = Com.NordeVo.Core.Plugin.Instance;
			}
		}

		private IZombieAttackAggregator __zombieAttackProvider;
		private IZombieAttackAggregator _zombieAttackProvider
		{
			get
			{
				if (__zombieAttackProvider != null)
				{
					return __zombieAttackProvider;
				}
				// Looks up the IZombieAttackGlobalManager game actor and stores it as an
				// IZombieAttackAggregator. The result is cached until Dispose.
				return __zombieAttackProvider = _plugin.GetGameActor<IZombieAttackGlobalManager>();
			}
		}

		public ZombieAttackReportPopupHandler(SceneManagerPopupManager manager, Com.NordeVo.Core.Event.IEventDispatcher frontDispatcher) : base(manager, frontDispatcher) { }

		public void Open()
		{
			if(_zombieAttackProvider.HasUnseenAppliedReport == false)
			{
				UnityEngine.Debug.LogError("no report to seen ! BLOCKED");
				return;
			}
			IZombieAttackReport report = _zombieAttackProvider.LastAppliedReport;

			if (popupReport != null)
			{
				popupReport.Hide();
				popupReport = null;
			}
			if (popupReport == null)
			{
				popupReport = SOLDERA.UI.PopupManager.GetInstance().CreatePopupZombieAttackReport(report);
				popupReport.OnApplyReport = OnTouch;
			}
		}
		
		public void OnTouch(SOLDERA.UI.Popup popup)
		{
			// Applying the report only closes the popup.
			this.Close();
		}
		public void Close()
		{
			if (popupReport != null) popupReport.Hide();

			popupReport = null;

			GoBack();
		}

		public void Dispose()
		{
			popupReport = null;
			
			__zombieAttackProvider = null;
			__plugin = null;
		}
	}
}
