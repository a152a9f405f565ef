/*
 * Shows a confirmation popup that lists, for each currency, an amount from the first of two
 * transactions against a total from the second, and passes the player's yes/no choice back through
 * callbacks. Awake caches the localizer and the named child transforms, and Load writes through
 * them. Load expects GetData to hold a Shop.Transaction array and fills the title, message,
 * question, button captions and the four currency rows from it. The touch handlers invoke OnYes or
 * OnNo with this popup, and OnDestroy clears both before the base cleanup.
 */
using SOLDERA.Utility;
using UnityEngine;

namespace SOLDERA.UI
{
	public class PopupStockLimitation : PopupMessage
	{
		// Attributs 
		private Transform root;

		private Transform questionTransform;

		private Transform currenciesTransform;

		private Transform yesButtonTransform;
		private Transform noButtonTransform;

		// Callback
		public delegate void Callback (Popup popup);

		/// <summary>
		/// The caller assigns these before the player can touch a button; while a callback is null,
		/// touching its button does nothing.
		/// </summary>
		public Callback OnYes;
		public Callback OnNo;

		// Localizer
		private Com.NordeVo.Localization.ILocalizer localizer;

		// Implementation

		public PopupStockLimitation () : base()
		{	

		}

		/// <summary>
		/// The child names looked up here must match the prefab, because Load dereferences every
		/// cached transform without a null check.
		/// </summary>
		public override void Awake()
		{
			base.Awake();

			root = gameObject.transform;
			localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();

			questionTransform = NGUIUtility.GetInstance().Find (root, "Question");
			currenciesTransform = NGUIUtility.GetInstance().Find (root, "Currencies");
			yesButtonTransform = NGUIUtility.GetInstance().Find (root, "YesButton");
			noButtonTransform = NGUIUtility.GetInstance().Find (root, "NoButton");
		}

		/// <summary>
		/// The touched transform is ignored; the callback receives the popup itself, not the
		/// button.
		/// </summary>
		public void OnTouchYes (Transform transform)
		{
			if ( OnYes != null )
				OnYes (this);
		}

		public void OnTouchNo (Transform transform)
		{
			if ( OnNo != null )
				OnNo (this);
		}

