/*
 * Decides after an event whether to show the rate-this-app popup. It gives up when there is no
 * backup, no rate-this-app data, ShouldShowRateThisApp is false, or the user has no faction
 * vehicle or is not in a faction. A victory reason adds one to the cycle count before the
 * threshold check, and the threshold depends on later mode. Each popup button, and the popup
 * appearing, updates the same rate-this-app data and dispatches the backup-changed event.
 */
using UnityEngine;

using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;

using SOLDERA.UI;
using Users;
using GameSettings;
using Faction;

namespace Users
{
    public class CmdUserShowRateThisApp : BasicController {
        private IUserBackupProvider backupProvider;
        private IGameSettingsProvider gameSettings;

        private UserDataEvent evt;
        private UserDataRateThisApp rtaData;

        private IEventDispatcher frontDispatcher;
        private string evtUserBackupChanged;
        private ILocalizer localizer;
        private IFactionsProvider factions;

        public CmdUserShowRateThisApp(
            IUserBackupProvider i_backupProvider,
            IGameSettingsProvider i_gameSettings,
            IEventDispatcher i_frontDispatcher,
            string i_evtUserBackupChanged,
            ILocalizer i_localizer,
            IFactionsProvider i_factions
        )
            :
            base()
        {
            backupProvider = i_backupProvider;
            gameSettings = i_gameSettings;

            frontDispatcher = i_frontDispatcher;
            evtUserBackupChanged = i_evtUserBackupChanged;
            localizer = i_localizer;
            factions = i_factions;
        }

        public override void HandleEvent(string eventType, IEventData data)
        {
            // A null evt, when data is not a UserDataEvent, skips victory counting, but the
            // threshold check still runs.
            evt = data as UserDataEvent;

            if (backupProvider.UserBackup == null)
                return;

            rtaData = backupProvider.UserBackup.RateThisApp;
            if (rtaData == null)
                return;

            Debug.Log("ShouldShowRateThisApp : " + rtaData.ShouldShowRateThisApp + " rtaData.VictoryCountCycle : " + rtaData.VictoryCountCycle + " is in later mode : " + rtaData.IsInLaterMode);

            if (!rtaData.ShouldShowRateThisApp)
                return;

            if (factions.UserInFactionStatus == UserInFactionStatus.NO_FACTION_VEHICLE || factions.UserInFactionStatus == UserInFactionStatus.NOT_IN_FACTION)
                return;

            if (evt != null)
            {
                if ( evt.RTAReason == RTAReason.VICTORY )
                {
                    rtaData.AddVictory();
                    // The backup-changed event is dispatched right after the count changes, even
                    // when no popup follows.
                    frontDispatcher.DispatchEvent(evtUserBackupChanged);
                }
            }

            // For example, in later mode with RTAVictoryMinOnLater at 5, the popup appears once
            // VictoryCountCycle reaches 5. Otherwise RTAVictoryMinFirstTime applies.
            int min = rtaData.IsInLaterMode ? gameSettings.RTAVictoryMinOnLater : gameSettings.RTAVictoryMinFirstTime;

            if(rtaData.VictoryCountCycle >= min)
            {
                createPopup();
            }

        }

        private void createPopup()
        {
            if (rtaData == null)
                return;

            // The first prompt, when RateThisAppCount is 0, uses the basic text key. Later prompts
            // pick a random key from the settings.
            string text = localizer.GetLocalizedText(rtaData.RateThisAppCount == 0 ? gameSettings.RTABasicTextKey : gameSettings.GetRTARandomTextKey());
            // The later button is offered only when already in later mode.
            bool mightUseLaterButton = rtaData.IsInLaterMode;

            PopupRateThisApp popup = PopupManager.GetInstance().CreatePopupRateThisApp(text, mightUseLaterButton);
            popup.OnYes = onTouchYes;
            popup.OnNo = onTouchNo;
            popup.OnLater = onTouchLater;
            popup.OnDidAppear = onRateThisAppDidAppear;
        }

        private void onTouchLater()
        {
            if (rtaData == null)
                return;

            rtaData.OnTouchLater();
            frontDispatcher.DispatchEvent(evtUserBackupChanged);
        }

        private void onTouchNo()
        {
            if (rtaData == null)
                return;

            rtaData.OnTouchNo();
            frontDispatcher.DispatchEvent(evtUserBackupChanged);
        }

        private void onTouchYes(bool isShowReviewPage)
        {
            if (rtaData == null)
                return;

            rtaData.OnTouchYes();
            frontDispatcher.DispatchEvent(evtUserBackupChanged);

            // The rating is recorded whether or not the review page is then opened in the Play
            // Store.
            if (isShowReviewPage)
            {
                Prime31.EtceteraAndroid.openReviewPageInPlayStore(false);
            }
        }

        private void onRateThisAppDidAppear()
        {
            if (rtaData == null)
                return;

            rtaData.OnRateThisAppDidAppear();
            frontDispatcher.DispatchEvent(evtUserBackupChanged);
        }

        public override void Dispose()
        {
            backupProvider = null;
            gameSettings = null;
            frontDispatcher = null;
            evtUserBackupChanged = null;
            localizer = null;
            factions = null;

            base.Dispose();
        }
    }
}
