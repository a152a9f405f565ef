/*
 * Asynchronous command that checks whether the store offers a newer app version and, if so, blocks
 * progress with an Android alert. The three alert texts are read from the localizer by key, with
 * an English text passed alongside each. With no update the command succeeds at once; otherwise it
 * stays open until the alert button is pressed, then opens the store URL and ends with the
 * NEW_VERSION_ON_STORE error. The button handler is attached to a static Prime31 event, so it is
 * detached both in the handler and in Dispose.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Error;
using Com.NordeVo.Localization;
using GameSettings;
using Prime31;
using System;

namespace Com.NordeVo.Version {
    public class CmdCheckForceUpdate : BasicCommandAsync {
        private ILocalizer localizer;
        private IGameSettingsProvider gameSettings;
        private IDbVersionsProvider _dbVersionsProvider;

        private string newVersionStr;
        private string contentStr;
        private string buttonTitleStr;

        public CmdCheckForceUpdate(ILocalizer i_localizer, IGameSettingsProvider i_gameSettings, IDbVersionsProvider dbVersionsProvider):base(CmdPriority.High, 0) {
            this.localizer = i_localizer;
            this.gameSettings = i_gameSettings;
            _dbVersionsProvider = dbVersionsProvider;
        }

        protected override void _process(string eventType, IEventData data) {
            bool shouldUpdate = _dbVersionsProvider.IsNewAppVersionAvailableOnStore();

            newVersionStr = this.localizer.GetLocalizedText("FORCE_UPDATE_ALERT_TITLE", "New version available!");
            contentStr = this.localizer.GetLocalizedText("FORCE_UPDATE_ALERT_CONTENT", "Please download the new version from the store to continue.");
            buttonTitleStr = this.localizer.GetLocalizedText("BUTTON_GO", "GO !");

            // Without an update the command completes here; with one, completion waits for
            // onAlertTouch.
            if (shouldUpdate) {
                showForceUpdateAlert();
            } else {
                this._setProcessSuccess(null);
            }
        }

        void onAlertTouch(string button) {
            // Detached first so a later tap on any alert does not run this handler again.
            Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= onAlertTouch;
            UnityEngine.Application.OpenURL(gameSettings.StoreUrl);

            // Failing after opening the store keeps the caller from continuing on the outdated
            // version.
            _setProcessFailure(ErrorsUtils.GetError(ErrorsUtils.NEW_VERSION_ON_STORE));
        }

        private void showForceUpdateAlert() {
            Prime31.EtceteraAndroidManager.alertButtonClickedEvent += onAlertTouch;
            Prime31.EtceteraAndroid.showAlert(newVersionStr, contentStr, buttonTitleStr);
        }

        public override void Dispose() {
            // Detaching here keeps the static event from still pointing at a disposed command when
            // the alert was never answered.
            Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= onAlertTouch;
            base.Dispose();
        }
    }
}
