/*
 * Displays one shop row for an IInAppPurchasable given through SetData: title, earnings, currency
 * sprite and price. When discounted, it also shows the discount badge, the regular price and a
 * live countdown that restores the plain look when it ends. PopupShop toggles the "verifying
 * transaction" overlay through SetPending and receives taps through the OnSelect callback.
 * OnDestroy detaches the countdown listeners added while loading.
 */
using UnityEngine;
using Shop;

using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Com.NordeVo.Utility;
using SOLDERA.Utility;
using SOLDERA.Timer;

namespace SOLDERA.UI
{
	public class PopupShopItem : MonoBehaviour
	{
		public delegate void			OnSelectCallback(PopupShopItem shopItem);
		/// <summary>
		/// Awake looks up every child widget under this transform by name.
		/// </summary>
		public Transform 				root 				= null;
		
		/// <summary>
		/// Holds the bound purchasable as an object; every reader casts it to IInAppPurchasable.
		/// </summary>
		private object 					data 				= null;
		
		private UILabel 				titleLabel			= null;
		private UISprite 				currenySprite 		= null;
		private UILabel 				earningLabel 		= null;
		
		private UILabel 				priceLabel 			= null;
		private UILabel 				discountPriceLabel	= null;
		
		private Transform				discountValue		= null;
		
		private Transform				pendingTransform	= null;
		private Transform				pendingDiscountTransform	= null;
		private UILabel			 		pendingMessageLabel	= null;
		
		/// <summary>
		/// Set only through SetPending; PopupShop reads it to refuse taps on rows with a pending
		/// receipt.
		/// </summary>
		private bool					isPending			= false;
		
		private Transform				discountCountdownTransform	= null;
		private UILabel 	   			discountcountCountdownLabel	= null;
		
		public OnSelectCallback OnSelect;

		public IDateProvider __dateProvider = null;
		/// <summary>
		/// Resolved from the plugin on first use and cached; used to format the countdown text.
		/// </summary>
		private IDateProvider _dateProvider
		{
			get
			{
				if (__dateProvider != null)
				{
					return __dateProvider;
				}
				return __dateProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<IDateProvider>();
			}
		}

		//////////////////////////////////////////////////////////////////////////
		// MONOBEHAVIOUR METHODS
		//////////////////////////////////////////////////////////////////////////
		public void Awake ()
		{
			titleLabel 			= NGUIUtility.GetInstance ().Find(root, "Title").GetComponent <UILabel>();
			currenySprite 		= NGUIUtility.GetInstance ().Find(root, "Currency").GetComponent <UISprite>();
			earningLabel 		= NGUIUtility.GetInstance ().Find(root, "Earning").GetComponent <UILabel>();
			
			// Discount widgets and the countdown start hidden; OnLoad shows them only for
			// discounted products.
			discountValue 		= NGUIUtility.GetInstance ().Find(root, "DiscountValue");
			discountValue.gameObject.SetActive(false);
			discountPriceLabel 	= NGUIUtility.GetInstance ().Find(root, "DiscountPrice").GetComponent <UILabel>();
			discountPriceLabel.gameObject.SetActive (false);
			
			discountCountdownTransform = NGUIUtility.GetInstance ().Find(root, "DiscountCountdown");
			discountcountCountdownLabel = discountCountdownTransform.GetComponentInChildren <UILabel>();
			discountCountdownTransform.gameObject.SetActive (false);
			
			priceLabel 			= NGUIUtility.GetInstance ().Find(root, "Price").GetComponent <UILabel>();
			
			pendingTransform 	= NGUIUtility.GetInstance ().Find(root, "Pending");
			pendingDiscountTransform 	= pendingTransform.FindChild("Discount");
			pendingMessageLabel = pendingTransform.FindChild("Message").GetComponent <UILabel>();
			// The pending message is localized once here, because the overlay text never changes.
			pendingMessageLabel.text = Plugin.Instance.GetGameActor<ILocalizer>().GetLocalizedText("POPUP_SHOP_ITEM_TRANSACTION_VERIFYING", "Verifying transaction");
		}

		public void Start ()
		{
			
		}

		public object GetData()
		{
			return data;
		}
		
		/// <summary>
		/// Stores the data and refreshes the display at once, so Awake must already have found the
		/// widgets.
		/// </summary>
		public void SetData(object data)
		{
			this.data = data;
			OnLoad();
		}
		
