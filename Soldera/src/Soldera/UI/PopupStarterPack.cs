/*
 * Presents the shop manager's starter pack: its rewards, discounted and regular price, discount
 * percentage and a live availability countdown. Awake caches the plugin, localizer and widgets and
 * subscribes to pending-list changes. Load then fills every text and subscribes to the countdown.
 * A pending-list change closes the popup once the pack is bought, or swaps the buy controls for a
 * "verifying" overlay while a receipt exists. Buy taps only invoke the OnBuy callback, and
 * ShowLoader and HideLoader manage a busy popup for the owner.
 */
namespace SOLDERA.UI
{
	using System;
	using UnityEngine;
	using SOLDERA.Utility;
	
	using Com.NordeVo.Core;
	using Com.NordeVo.Core.Event;
	using Com.NordeVo.Localization;
	
	using Shop;
	using SOLDERA.Timer;


	public class PopupStarterPack : PopupBasic
	{
		public delegate void					CollectCallback(Popup popup);
		
		/// <summary>
		/// Set in Awake; the _shopManager and _dateProvider getters go through it, so they cannot
		/// be used before Awake.
		/// </summary>
		private Plugin							plugin = null;

		private UILabel							labelTitle			= null;
		
		private UILabel							labelSC			= null;
		private UILabel							labelScout			= null;
		private UILabel							labelPass			= null;
		private UILabel							labelPassExplanation	= null;

		/// <summary>
		/// These two labels are not looked up in Awake, so they must be assigned before Load runs.
		/// </summary>
		public UILabel 							discountLabel		= null;
		public UILabel 							realValueLabel		= null;

		private Transform						interactionTransform = null;
		private Transform						buyButtonTransform	= null;
		
		private UILabel 						buyLabel			= null;
		private UILabel 						priceLabel			= null;

		private UILabel 						availableLabel		= null;
		
		private UILabel 						timer				= null;
		
		/// <summary>
		/// Non-null exactly while a busy popup created by ShowLoader is open.
		/// </summary>
		PopupBusy								popupBusy			= null;


		private Transform						pendingTransform	= null;
		private UILabel							pendingMessageLabel	= null;

		private AnimatedGlowComponent			glow				= null;
		
		public CollectCallback					OnBuy;
		
		/// <summary>
		/// Resolved eagerly in Awake, unlike the lazily cached manager and date provider.
		/// </summary>
		private ILocalizer				_localizer = null;
		private IShopManager 			__shopManager = null;
		private IShopManager 			_shopManager
		{ 
			get
			{
				if(__shopManager != null)
				{
					return __shopManager;
				}
				return __shopManager = plugin.GetGameActor<IShopManager>();
			}
		}
		public IDateProvider __dateProvider = null;
		private IDateProvider _dateProvider
		{
			get
			{
				if (__dateProvider != null)
				{
					return __dateProvider;
				}
				return __dateProvider = plugin.GetGameActor<IDateProvider>();
			}
		}
		//////////////////////////////////////////////////////////////////////////
		// MONOBEHAVIOUR METHODS
		//////////////////////////////////////////////////////////////////////////
		public override void Awake ()
		{
			base.Awake();

			plugin = Plugin.Instance;
			_localizer = plugin.GetGameActor<ILocalizer>();

			// Rewards, interaction, timer and pending widgets are found under content, but the
			// title is found under the header of the popup's own transform.
			Transform rewardsTransform = NGUIUtility.GetInstance ().Find (content, "Rewards");
			labelTitle  = NGUIUtility.GetInstance ().Find(transform, "Header").FindChild("Title").GetComponent <UILabel>();
			
			labelSC  = rewardsTransform.FindChild("LabelSC").GetComponent <UILabel>();
			labelScout  = rewardsTransform.FindChild("LabelScout").GetComponent <UILabel>();
			labelPass  = rewardsTransform.FindChild("LabelPass").GetComponent <UILabel>();
			labelPassExplanation  = rewardsTransform.FindChild("LabelPassExplanation").GetComponent <UILabel>();
			
			interactionTransform = NGUIUtility.GetInstance ().Find (content, "Interaction");
			buyButtonTransform = NGUIUtility.GetInstance ().Find (interactionTransform, "BuyButton");
			buyLabel  = buyButtonTransform.FindChild("Title").GetComponent <UILabel>();
			priceLabel  = buyButtonTransform.FindChild("Price").GetComponent <UILabel>();

			availableLabel = NGUIUtility.GetInstance ().Find (content, "TimeAvailable").GetComponent <UILabel> ();
			timer = NGUIUtility.GetInstance ().Find (content, "Timer").GetComponent <UILabel> ();

			pendingTransform = NGUIUtility.GetInstance ().Find (content, "Pending");
			pendingMessageLabel = NGUIUtility.GetInstance ().Find (pendingTransform, "Message").GetComponent <UILabel>();
			
			glow = gameObject.GetComponentInChildren <AnimatedGlowComponent>();
			// The glow starts collapsed and is switched off entirely on low quality.
			glow.Expand(false);
			if(QualityManager.IsLowQuality())
			{
				glow.gameObject.SetActive(false);
			}
			
			labelTitle.text = _localizer.GetLocalizedText("POPUP_STARTER_PACK_TITLE", "STARTER PACK");
			
			// Removed again in OnDestroy.
			_shopManager.AddEventListener( "EVT_INAPPPURCHASE_PENDING_LIST_CHANGED", OnInAppPurchasePendingListChanged ); 
		}
		