		public override void Load ()
		{
			base.Load ();

			// With no data the popup keeps only what base.Load set, and no currency row is written
			// or hidden.
			if ( GetData() == null )
				return;
			
			// The array needs at least two entries: index 0 supplies the red Discard amounts and
			// index 1 the Total amounts after the slash, so a shorter array throws
			// IndexOutOfRangeException.
			Shop.Transaction[] transactions = (Shop.Transaction[])GetData();

			Shop.Transaction currentTransaction = transactions[0];
			Shop.Transaction maxTransaction = transactions[1];

			// Each localizer call passes a key and English default text.
			string title = localizer.GetLocalizedText("POPUP_STCOK_LIMITATION_TITLE", "STORAGE LIMITATION");
			SetTitle (title);
			string message = localizer.GetLocalizedText("POPUP_STOCK_LIMITATION_MESSAGE", "Your storage is not sufficient to fully collect your rewards. You will not be able to collect:");
			SetMessage (message);
			
			questionTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("POPUP_STOCK_LIMITATION_QUESTION", "Do you want to collect anyway?");
			yesButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_YES", "YES");
			noButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_NO", "NO");

			// Each row is looked up under Currencies as TC, CC1, CC2 and CC3, each with an Amount
			// child that holds Discard and Total; FindChild results are used unchecked, so every
			// path must exist even for rows hidden below.
			Transform TCTransform = currenciesTransform.FindChild ("TC");
			Transform TCAmountTransform = TCTransform.FindChild ("Amount");
			Transform TCAmountDiscardTransform = TCAmountTransform.FindChild ("Discard");
			Transform TCAmountTotalTransform = TCAmountTransform.FindChild ("Total");

			Transform CC1Transform = currenciesTransform.FindChild ("CC1");
			Transform CC1AmountTransform = CC1Transform.FindChild ("Amount");
			Transform CC1AmountDiscardTransform = CC1AmountTransform.FindChild ("Discard");
			Transform CC1AmountTotalTransform =  CC1AmountTransform.FindChild ("Total");

			Transform CC2Transform = currenciesTransform.FindChild ("CC2");
			Transform CC2AmountTransform = CC2Transform.FindChild ("Amount");
			Transform CC2AmountDiscardTransform = CC2AmountTransform.FindChild ("Discard");
			Transform CC2AmountTotalTransform =  CC2AmountTransform.FindChild ("Total");

			Transform CC3Transform = currenciesTransform.FindChild ("CC3");
			Transform CC3AmountTransform = CC3Transform.FindChild ("Amount");
			Transform CC3AmountDiscardTransform = CC3AmountTransform.FindChild ("Discard");
			Transform CC3AmountTotalTransform =  CC3AmountTransform.FindChild ("Total");

			// A row is shown when either transaction has a positive value for its currency, and
			// both numbers are printed as absolute values. Example: current 40 and max -250 shows
			// a red "40" followed by "/250".
			if ( currentTransaction.GetItemValue (Shop.CurrencyType.TROOP_CURRENCY) > 0 || maxTransaction.GetItemValue (Shop.CurrencyType.TROOP_CURRENCY) > 0 )
			{
				UILabel TCAmountDiscardLabel = TCAmountDiscardTransform.GetComponentInChildren<UILabel> ();
				TCAmountDiscardLabel.color = ColorUtility.GetInstance ().Red ();
				TCAmountDiscardLabel.text = System.Math.Abs (currentTransaction.GetItemValue (Shop.CurrencyType.TROOP_CURRENCY)).ToString ();
				TCAmountTotalTransform.GetComponentInChildren<UILabel> ().text = "/" + System.Math.Abs (maxTransaction.GetItemValue (Shop.CurrencyType.TROOP_CURRENCY)).ToString ();
			}
			else
			{
				// Rows with no positive value are deactivated rather than emptied; Load never
				// reactivates them, so a later Load on the same instance leaves them hidden.
				TCTransform.gameObject.SetActive(false);
			}

			if ( currentTransaction.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_1) > 0 || maxTransaction.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_1) > 0 )
			{
				UILabel CC1AmountDiscardLabel = CC1AmountDiscardTransform.GetComponentInChildren<UILabel> ();
				CC1AmountDiscardLabel.color = ColorUtility.GetInstance ().Red ();
				CC1AmountDiscardLabel.text = System.Math.Abs (currentTransaction.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_1)).ToString ();
				CC1AmountTotalTransform.GetComponentInChildren<UILabel> ().text = "/" + System.Math.Abs (maxTransaction.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_1)).ToString ();
			}
			else
			{
				CC1Transform.gameObject.SetActive(false);
			}

			if ( currentTransaction.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_2) > 0 || maxTransaction.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_2) > 0 )
			{
				UILabel CC2AmountDiscardLabel = CC2AmountDiscardTransform.GetComponentInChildren<UILabel> ();
				CC2AmountDiscardLabel.color = ColorUtility.GetInstance ().Red ();
				CC2AmountDiscardLabel.text = System.Math.Abs (currentTransaction.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_2)).ToString ();
				CC2AmountTotalTransform.GetComponentInChildren<UILabel> ().text = "/" + System.Math.Abs (maxTransaction.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_2)).ToString ();
			}
			else
			{
				CC2Transform.gameObject.SetActive(false);
			}

			if ( currentTransaction.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_3) > 0 || maxTransaction.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_3) > 0 )
			{
				UILabel CC3AmountDiscardLabel = CC3AmountDiscardTransform.GetComponentInChildren<UILabel> ();
				CC3AmountDiscardLabel.color = ColorUtility.GetInstance ().Red ();
				CC3AmountDiscardLabel.text = System.Math.Abs (currentTransaction.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_3)).ToString ();
				CC3AmountTotalTransform.GetComponentInChildren<UILabel> ().text = "/" + System.Math.Abs (maxTransaction.GetItemValue (Shop.CurrencyType.CONSTRUCTION_CURRENCY_3)).ToString ();
			}
			else
			{
				CC3Transform.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Clearing the callbacks first drops this popup's references to the caller's handlers
		/// before the base teardown runs.
		/// </summary>
		public override void OnDestroy ()
		{
			OnYes = null;
			OnNo = null;

			base.OnDestroy();
		}
	}
}
