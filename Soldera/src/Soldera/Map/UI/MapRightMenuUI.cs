/*
 * Drives the map screen's right-side menu: it localizes the HQ button label once the map has
 * loaded, shows or hides a badge on the leaderboard button according to the grade provider, and
 * routes button presses to the map controller or the popup system. Awake resolves the map
 * managers, subscribes to map loading and hides the badge. _onPluginReady then fetches the grade
 * provider, subscribes to its two grade events and runs the first badge check. OnDestroy removes
 * the listeners that were added.
 */
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.Sound;
using SOLDERA.UI;
using SOLDERA.Map.Managers;
using Leaderboard.Grade;

namespace SOLDERA.Map.UI
{
    public class MapRightMenuUI : CorePluginScript
    {
        MapController mapController;
        MapUI mapUI;
        
        public UILabel HQButtonLabel;
        public Transform leaderboardButton;
        Transform leaderboardButtonNotification;
        UILabel leaderboardButtonNotificationCount;
        UIBumper leaderboardButtonNotificationBumper;

        Plugin plugin;
        
        IGradeProvider gradeProvider;
        
        public override void Awake()
        {
            base.Awake ();
            
            mapController = MapManagerProvider.MapController;
            mapUI = MapManagerProvider.MapUIManager;
            
            mapController.AddEventListener (MapControlEvents.EVENT_MapDidLoad, SetLabels);      

            // These chained lookups need leaderboardButton to have a "Notification" child that in
            // turn holds a "Label" child.
            leaderboardButtonNotification = leaderboardButton.FindChild("Notification");
            leaderboardButtonNotificationCount = leaderboardButtonNotification.FindChild("Label").GetComponent<UILabel>();
            leaderboardButtonNotificationBumper = leaderboardButtonNotification.GetComponent<UIBumper>();
            // The badge stays hidden until the first check in _onPluginReady.
            leaderboardButtonNotification.gameObject.SetActive(false);
        }
        
        public override void Start ()
        {
            base.Start ();
        }
        
        public void OnGradeChanged()
        {
            OnCheckLeaderboardNotification();
        }
        
        void OnCheckLeaderboardNotification()
        {
            OnCheckLeaderboardNotification (false);
        }

        /// <summary>
        /// initialize is true only for the check made from _onPluginReady. Bump receives its
        /// negation, so event-driven checks pass true and the first check passes false. The count
        /// is always "1".
        /// </summary>
        void OnCheckLeaderboardNotification(bool initialize)
        {
            // Any call made before _onPluginReady has set gradeProvider simply returns.
            if (gradeProvider == null)
                return;
            
            if (gradeProvider.HasNewGrade)
            {
                leaderboardButtonNotification.gameObject.SetActive(true);
                leaderboardButtonNotificationCount.text = "1";
                leaderboardButtonNotificationBumper.Bump(!initialize, true);
            }
            else
            {
                leaderboardButtonNotification.gameObject.SetActive(false);
            }
        }

        void SetLabels()
        {
            // Top margin button
            if (HQButtonLabel != null)
            {
                // This uses plugin, which is only assigned in _onPluginReady.
                HQButtonLabel.text = plugin.GetGameActor<ILocalizer>().GetLocalizedText("BUTTON_HQ","HQ");   
            }
        }
        
        protected override void _onPluginReady()
        {
            base._onPluginReady ();
            
            plugin = Plugin.Instance;
            
            // Both the change event and the prompted-change event run the same badge check.
            gradeProvider = plugin.GetGameActor<IGradeProvider>();
            ((IEventDispatcher)gradeProvider).AddEventListener("EVT_GRADE_CHANGED", OnGradeChanged);
            ((IEventDispatcher)gradeProvider).AddEventListener("EVT_GRADE_CHANGE_PROMPTED", OnGradeChanged);
            
            // A grade that is already new shows the badge without waiting for an event.
            OnCheckLeaderboardNotification(true);
        }
        
        public override void OnDestroy ()
        {
            // The listener is removed only if Awake resolved a controller.
            if (mapController != null)
                mapController.RemoveEventListener (MapControlEvents.EVENT_MapDidLoad, SetLabels);

            mapController = null;
            
            if (gradeProvider != null)
            {
                ((IEventDispatcher)gradeProvider).RemoveEventListener("EVT_GRADE_CHANGED", OnGradeChanged);
                ((IEventDispatcher)gradeProvider).RemoveEventListener("EVT_GRADE_CHANGE_PROMPTED", OnGradeChanged);
                gradeProvider = null;
            }
            
            base.OnDestroy();
        }

        // Top right buttons    
        public void OnGeolocButton()
        {
            // A press is ignored only when mapUI exists and reports the map UI as disabled. If
            // mapUI is null, the press goes through.
            if (mapUI != null && !mapUI.EnableMapUI)
                return;
            
            if (mapController != null)
            {
                // Recenters on the current location and then clears every selection, including the
                // selected vehicle.
                SoundFxManager.Instance.PlaySound(SoundIds.OPEN_PANEL_DEFAULT);            
                mapController.CenterOnCurrentLocation(true);
                mapController.UnselectAll();
                mapController.UnselectSelectedVehicle();
            }
        }
        
        public void OnLeaderboardButton()
        {
            if (mapUI != null && !mapUI.EnableMapUI)
                return;
            
            // Clears the leaderboard button's highlight and hides the hint header before the
            // leaderboard popup opens.
            mapUI.HighlightButton(MapButtonIndex.MapButtonLeaderboards, false);
            UIContextualHintHeader.Hide();
            PopupManager.GetInstance().CreatePopupLeaderboard(null);
        }
        
        public void OnMultiplayerButton()
        {
            if (mapUI != null && !mapUI.EnableMapUI)
                return;
        }
        
        public void OnSettingsButton()
        {
            if (mapUI != null && !mapUI.EnableMapUI)
                return;
        }
        
    }
}
