/*
 * Shows a scrollable list of strong-currency packs and runs in-app purchases from it. Awake builds
 * one row per product, subscribes to the shop provider's start, end, init-changed and pending-list
 * events, and, if purchasing is not yet initialized, shows the loader, asks for initialization and
 * starts a 10-second time-out coroutine. The init-changed event stops that timer and either
 * rebuilds the rows or offers a retry popup; if the timer runs out first, a time-out message is
 * shown instead. Selecting a row logs an analytics event, blocks input and starts a purchase with
 * this popup as the listener, and OnPurchaseResult unblocks input again.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using SOLDERA.Utility;
using SOLDERA.Header;
using SOLDERA.Sound;
using SOLDERA.Timer;
using SOLDERA.UI;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;

using Com.NordeVo.Coroutine;
using Shop;
using Analytics;

namespace SOLDERA.UI
{
	public class PopupShop : Popup, Shop.IInAppPurchaseListener
	{
		/// <summary>
		/// Cached transform of this popup, set in Awake and used to find the scroll views and
		/// panel.
		/// </summary>
		Transform root = null;

		UIScrollView scrollView = null;
		UIDragScrollView dragScrollView = null;
		public Transform loader = null;

		/// <summary>
		/// Open retry and time-out popups; null means none is shown. Keeping them lets the
		/// init-changed handler close them and keeps at most one of each open.
		/// </summary>
		PopupQuestion popupRetry = null;
		PopupMessage popupTimeOut = null;

		/// <summary>
		/// Seconds accumulated by OnTimeOutTimer; reset to zero each time the timer starts.
		/// </summary>
		float _timeOutTimer = 0;
		/// <summary>
		/// Non-null exactly while the time-out coroutine is stacked; StartTimeOutTimer and
		/// StopTimeOutTimer key off it.
		/// </summary>
		string _timeOutCoroutineId = null;
		float TIME_OUT_TIME = 10;

		/// <summary>
		/// Set when a purchase starts or the popup is closing. Only OnPurchaseResult clears it, so
		/// taps on rows, back and background are ignored while a purchase is in progress.
		/// </summary>
		bool isBlockInputs = false;

		/// Region Â¤ OPTIMIZATION : cache hot getter

		// Plugin factory holder initialization
		private Plugin __plugin = null;
		/// <summary>
		/// Resolves Plugin.Instance on first use and caches it; the getters below go through it.
		/// </summary>
		private Plugin _plugin
		{
			get
			{
				if (null != __plugin)
				{
					return __plugin;
				}
				return __plugin = Plugin.Instance;
			}
		}

		private ILocalizer __localizer = null;
		/// <summary>
		/// Resolved once from the plugin's game actors and cached. A null result is not cached, so
		/// the lookup is repeated on the next access.
		/// </summary>
		private ILocalizer _localizer
		{
			get
			{
				if (__localizer != null)
				{
					return __localizer;
				}
				return __localizer = _plugin.GetGameActor<ILocalizer>();
			}
		}

		private IShopManager __shopProvider = null;
		private IShopManager _shopProvider
		{
			get
			{
				if (__shopProvider != null)
				{
					return __shopProvider;
				}
				return __shopProvider = _plugin.GetGameActor<IShopManager>();
			}
		}

		private ICoroutiner __coroutiner = null;
		private ICoroutiner _coroutiner
		{
			get
			{
				if (__coroutiner != null)
				{
					return __coroutiner;
				}
				return __coroutiner = _plugin.GetGameActor<ICoroutiner>();
			}
		}

		private IEventDispatcher __frontDispatcher;
		private IEventDispatcher _frontDispatcher
		{
			get
			{
				if (__frontDispatcher != null)
				{
					return __frontDispatcher;
				}
				return __frontDispatcher = _plugin.FrontDispatcher;
			}
		}
		/// <summary>
		/// One event object is reused for every selection; its sender type and data are overwritten
		/// before each dispatch.
		/// </summary>
		AnalyticsEvent analyticsEvent = new AnalyticsEvent();
		/// Region ¤ INITIALIZATION

		public override void Awake ()
		{
			base.Awake ();

			root = base.gameObject.transform;

			// Takes the first UIScrollView under this popup's root.
			scrollView = root.GetComponentInChildren<UIScrollView>();
			dragScrollView = root.GetComponentInChildren<UIDragScrollView>();

			// Runs before the listeners are added; if purchasing is not initialized, it only hides
			// the scroll views.
			OnLoadItems ();

			UIPanel panel = root.GetComponent <UIPanel>();
			NGUITools. AdjustDepth(panel.gameObject, ZZConstants.DEPTH_HQ_SHOP);
			
			// Background taps go through the same input block as the back button.
			OnBackground = OnTouchBackground;
			
			// These handlers must be removed in OnDestroy using the same event names and methods.
			_shopProvider.AddEventListener ("EVT_INAPPPURCHASE_START"		, OnInAppPurchaseStart); 
			_shopProvider.AddEventListener ("EVT_INAPPPURCHASE_END"			, OnInAppPurchaseEnd);
			_shopProvider.AddEventListener ("EVT_INAPPPURCHASING_INIT_CHANGED"	, OnInAppPurchaseInitChanged); 
			_shopProvider.AddEventListener ("EVT_INAPPPURCHASE_PENDING_LIST_CHANGED", OnInAppPurchasePendingListChanged); 
			
			// The loader stays visible only while initialization is still pending;
			// OnInAppPurchaseInitChanged hides it.
			if(_shopProvider.IsInAppPurchasingInitialized)
			{
				loader.gameObject.SetActive(false);
			}
			else
			{
				loader.gameObject.SetActive(true);
				NGUITools.BringForward(loader.gameObject);
				
				// try to initialize
				_shopProvider.InitializeInAppPurchase();
				
				// If initialization never reports back, the timer calls OnInAppPurchaseInitTimeOut
				// after TIME_OUT_TIME seconds.
				StartTimeOutTimer();
			}
		}
		
		public void Start()
		{
			// do nothing
		}
		
		
		#region zzz
		
		/// <summary>
		/// Destroy only takes effect at the end of the frame, so a child would stay at index 0 and
		/// the loop would never end. Moving it to the temporary parent first removes it from
		/// childCount immediately.
		/// </summary>
		private void OnUnloadItems()
		{
			while(scrollView.transform.childCount > 0)
			{
				Transform child = scrollView.transform.GetChild(0); 
				child.parent = NGUIUtility.GetInstance().GetTemporary();
				GameObject.Destroy(child.gameObject);
			}
		}
		
		/// <summary>
		/// Rebuilds the rows from scratch. With no initialized provider or an empty product list,
		/// it hides both scroll views and returns. Otherwise it instantiates one row per product in
		/// the provider's sorted order and then refreshes the pending flags.
		/// </summary>
		private void OnLoadItems()
		{
			OnUnloadItems();

			List<IInAppPurchasable> purchasables = null;

			if(_shopProvider.IsInAppPurchasingInitialized)
			{
				purchasables = _shopProvider.GetSortedProductsVisibleInShop(IAPShopCategory.STRONG_CURRENCY_PACKS);
			}

			if (purchasables != null && purchasables.Count != 0)
			{
				scrollView.gameObject.SetActive(true);
				dragScrollView.gameObject.SetActive(true);
			}
			else
			{
				scrollView.gameObject.SetActive(false);
				dragScrollView.gameObject.SetActive(false);
				return;
			}
			
			foreach(IInAppPurchasable purchasable in purchasables)
			{
				GameObject target = GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupShopItem")) as GameObject;
				target.transform.parent = scrollView.transform;
				// Assigning transform.parent keeps the world scale, so local scale and position
				// are reset to match the prefab's intended layout.
				target.transform.localScale = UnityEngine.Vector3.one;
				target.transform.localPosition = UnityEngine.Vector3.zero;
				PopupShopItem component = target.transform.GetComponent<PopupShopItem>();
				component.SetData (purchasable);
				// Each row reports taps back to OnSelectItem.
				component.OnSelect = OnSelectItem;
			}
			
			OnInAppPurchasePendingListChanged ();
		}
		
		/// <summary>
		/// Ignores the tap when purchasing is not initialized, when input is blocked, or when the
		/// row already has a pending receipt. Only then does it block input, log the selection and
		/// start the purchase.
		/// </summary>
		public void OnSelectItem(PopupShopItem shopItem)
		{
			if(!_shopProvider.IsInAppPurchasingInitialized)
				return;
			
			if(isBlockInputs)
				return;
			
			if(shopItem.IsPending())
				return;
			
			isBlockInputs = true;
			
			// Despite its name, productId holds the whole purchasable stored in the row.
			IInAppPurchasable productId = (IInAppPurchasable)shopItem.GetData();
			
			// logging
			AnalyticsEventData data = AnalyticsEventData.Create ("SELECT_SHOP_ITEM");
			data.AddParameter ("Sku"		, productId.Price.Sku);
			data.AddParameter ("Price"		, productId.Price.Price);
			data.AddParameter ("Earnings"	, productId.Earnings.GetUniqueItemValue());
			
			// For discounted products, the regular SKU, the regular price and the discount are
			// logged next to the charged price.
			if(productId.IsDiscounted)
			{
				data.AddParameter ("Sku - Discount"		, productId.RegularPrice.Sku);
				data.AddParameter ("Price - Discount"	, productId.RegularPrice.Price);
				data.AddParameter ("Discount"		, productId.DiscountValue);
			}
			
			analyticsEvent.SenderType = AnalyticsSenderType.Unity;
			analyticsEvent.EventData = data;
			_frontDispatcher.DispatchEvent ("LOG_EVENT", analyticsEvent);
			
			// Passing this as the listener routes the outcome to OnPurchaseResult, which unblocks
			// input.
			_shopProvider.StartInAppPurchase(productId, this);
		}
		
		public void OnInAppPurchaseStart(IEventData eventData)
		{
			loader.gameObject.SetActive (true);
			NGUITools.BringForward (loader.gameObject);
		}
		
		public void OnInAppPurchaseEnd(IEventData eventData)
		{
			loader.gameObject.SetActive (false);
		}
		
		/// <summary>
		/// Marks each row as pending when the provider still holds a receipt for its product id. It
		/// is called after every rebuild and whenever the pending list changes.
		/// </summary>
		public void OnInAppPurchasePendingListChanged()
		{
			Debug.Log ("OnInAppPurchasePendingListChanged");
			
			foreach(Transform t in scrollView.transform)
			{
				PopupShopItem shopItem = t.GetComponent <PopupShopItem>();
				IInAppPurchasable productId = (IInAppPurchasable)shopItem.GetData ();
				bool isPending = _shopProvider.IsInAppShopReceiptExists (productId.Id);
				shopItem.SetPending(isPending);
			}
		}
		
		/// <summary>
		/// Closes any retry or time-out popup, since either result makes them stale. On success it
		/// reloads the rows; on failure it asks whether to retry.
		/// </summary>
		public void OnInAppPurchaseInitChanged()
		{
			StopTimeOutTimer ();
			
			loader.gameObject.SetActive (false);
			
			if(popupRetry != null)
			{
				popupRetry.Hide();
				popupRetry = null;
			}
			
			if(popupTimeOut != null)
			{
				popupTimeOut.Hide();
				popupTimeOut = null;
			}
			
			if(_shopProvider.IsInAppPurchasingInitialized)
			{
				OnLoadItems (); // initialize the shop again (because of info on connected net)
			}
			else
			{
				// failed to init
				
				string title = _localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
				string message = _localizer.GetLocalizedText("POPUP_SHOP_FAILED_TO_INITIALIZE_MESSAGE", "Failed to initialize. Retry?");
				string btnNo = _localizer.GetLocalizedText("BUTTON_NO", "No");
				string btnYes = _localizer.GetLocalizedText("BUTTON_YES", "Yes");
				
				// No and Cancel both lead to OnTouchRetryNo, which closes the whole shop.
				popupRetry = PopupManager.GetInstance ().CreatePopupQuestion (title, message, btnNo, btnYes);
				popupRetry.OnYes     = OnTouchRetryYes;
				popupRetry.OnNo	     = OnTouchRetryNo;
				popupRetry.OnCancel	 = OnTouchRetryNo;
			}
		}
		
		
		/// <summary>
		/// Leaves the loader up and replaces any earlier time-out message with a fresh one. It does
		/// nothing while the retry question is open.
		/// </summary>
		public void OnInAppPurchaseInitTimeOut()
		{
			// ignore if retry popup is opened
			if(popupRetry != null)
				return;
			
			// close last time out popup if exists
			if(popupTimeOut != null)
			{
				popupTimeOut.Hide();
				popupTimeOut = null;
			}
			
			string title = _localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
			string message = _localizer.GetLocalizedText("POPUP_SHOP_INITIALIZATION_TIME_OUT_MESSAGE", "Initialization time out.");
			popupTimeOut = PopupManager.GetInstance ().CreatePopupMessage (title, message);
		}
		
		/// <summary>
		/// Declining a retry stops the timer and closes both the question and the shop.
		/// </summary>
		public void OnTouchRetryNo(Popup popup)
		{
			StopTimeOutTimer ();
			
			popupRetry.Hide();
			popupRetry = null;
			
			Hide ();
		}
		
		/// <summary>
		/// Shows the loader again, re-requests initialization and restarts the 10-second window.
		/// The restart works because OnInAppPurchaseInitChanged already stopped the previous timer.
		/// </summary>
		public void OnTouchRetryYes(Popup popup)
		{
			popupRetry.Hide();
			popupRetry = null;
			
			loader.gameObject.SetActive(true);
			NGUITools.BringForward (loader.gameObject);
			
			// resume initialization if failed or continue intialization
			_shopProvider.InitializeInAppPurchase();
			
			// when pop up is opened this call comes 
			//but if pop up is not opened this call canot come because it is waiting for something else
			StartTimeOutTimer();
		}
		
		
		#endregion
		
		#region ISHOPCALLBACK_IMPLEMENTATION
		
		/// <summary>
		/// Called by the shop provider when a purchase finishes. Any result other than success or
		/// user cancellation shows a generic error message, and only success plays the sound.
		/// </summary>
		public void OnPurchaseResult(IInAppPurchasable purchased, InAppPurchaseResult state)
		{
			isBlockInputs = false;
			
			if(state != InAppPurchaseResult.SUCCESS && state != InAppPurchaseResult.USER_CANCELLED)
			{
				string title = _localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
				string message = _localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
				PopupManager.GetInstance().CreatePopupMessage(title, message);
			}
			
			loader.gameObject.SetActive(false);
			
			if( state == InAppPurchaseResult.SUCCESS )
			{
				SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_SC_ON);
			}
		}
		
		
		#endregion ISHOPCALLBACK_IMPLEMENTATION
		
		#region zzz
		
		/// <summary>
		/// Blocking input before Hide makes a second back or background tap a no-op.
		/// </summary>
		public void OnTouchBack(Transform transform)
		{
			if(isBlockInputs)
				return;
			
			isBlockInputs = true;
			
			Hide();
		}
		
		public void OnTouchBackground(Popup popup)
		{
			if(isBlockInputs)
				return;
			
			OnTouchBack(null);
		}

		public void OnTouchCategory(UnityEngine.Transform transform)
		{
		}
		#endregion
		

		#region INAPP_INITIALIZATION_TIME
		/// <summary>
		/// Does nothing while a timer is already running, so its elapsed time is not reset.
		/// </summary>
		private void StartTimeOutTimer()
		{
			if(_timeOutCoroutineId != null)
				return;
			
			_timeOutTimer = 0;
			_timeOutCoroutineId = _coroutiner.StackLoopingCoroutine (OnTimeOutTimer);
		}
		
		/// <summary>
		/// Safe to call repeatedly; the id is cleared whether or not a coroutine was running.
		/// </summary>
		private void StopTimeOutTimer()
		{
			if(_timeOutCoroutineId != null)
			{
				_coroutiner.UnstackCoroutine (_timeOutCoroutineId);
			}
			_timeOutCoroutineId = null;
		}
		
		/// <summary>
		/// Adds each frame's deltaTime until 10 seconds have passed, which is about 600 frames at
		/// 60 fps. The timer is stopped before the time-out fires so a later retry can start a new
		/// one.
		/// </summary>
		IEnumerator OnTimeOutTimer()
		{
			while(_timeOutTimer  < TIME_OUT_TIME)
			{
				yield return null;
				_timeOutTimer += Time.deltaTime;
			}
			
			StopTimeOutTimer();

			OnInAppPurchaseInitTimeOut();
		}
		#endregion
		
		#region DESTRUCTOR
		
		public override void OnDestroy ()
		{
			// Restores the header camera depth only if the header manager still exists.
			if (HeaderManager.IsInstance())
			{
				HeaderManager.GetInstance().RestoreCameraDepth();
			}
			
			StopTimeOutTimer();

			// remove event listener to prevent warning if this instance destroyed because of changing scene
			if(null != Plugin.Instance && _shopProvider != null)
			{
				_shopProvider.RemoveEventListener( "EVT_INAPPPURCHASE_START"			, OnInAppPurchaseStart );
				_shopProvider.RemoveEventListener( "EVT_INAPPPURCHASE_END"			, OnInAppPurchaseEnd ); 
				_shopProvider.RemoveEventListener( "EVT_INAPPPURCHASING_INIT_CHANGED"	, OnInAppPurchaseInitChanged );
				_shopProvider.RemoveEventListener( "EVT_INAPPPURCHASE_PENDING_LIST_CHANGED", OnInAppPurchasePendingListChanged ); 
			}
			
			base.OnDestroy ();
		}
		#endregion
	}
}
