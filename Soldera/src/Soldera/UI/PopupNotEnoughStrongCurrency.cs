/*
 * Shows a localized prompt telling the player they lack the strong currency, with a single OK
 * button. Load fills the title, message and button text, then reads the controller from the
 * popup's data array. Touching OK runs the OnOk delegate first, then the controller's OnOk, and
 * finally destroys the popup's game object, so both callbacks see the popup still alive.
 */
using Com.NordeVo.Localization;
using Com.NordeVo.Core;
using UnityEngine;

namespace SOLDERA.UI
{
    public class PopupNotEnoughStrongCurrency : PopupMessage
    {
        public UIButton ok;

        public delegate void OkCallback (Popup popup);
        public OkCallback OnOk;

        private Shop.CmdShopOnNecStrongCurrency controller;



        public PopupNotEnoughStrongCurrency ()
        {
        }

        public override void Awake()
        {
            base.Awake();
            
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

        public override void Load()
        {
            base.Load();

            Com.NordeVo.Localization.ILocalizer localizer = Plugin.Instance.GetGameActor<ILocalizer>();

            string title = localizer.GetLocalizedText("POPUP_NOT_ENOUGH_STRONG_CURRENCY_TITLE", "NOT ENOUGH FUEL");
            SetTitle(title);
            string message = localizer.GetLocalizedText("POPUP_NOT_ENOUGH_STRONG_CURRENCY_MESSAGE", "Do you want to get more?");
            SetMessage(message);

            string ok = localizer.GetLocalizedText("BUTTON_OK", "OK");
            SetOk(ok);

            // The data must be an object array with at least two entries; index 1 is taken as the
            // controller, and any other type there yields null, so OK then only runs the delegate.
            object[] datas = (object[]) GetData();
            controller = datas[1] as Shop.CmdShopOnNecStrongCurrency;
        }

        public override void OnDestroy()
        {
            OnOk = null;

            base.OnDestroy();
        }
    }
}
