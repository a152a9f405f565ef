/*
 * Asks the player whether to cover missing resources by paying strong currency instead. Load
 * expects a three-entry data array: the missing amounts, the price converted to strong currency,
 * and the controller. Each of four currency slots under the currencies transform shows the
 * absolute missing amount, or is hidden when that amount is zero. The OK button's label is
 * replaced by the converted strong price. OK calls OnOk, then the controller's OnOk, then destroys
 * the popup, while cancelling is routed to the controller's OnCancel.
 */
using Com.NordeVo.Localization;
using Com.NordeVo.Core;
using UnityEngine;

namespace SOLDERA.UI
{
    public class PopupNotEnoughWeakCurrency : PopupMessage 
    {
        public UIButton ok;
        public Transform currencies;

        public delegate void OkCallback (Popup popup);
        public OkCallback OnOk;

        private Shop.Transaction missingCurrencies;
        private Shop.Transaction convertedPrice;
        private Shop.CmdShopOnNecWeakCurrencies controller;

        public PopupNotEnoughWeakCurrency ()
        {

        }

        public override void Awake()
        {
            base.Awake();

            // Routes the base popup's cancel delegate to this class so cancelling reaches the
            // controller; a later assignment to OnCancel by another caller would replace this
            // handler.
            OnCancel = OnCancelPopup;

        }

        public void SetOk(string ok)
        {
            UILabel message = this.ok.transform.GetComponentInChildren<UILabel>();
            message.text = ok;
        }

        public void OnTouchOk(Transform transform)
        {
            if (OnOk != null) {
                OnOk (this);
            }
            if (controller != null) {
                controller.OnOk ();
            }
			Destroy (gameObject);
        }

        private void OnCancelPopup(Popup popup)
        {
            if (controller != null) {
                controller.OnCancel ();
            }
        }

        public override void Load()
        {
            base.Load();

            Com.NordeVo.Localization.ILocalizer localizer = Plugin.Instance.GetGameActor<ILocalizer>();

            string title = localizer.GetLocalizedText("POPUP_NOT_ENOUGH_WEAK_CURRENCY_TITLE", "SPEND FUEL");
            SetTitle(title);
            string message = localizer.GetLocalizedText("POPUP_NOT_ENOUGH_WEAK_CURRENCY_MESSAGE", "Buy the missing resources with fuel:");
            SetMessage(message);

            object[] datas = (object[]) GetData();
            missingCurrencies = datas[0] as Shop.Transaction;
            convertedPrice = datas[1] as Shop.Transaction;
            controller = datas[2] as Shop.CmdShopOnNecWeakCurrencies;

            // FindChild looks only at direct children of currencies, matching these exact names.
            Transform TC = currencies.transform.FindChild("TC");
            Transform CC1 = currencies.transform.FindChild("CC1");
            Transform CC2 = currencies.transform.FindChild("CC2");
            Transform CC3 = currencies.transform.FindChild("CC3");

            // Amounts are shown as absolute values, so an amount stored as -150 is displayed as
            // 150. A zero amount hides the whole slot instead of showing 0.
            if(missingCurrencies.GetItemValue(Shop.CurrencyType.TROOP_CURRENCY) != 0)
            {
                TC.GetComponentInChildren<UILabel>().text = System.Math.Abs(missingCurrencies.GetItemValue(Shop.CurrencyType.TROOP_CURRENCY)).ToString();
            }
            else
            {
                TC.gameObject.SetActive(false);
            }

            if(missingCurrencies.GetItemValue(Shop.CurrencyType.CONSTRUCTION_CURRENCY_1) != 0)
            {
                CC1.GetComponentInChildren<UILabel>().text = System.Math.Abs(missingCurrencies.GetItemValue(Shop.CurrencyType.CONSTRUCTION_CURRENCY_1)).ToString();
            }
            else
            {
                CC1.gameObject.SetActive(false);
            }

            if(missingCurrencies.GetItemValue(Shop.CurrencyType.CONSTRUCTION_CURRENCY_2) != 0)
            {
                CC2.GetComponentInChildren<UILabel>().text = System.Math.Abs(missingCurrencies.GetItemValue(Shop.CurrencyType.CONSTRUCTION_CURRENCY_2)).ToString();
            }
            else
            {
                CC2.gameObject.SetActive(false);
            }

            if(missingCurrencies.GetItemValue(Shop.CurrencyType.CONSTRUCTION_CURRENCY_3) != 0)
            {
                CC3.GetComponentInChildren<UILabel>().text = System.Math.Abs(missingCurrencies.GetItemValue(Shop.CurrencyType.CONSTRUCTION_CURRENCY_3)).ToString();
            }
            else
            {
                CC3.gameObject.SetActive(false);
            }

            // The OK button shows the strong-currency cost instead of a localized word; Math.Abs
            // turns a value such as -20 into 20.
            SetOk(System.Math.Abs(convertedPrice.GetItemValue(Shop.CurrencyType.STRONG_CURRENCY)).ToString());

            
        }

        public override void OnDestroy()
        {
            // Clears the OK delegate before the base teardown so the destroyed popup no longer
            // holds its subscriber.
            OnOk = null;

            base.OnDestroy();
        }
    }
}
