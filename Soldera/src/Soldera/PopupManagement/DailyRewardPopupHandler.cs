/*
 * Shows the daily rewards popup for the last ended playing day, but only when a finished day is
 * waiting to be collected. Open replaces any open popup and listens for
 * EVT_PLAYING_DAY_IP_COLLECTED, which routes to Close. Collect is triggered from the popup's own
 * data. Close hides the popup, removes the listener and goes back through the popup manager. The
 * plugin reference is cached lazily and dropped on Dispose.
 */
using UnityEngine;
using SOLDERA.UI;
using Com.NordeVo.Core;
using Influence;

namespace Soldera.PopupManagement
{
internal class DailyRewardPopupHandler : GenericPopupHandler, IPopup
{
	private	SOLDERA.UI.PopupDailyRewards popupDailyRewards;
	private	PhylactereUI phylactere;

	private	Com.NordeVo.Core.Plugin __plugin = null;
	/// <summary>
	/// Caches Plugin.Instance on the first non-null read. Dispose clears the cache.
	/// </summary>
	private	Com.NordeVo.Core.Plugin _plugin
	{
		get
		{
			if(null != __plugin)
				return __plugin;
			return __plugin = Com.NordeVo.Core.Plugin.Instance;
		}
	}

	private	IPlayingDayProvider _influenceProvider
	{
		get {
			if(_plugin == null) { return null; }
			return _plugin.GetGameActor<IPlayingDayProvider>(); } }

	public DailyRewardPopupHandler(SceneManagerPopupManager manager, Com.NordeVo.Core.Event.IEventDispatcher frontDispatcher) : base(manager, frontDispatcher) { }
	
	public	void	Open()
	{
		// Opening does nothing when no finished day is collectable.
		if(!_influenceProvider.HasCollectableFinishedDayToProcess)
			return;
		IPlayingDay endedDay = _influenceProvider.EndedDay;

		if(popupDailyRewards != null)
		{
			popupDailyRewards.Hide();
			popupDailyRewards = null;
		}
		if(popupDailyRewards == null)
		{
			// Subscribed each time a popup is created. Close and Dispose remove it.
			_influenceProvider.AddEventListener("EVT_PLAYING_DAY_IP_COLLECTED", Close);
			popupDailyRewards = SOLDERA.UI.PopupManager.GetInstance().CreatePopupDailyRewards(endedDay);
			popupDailyRewards.OnCollect = OnTouch;
		}
	}
	
	public	void	OnTouch(SOLDERA.UI.Popup popup)
	{
		// Expects the popup's data to be an IPlayingDay and collects that day.
		IPlayingDay cur = (IPlayingDay)popup.GetData();
		cur.Collect();
	}

	public	void	Close()
	{
		if(popupDailyRewards != null) popupDailyRewards.Hide();
		if(phylactere != null) phylactere.Dismiss();
		popupDailyRewards = null;
		phylactere = null;
		if(_influenceProvider != null)
			_influenceProvider.RemoveEventListener("EVT_PLAYING_DAY_IP_COLLECTED", Close);

		GoBack();
	}

	public	void	Dispose()
	{
		popupDailyRewards = null;
		phylactere = null;

		IPlayingDayProvider influenceProvider = _influenceProvider;
		if(influenceProvider != null)
		{
			influenceProvider.RemoveEventListener("EVT_PLAYING_DAY_IP_COLLECTED", Close);
		}
		__plugin = null;
	}
}
}