		public override void  Load()
		{
			IStarterPack starterPack = _shopManager.StarterPack;
			
			// Only the strong-currency amount of the earnings is shown.
			labelSC.text = starterPack.Earnings.GetItemValue(CurrencyType.STRONG_CURRENCY).ToString();
			labelScout.text = _localizer.GetLocalizedText("POPUP_STARTER_PACK_SCOUT_VEHICLE", new object[]{"1"}, "{0} scout vehicle");
			labelPass.text = _localizer.GetLocalizedText("POPUP_STARTER_PACK_PASS_MESSAGE", "Pass-ticket");
			// For example, a PassRatio of 0.25 and 72 PassLengthHours inject "25" and "3", giving
			// "-25% transport time for 3 days" with the default text.
			labelPassExplanation.text = _localizer.GetLocalizedText("POPUP_STARTER_PACK_PASS_EXPLANATION", new object[]{(starterPack.PassRatio * 100.0).ToString(), (starterPack.PassLengthHours/24).ToString()}, "-{0}% transport time for {1} days");
			buyLabel.text = _localizer.GetLocalizedText("BUTTON_BUY", "GET IT NOW");
			
			priceLabel.text = starterPack.DiscountedPrice.LocalizedPrice;
			availableLabel.text = _localizer.GetLocalizedText("LABEL_AVAILABLE", "Available for:");
			// Built without localization; a discount value of 40 gives "-40%".
			discountLabel.text = "-" +  starterPack.DiscountValue.ToString() + "%";
			realValueLabel.text = _localizer.GetLocalizedText("LABEL_PROMO_REAL_VALUE", new object[]{starterPack.RegularPrice.LocalizedPrice}, "REAL VALUE {0}");

			pendingMessageLabel.text = _localizer.GetLocalizedText("POPUP_SHOP_ITEM_TRANSACTION_VERIFYING", "Verifying transaction");
			
			// Subscribes to one-second ticks and fills the timer immediately, so it is not blank
			// for the first second.
			if(starterPack != null && starterPack.StarterPackCountdown != null)
			{
				starterPack.StarterPackCountdown.AddTickListener(OnUpdateCountdown, TickInterval.SECOND_1);
				OnUpdateCountdown(starterPack.StarterPackCountdown);
			}
			
			// Brings the buy or pending state up to date as soon as the popup is loaded.
			OnInAppPurchasePendingListChanged ();
		}
		
		private void OnUpdateCountdown(Countdown coundown)
		{
			// Drops fractional seconds before formatting; for example, 90.7 seconds left becomes
			// 90.
			TimeSpan timeSpan = DateUtils.GetSecondsToTimeSpan((int)(coundown.GetTimeSpanToEnd().TotalSeconds));
			
			timer.text = _dateProvider.GetTimeSpanToLocalizedString(timeSpan).ToString();
		}
		
		/// <summary>
		/// Once the pack has been bought, the popup closes itself instead of updating its controls.
		/// </summary>
		public void OnInAppPurchasePendingListChanged()
		{
			// check if has bought starter pack then close this shop item
			if(_shopManager.HasBoughtStartedPack)
			{
				Hide ();
				return;
			}

			// The starter pack is cast to IInAppPurchasable to get the id used for the receipt
			// lookup.
			IInAppPurchasable purchasable = (IInAppPurchasable)_shopManager.StarterPack;
			
			bool isPending = _shopManager.IsInAppShopReceiptExists (purchasable.Id);
			// While a receipt exists, the buy controls are hidden and the verifying overlay is
			// shown, so the pack cannot be bought again mid-verification.
			if(isPending)
			{
				interactionTransform.gameObject.SetActive(false);
				pendingTransform.gameObject.SetActive(true);
			}
			else
			{
				interactionTransform.gameObject.SetActive(true);
				pendingTransform.gameObject.SetActive(false);
			}
			Debug.Log("OnInAppPurchasePendingListChanged");
		}
		

		#region USERINPUTS
		
		/// <summary>
		/// Does not start a purchase; it only reports the tap to whoever set OnBuy.
		/// </summary>
		public void OnTouchBuy(Transform button)
		{
			if(OnBuy != null)
			{
				OnBuy(this);
			}
		}
		
		
		
		
		/// <summary>
		/// Creates at most one busy popup; repeated calls reuse it.
		/// </summary>
		public void ShowLoader()
		{
			if(popupBusy == null)
			{
				popupBusy = PopupManager.GetInstance().CreatePopupBusy();
			}
		}

		/// <summary>
		/// Safe to call when no loader is open; the reference is always cleared.
		/// </summary>
		public void HideLoader()
		{
			if(popupBusy != null)
			{
				popupBusy.Hide();
			}
			popupBusy = null;
		}
		
		#endregion USERINPUTS

		#region ONDESTROY
		
		/// <summary>
		/// Closes any busy popup, drops the buy callback and removes the countdown and pending-list
		/// listeners before the base cleanup runs.
		/// </summary>
		public override void OnDestroy()
		{
			HideLoader ();
			
			OnBuy = null;

			if(_shopManager.StarterPack != null && _shopManager.StarterPack.StarterPackCountdown != null)
			{
				_shopManager.StarterPack.StarterPackCountdown.RemoveTickListener(OnUpdateCountdown);
			}
			
			if(_shopManager != null)
			{
				_shopManager.RemoveEventListener( "EVT_INAPPPURCHASE_PENDING_LIST_CHANGED", OnInAppPurchasePendingListChanged ); 
			}
			
			base.OnDestroy();
		}
		
		#endregion
	}
}
