/*
 * Shows a live countdown for the starter pack offer and opens the starter pack popup when touched.
 * Awake caches the plugin, the map UI and the "Time" label. Load must run after Awake: it
 * subscribes OnUpdateCountdown to the shop's starter pack countdown once per second and paints the
 * label straight away. The managers are fetched lazily from the plugin on first use. OnDestroy
 * hides any open popup and unsubscribes the tick listener.
 */
using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;

using SOLDERA.Utility;
using SOLDERA.Timer;
using Shop;
using SOLDERA.UI;
using SOLDERA.Map.UI;
using SOLDERA.Map.Managers;

public class Pack : MonoBehaviour
{
	private Plugin plugin;

	private UILabel timeText;
	
	private PopupStarterPack popup;

	private MapUI mapUI;
	
    // Managers
    public IDateProvider __dateProvider;
    /// <summary>
    /// Each provider getter looks the service up through plugin on first access and caches it in
    /// its backing field, so plugin must already be set by Awake. A null lookup is retried on the
    /// next access.
    /// </summary>
    private IDateProvider _dateProvider
    {
        get
        {
            if (__dateProvider != null) { return __dateProvider; }
            return __dateProvider = plugin.GetGameActor<IDateProvider>();
        }
    }

    public ICountdownProvider __countdownProvider;
    private ICountdownProvider _countdownProvider
    {
        get
        {
            if (__countdownProvider != null) { return __countdownProvider; }
            return __countdownProvider = plugin.GetGameActor<ICountdownProvider>();
        }
    }

    private IShopManager __shopManager;
    private IShopManager _shopManager
    {
        get
        {
            if (__shopManager != null) { return __shopManager; }
            return __shopManager = plugin.GetGameActor<IShopManager>();
        }
    }

    private IEventDispatcher __frontDispatcher;
    private IEventDispatcher _frontDispatcher
    {
        get
        {
            if (__frontDispatcher != null) { return __frontDispatcher; }
            return __frontDispatcher = plugin.FrontDispatcher;
        }
    }

    private void Awake()
    {
        plugin = Plugin.Instance;

        mapUI = MapManagerProvider.MapUIManager;

        timeText = transform.FindChild("Time").GetComponentInChildren<UILabel>();
        // Stays blank until Load paints the first countdown value.
        timeText.text = string.Empty;
    }

    private void OnUpdateCountdown(Countdown countdown)
    {
        // Only whole seconds are shown: a remaining 90.7 s is cut to 90 before formatting.
        System.TimeSpan time2 = DateUtils.GetSecondsToTimeSpan((int)(countdown.GetTimeSpanToEnd().TotalSeconds));
        timeText.text = _dateProvider.GetTimeSpanToLocalizedString(time2).ToString();
    }

    public void Load()
    {
		if(_shopManager.StarterPack != null && _shopManager.StarterPack.StarterPackCountdown != null)
		{
			_shopManager.StarterPack.StarterPackCountdown.AddTickListener(this.OnUpdateCountdown, TickInterval.SECOND_1);
			OnUpdateCountdown(_shopManager.StarterPack.StarterPackCountdown);
		}
    }
	
	public void OnEnable()
	{
		mapUI = MapManagerProvider.MapUIManager;
	}

    public void OnTouch()
    {
        // Touches are ignored while the map UI exists and is disabled. With no map UI the popup
        // still opens.
        if(mapUI != null && !mapUI.EnableMapUI)
        {
            return;
        }

        UIContextualHintHeader.Hide();
        this.popup = PopupManager.GetInstance().CreatePopupStarterPack();
        this.popup.OnBuy = this.OnTouchBuyStarterPack;
    }

    public void OnTouchBuyStarterPack(Popup popup)
    {
        _frontDispatcher.DispatchEvent("EVT_CTR_SHOP_BUY_STARTER_PACK");
    }

    private void OnDestroy()
    {
		mapUI = null;
		if(this.popup != null) { this.popup.Hide(); this.popup = null; }
        // The countdown is looked up again instead of being stored, so the listener is removed
        // from whichever countdown the shop holds now.
        if (_shopManager != null && _shopManager.StarterPack != null && _shopManager.StarterPack.StarterPackCountdown != null)
        {
            _shopManager.StarterPack.StarterPackCountdown.RemoveTickListener(this.OnUpdateCountdown);
        }
    }
}
