/*
 * Shows a popup that offers to refill one currency stock. Awake caches the localizer, the wallet
 * provider and child widgets found by name, so it must run before Load, which uses them. Load
 * reads the popup data as a currency type and looks up its wallet item. From that item it fills
 * the title, the message, the refill price on the yes button, the cancel label, the currency icon
 * and the missing amount. Yes and no touches only forward the popup to whichever callback the
 * caller assigned, and OnDestroy clears those callbacks and services.
 */
using System;
using Shop;
using SOLDERA.Utility;

namespace SOLDERA.UI
{
	public class PopupFillCurrency : PopupMessage
	{
		public delegate void Callback(Popup popup);

		UnityEngine.Transform root;
		UnityEngine.Transform currenciesTransform;
		UnityEngine.Transform yesButtonTransform;
		UnityEngine.Transform noButtonTransform;

		public Callback OnYes;
		public Callback OnNo;

		UISprite iconCurrency;
		UILabel labelCurrency;

		Com.NordeVo.Localization.ILocalizer localizer;
		IWalletProvider walletProvider;

		public override void Awake ()
		{
			base.Awake ();

			UIContextualHintHeader.Hide();

			root = this.gameObject.transform;
			localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
			walletProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Shop.IWalletProvider>();

			currenciesTransform 	= NGUIUtility.GetInstance().Find(root, "Currencies");
			yesButtonTransform 	= NGUIUtility.GetInstance().Find(root, "YesButton");
			noButtonTransform 	= NGUIUtility.GetInstance().Find(root, "NoButton");

			// The icon and total widgets sit under a "Currency" child of "Currencies", so a
			// missing node stops Awake here.
			UnityEngine.Transform currencyTransform 	= currenciesTransform.FindChild( "Currency" );

			iconCurrency 			= currencyTransform.FindChild( "Icon" ).GetComponent<UISprite>();
			labelCurrency		= currencyTransform.FindChild( "Total" ).GetComponent<UILabel>();
		}

		public void OnTouchYes( UnityEngine.Transform transform )
		{
			if ( OnYes != null )
				OnYes( this );
		}
		
		public void OnTouchNo( UnityEngine.Transform transform )

		{
			if ( OnNo != null )
				OnNo( this );
		}

		public override void Load ()
		{
			base.Load ();

			if(this.GetData() == null)
				return;

			// The data is unboxed as int before the enum conversion, so it must hold a boxed
			// int-compatible value or this throws InvalidCastException.
			CurrencyType cur = (CurrencyType)(int)this.GetData();
			IWalletItem item = walletProvider.Wallet.GetItem(cur);

			string spriteName = string.Empty;

			// Returning here leaves the title, message and labels as they were before this Load.
			if(item == null)
				return;

			string title = localizer.GetLocalizedText("POPUP_FILL_CURRENCY_TITLE", new string[] { item.CurrencyDescription.Title.ToUpper() }, "FILL THE {0}");
			SetTitle(title);

			string desc = localizer.GetLocalizedText("POPUP_FILL_CURRENCY_MESSAGE", new string[]{ item.CurrencyDescription.Title.ToLower() }, "Would you like to fill your {0} stock with");
			SetMessage(desc);

			// The refill price is read in strong currency and shown without sign, so a stored
			// value of -50 displays "50".
			yesButtonTransform.GetComponentInChildren<UILabel>().text  = (Math.Abs((int)item.PriceToRefill.GetItem(CurrencyType.STRONG_CURRENCY).Value)).ToString();
			noButtonTransform.GetComponentInChildren<UILabel>().text   = localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");

			// Currency types not listed here keep an empty sprite name, so the icon is set to no
			// sprite.
			switch(cur)
			{
			case CurrencyType.TROOP_CURRENCY: 
				spriteName = "icon_tc"; 
				break;
			case CurrencyType.CONSTRUCTION_CURRENCY_1:
				spriteName = "icon_cc1"; 
				break;
			case CurrencyType.CONSTRUCTION_CURRENCY_2:
				spriteName = "icon_cc2"; 
				break;
			case CurrencyType.CONSTRUCTION_CURRENCY_3:
				spriteName = "icon_cc3"; 
				break;
			}

			labelCurrency.text = item.MissingAmountToRefill.ToString();
			iconCurrency.spriteName = spriteName;
		}

		/// <summary>
		/// Dropping the callbacks and services releases whatever objects they reference once the
		/// popup is destroyed.
		/// </summary>
		public override void OnDestroy ()
		{
			OnYes = null;
			OnNo = null;
			localizer = null;
			walletProvider = null;
			base.OnDestroy ();
		}
	}
}