		/// <summary>
		/// Does nothing while no data is bound.
		/// </summary>
		private void OnLoad()
		{
			if(GetData() == null)
				return;

			IInAppPurchasable purchasable = (IInAppPurchasable)GetData();
			IInAppPurchaseProduct productId = purchasable.Price;
			
			titleLabel.text = purchasable.StoreTitle;
			earningLabel.text = purchasable.Earnings.GetUniqueItemValue().ToString();
			priceLabel.text = productId.LocalizedPrice;
			
			// Without an asset id, the prefab's own sprite is kept.
			if(purchasable.Asset.Id != null)
			{
				currenySprite.spriteName = purchasable.Asset.Id;
			}

			if(purchasable.IsDiscounted)
			{
				discountValue.gameObject.SetActive (true);
				// The default template is "-{0}%", with the discount value injected into it.
				string discountValueString = Plugin.Instance.GetGameActor<ILocalizer>().GetLocalizedText("POPUP_SHOP_ITEM_DISCOUNT_VALUE", "-{0}%");
				discountValue.GetComponentInChildren <UILabel>().text = StringUtility.InjectVars(discountValueString, purchasable.DiscountValue.ToString());
				
				discountPriceLabel.gameObject.SetActive (true);
				discountPriceLabel.text = purchasable.RegularPrice.LocalizedPrice;

				if(purchasable.DiscountEndCountdown != null)
				{
					// Updates every second until the end event. The immediate call fills the label
					// without waiting for the first tick.
					purchasable.DiscountEndCountdown.AddTickListener(OnTickDiscountCountdown, TickInterval.SECOND_1);
					purchasable.DiscountEndCountdown.AddEventListener ("EVENT_ENDED", OnEndDiscountCountdown);
					OnTickDiscountCountdown(purchasable.DiscountEndCountdown);
				}
			}
			
			OnPending ();
		}
		
		/// <summary>
		/// The countdown widget is turned on by the first tick rather than in OnLoad.
		/// </summary>
		private void OnTickDiscountCountdown(Countdown countdown)
		{
			if(discountCountdownTransform.gameObject.activeSelf == false)
			{
				discountCountdownTransform.gameObject.SetActive (true);
			}
			
			discountcountCountdownLabel.text = _dateProvider.GetTimeSpanToLocalizedString(countdown.GetTimeSpanToEnd());
		}
		
		/// <summary>
		/// When the discount ends, the price label is reset from Price and all discount widgets are
		/// hidden.
		/// </summary>
		private void OnEndDiscountCountdown()
		{
			IInAppPurchasable purchasable = (IInAppPurchasable)GetData();
			IInAppPurchaseProduct productId = purchasable.Price;
			
			priceLabel.text = productId.LocalizedPrice;
			discountValue.gameObject.SetActive (false);
			discountPriceLabel.gameObject.SetActive (false);
			discountCountdownTransform.gameObject.SetActive (false);
		}
		
		public bool IsPending()
		{
			return isPending;
		}

		public void SetPending(bool isPending)
		{
			this.isPending = isPending;

			OnPending ();
		}

		
		/// <summary>
		/// The pending overlay's discount part follows IsDiscounted, and the overlay itself follows
		/// the pending flag.
		/// </summary>
		public void OnPending()
		{
			IInAppPurchasable purchasable = (IInAppPurchasable)GetData();
			pendingDiscountTransform.gameObject.SetActive( purchasable.IsDiscounted );
			
			pendingTransform.gameObject.SetActive(IsPending());
		}

		/// <summary>
		/// Forwards the tap to OnSelect when one is set; PopupShop decides whether to act on it.
		/// </summary>
		public void OnTouch(Transform transform)
		{
			if(OnSelect != null)
			{
				OnSelect(this);
			}
		}


		/// <summary>
		/// The countdown belongs to the purchasable, not to this row. Without removing the
		/// listeners, it would keep calling into a destroyed row.
		/// </summary>
		public void OnDestroy()
		{
			OnSelect = null;
			
			IInAppPurchasable purchasable = (IInAppPurchasable)GetData();
			if(purchasable.DiscountEndCountdown != null)
			{
				purchasable.DiscountEndCountdown.RemoveTickListener(OnTickDiscountCountdown);
				purchasable.DiscountEndCountdown.RemoveEventListener("EVENT_ENDED", OnEndDiscountCountdown);
			}
		}
	
	}
}
