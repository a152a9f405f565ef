/*
 * Runs the settings popup. Awake finds each row of the prefab by its child name and gets the
 * service actors. Load fills the labels with localized text and sets each switch sprite from the
 * service behind it. The OnTouch handlers change a setting and redraw its sprite. Each switch
 * shows its state through its button sprite, either BUTTON_SETTINGS_ON or BUTTON_SETTINGS_OFF, and
 * for geolocation and notifications the Is...On queries read that sprite back as the stored state.
 * Listeners for token updates, tutorial steps and social connection changes keep the popup
 * current, and OnDestroy removes them.
 */
namespace SOLDERA.UI
{
	using Achievements;
	using GameSettings;
	using SOLDERA.Map;
	using SOLDERA.Map.UI;
	using SOLDERA.Sound;
	using SOLDERA.Tutorial;
	using SOLDERA.Utility;
	using Social;
	using Users;
	using UnityEngine;

	using Com.NordeVo.Core;
	using Com.NordeVo.Core.Event;
	using Com.NordeVo.Calls;
	using Com.NordeVo.Localization;
	using Com.NordeVo.Core.Notifications;

	public class PopupSettings : PopupBasic 
	{
		/// <summary>
		/// These sprite names both draw a switch and act as its state. IsAutoGeolocalizationOn and
		/// IsNotificationsOn compare the current normalSprite against them, so renaming one breaks
		/// those checks.
		/// </summary>
		private const string BUTTON_SETTINGS_ON = 		"button_settings_on";
		private const string BUTTON_SETTINGS_OFF = 		"button_settings_off";

		private Transform root;
		private Transform autoGeolocalizationTransform;
		private UIButton autoGeolocalizationButton;
		private Transform musicTransform;
		private UIButton musicButton;
		private Transform fxTransform;
		private UIButton fxButton;
		private Transform notificationsTransform;
		private UIButton notificationsButton;
		private Transform highDefinitionTransform;
		private UIButton highDefinitionButton;
		private Transform displayOtherPlayersTransform;
		private UIButton displayOtherPlayersButton;
		private Transform socialConnectTransform;
		private Transform socialConnectButtonTransform;
		private Transform socialConnectTitleTransform;
		private UISprite socialConnectIconSprite;
		private Transform leaderboardsButtonTransform;
		private UILabel leaderboardsTitleLabel;
		private Transform achievementsButtonTransform;
		private UILabel achievementsTitleLabel;
		private Transform devicesTransform;
		private Transform devicesButtonTransform;
		private Transform devicesTitleTransform;
		private Transform supportButtonTransform;
		private Transform tosButtonTransform;
		private Transform creditsButtonTransform;

		private Transform copyrightTransform;

		public PopupSettings.Callback OnSupport;
		public PopupSettings.Callback OnCredit;

		private ILocalizer localizer;
		private GeolocSwitchButton geolocSwitch;
		private IMusicManager musicManager;
		private ISoundFxProvider soundFxProvider;
		private INotificationScheduler notifScheduler;
		private IEventDispatcher frontDispatcher;

		/// <summary>
		/// One event instance is reused for every show-me-to-others dispatch, and its flag is
		/// overwritten before each send.
		/// </summary>
		private MapEvent evt = new MapEvent();

		/// <summary>
		/// Starts true, so the auto-geolocalization row stays hidden unless _checkLinearTuto finds
		/// the linear tutorial complete before Load sets the row's visibility.
		/// </summary>
		private bool isInTuto = true;

		public override void Awake() 
		{
			base.Awake();
			
			// Every lookup below looks under this popup's own transform, using fixed child names
			// from the prefab. If a named child is missing, FindChild returns null and the chained
			// GetComponent call throws.
			root = base.gameObject.transform;

			// The geolocation switch is a separate scene object rather than a child of the popup.
			// Load wires it to this popup.
			geolocSwitch = FindObjectOfType<GeolocSwitchButton>();

			autoGeolocalizationTransform = NGUIUtility.GetInstance().Find(root, "AutoGeolocalization");
			autoGeolocalizationButton = autoGeolocalizationTransform.FindChild("Button").GetComponent<UIButton>();
			musicTransform = NGUIUtility.GetInstance().Find(root, "Music");
			musicButton = musicTransform.FindChild("Button").GetComponent<UIButton>();
			fxTransform = NGUIUtility.GetInstance().Find(root, "FX");
			fxButton = fxTransform.FindChild("Button").GetComponent<UIButton>();
			notificationsTransform = NGUIUtility.GetInstance().Find(root, "Notifications");
			notificationsButton = notificationsTransform.FindChild("Button").GetComponent<UIButton>();
			highDefinitionTransform = NGUIUtility.GetInstance().Find(root, "HighDefinition");
			highDefinitionButton = highDefinitionTransform.FindChild("Button").GetComponent<UIButton>();
			displayOtherPlayersTransform = NGUIUtility.GetInstance().Find(root, "DisplayOtherPlayers");
			displayOtherPlayersButton = displayOtherPlayersTransform.FindChild("Button").GetComponent<UIButton>();
			socialConnectTransform = 	NGUIUtility.GetInstance().Find(root, "SocialConnect");
			socialConnectButtonTransform = socialConnectTransform.FindChild("Button");
			socialConnectTitleTransform = socialConnectTransform.FindChild("Title");
			socialConnectIconSprite = socialConnectTransform.FindChild("Icon").GetComponent<UISprite>();
			leaderboardsButtonTransform  = NGUIUtility.GetInstance().Find(root, "ButtonLeaderboards");
			leaderboardsTitleLabel = leaderboardsButtonTransform.FindChild("Title").GetComponent<UILabel>();
			achievementsButtonTransform  = NGUIUtility.GetInstance().Find(root, "ButtonAchievements");
			achievementsTitleLabel = achievementsButtonTransform.FindChild("Title").GetComponent<UILabel>();
			devicesTransform = NGUIUtility.GetInstance().Find(root, "Devices");
			devicesButtonTransform = devicesTransform.FindChild("Button");
			devicesTitleTransform = devicesTransform.FindChild("Title");
			supportButtonTransform = NGUIUtility.GetInstance().Find(root, "ButtonSupport");
			creditsButtonTransform  = NGUIUtility.GetInstance().Find(root, "ButtonCredits");
			tosButtonTransform = NGUIUtility.GetInstance().Find(root, "ButtonTOS");
			copyrightTransform = NGUIUtility.GetInstance().Find(root, "Copyright");

			// Modules
			localizer = _plugin.GetGameActor<ILocalizer>();
			frontDispatcher = _plugin.FrontDispatcher;

			musicManager = MusicManager.Instance;
			soundFxProvider = SoundFxManager.Instance;
			notifScheduler = _plugin.GetGameActor<INotificationScheduler>();
			// This is registered in Awake rather than Load, so token updates refresh the
			// notification switch with the interaction flag set, which can trigger the reactivate
			// prompt.
			notifScheduler.AddEventListener("EVT_DID_UPDATE_TOKEN", refreshNotifSwitchEvt); //react to a token change
		}
		// inline plugin accessor
		private Com.NordeVo.Core.Plugin _plugin { get { return null != __plugin ? __plugin : __plugin = Com.NordeVo.Core.Plugin.Instance; } }
		/// <summary>
		/// Backing field for the lazy accessor above. The accessor only stores a non-null result,
		/// so a missing value is looked up again on the next read.
		/// </summary>
		private Com.NordeVo.Core.Plugin __plugin;
		
		// inline plugin accessor
		private ICallsMaker _callsMaker { get { return null != __callsMaker ? __callsMaker : __callsMaker = _plugin.GetGameActor<ICallsMaker>(); } }
		/// <summary>
		/// Same lazy pattern: the actor is resolved on first use and then cached. If GetGameActor
		/// returned null, the next read retries.
		/// </summary>
		private ICallsMaker __callsMaker;
		
		// inline IGameSettingsProvider accessor 
		private IGameSettingsProvider _gameSettingsProvider { get { return null != __gameSettingsProvider ? __gameSettingsProvider : __gameSettingsProvider = _plugin.GetGameActor<IGameSettingsProvider>(); } }
		private IGameSettingsProvider __gameSettingsProvider;
		
		// inline IUserLogicProvider accessor 
		private IUserLogicProvider _userLogicProvider { get { return null != __userLogicProvider ? __userLogicProvider : __userLogicProvider = _plugin.GetGameActor<IUserLogicProvider>(); } }
		private IUserLogicProvider __userLogicProvider;
		
		// inline IMapLogicProvider accessor 
		private IMapLogicProvider _mapLogicProvider { get { return null != __mapLogicProvider ? __mapLogicProvider : __mapLogicProvider = _plugin.GetGameActor<IMapLogicProvider>(); } }
		private IMapLogicProvider __mapLogicProvider;
		
		// inline IAchievementsManager accessor 
		private IAchievementsManager _achievementsManager { get { return null != __achievementsManager ? __achievementsManager : __achievementsManager = _plugin.GetGameActor<IAchievementsManager>(); } }
		private IAchievementsManager __achievementsManager;
		
		// inline ITutorialLinearProvider accessor
		private ITutorialLinearProvider _tutorialLinearProvider { get { return null != __tutorialLinearProvider ? __tutorialLinearProvider : __tutorialLinearProvider = _plugin.GetGameActor<ITutorialLinearProvider>(); } }
		private ITutorialLinearProvider __tutorialLinearProvider;
		
		// inline ISocialLeaderboardManager accessor
		private ISocialLeaderboardManager _socialLeaderboardManager { get { return null != __socialLeaderboardManager ? __socialLeaderboardManager : __socialLeaderboardManager = _plugin.GetGameActor<ISocialLeaderboardManager>(); } }
		private ISocialLeaderboardManager __socialLeaderboardManager;

		//@@@@@@@@@@@@@@@@
		// Popup
		//@@@@@@@@@@@@@@@@
		public override void Load()
		{
			base.Load();
			string title = localizer.GetLocalizedText("POPUP_SETTINGS_TITLE", "SETTINGS");
			this.SetTitle(title);

			// This must run before the visibility check below, because it is the only place that
			// clears isInTuto.
			_checkLinearTuto();
			if (!isInTuto)
			{
				autoGeolocalizationTransform.gameObject.SetActive(true);
				autoGeolocalizationTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("LABEL_AUTO_GEOLOCALIZATION", "Auto-Geolocalization");
			} else {
				autoGeolocalizationTransform.gameObject.SetActive(false);
			}

			musicTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("LABEL_MUSIC", "Music");
			fxTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("LABEL_FX", "FX");
			notificationsTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("LABEL_NOTIFICATIONS", "Notifications");

			highDefinitionTransform.FindChild("Title").GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_HIGH_DEFINITION", "High Definition");
			displayOtherPlayersTransform.FindChild("Title").GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_DISPLAY_OTHER_PLAYERS", "Display Other Players");
			socialConnectTitleTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_GPGS", "GPGS");
			socialConnectIconSprite.spriteName = "icon_gplay_controler";

			leaderboardsTitleLabel.text = localizer.GetLocalizedText("BUTTON_LEADERBOARDS", "LEADERBOARDS");
			achievementsTitleLabel.text = localizer.GetLocalizedText("BUTTON_ACHIEVEMENTS", "ACHIEVEMENTS");

			devicesTitleTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_DEVICES", "Devices");
			devicesButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_ASSOCIATE", "ASSOCIATE");

			supportButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_SUPPORT", "SUPPORT");
			creditsButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_CREDITS", "CREDITS");
			tosButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_TOS","Terms of service");

			string copyright = localizer.GetLocalizedText("POPUP_SETTINGS_COPYRIGHT", "Studio Example © 2015");
			// The version and build values are passed as format arguments, so the key's
			// translation decides the layout, and the last argument is the fallback format.
			string version = localizer.GetLocalizedText("POPUP_SETTINGS_VERSION", new string[] {"1.0.2"}, "v.{0}");
			
			// Build
			string build = localizer.GetLocalizedText("POPUP_SETTINGS_BUILD", new string[] { 371.ToString() }, "b.{0}");
			
			// Environment
			string env = localizer.GetLocalizedText("POPUP_SETTINGS_ENVIRONMENT", new string[] { _callsMaker.CurrentEnvironment.ToString() }, "e.{0}");
			
			// First string
			string information = copyright + " - " + version;

			if (_callsMaker.CurrentEnvironment != Com.NordeVo.Calls.Environment.PROD) {
				information += "\n" + build + " - " + env;
			}

			copyrightTransform.GetComponent<UILabel>().text = information;

			// The switch is given this popup as its parent before Init runs, so the switch can
			// reach the popup's geolocation methods.
			geolocSwitch.ParentPopup = this;
			geolocSwitch.Init();

			refreshMusicSwitch();
			refreshFxSwitch();
			// Passing false only redraws the sprite. On opening, the popup never resets the
			// in-game setting or opens the reactivate-notification popup.
			refreshNotifSwitch(false);

			OnRefreshSocialConnect();
			OnRefreshHighDefinition();
			OnRefreshDisplayOtherPlayers();

			// Events
			_userLogicProvider.AddEventListener("EVT_USER_SOCIAL_CONNECTION_CHANGED", OnRefreshSocialConnect);
		}

		/// <summary>
		/// Removes the listener first so the add at the end never registers it twice. Once the
		/// tutorial is complete, it marks isInTuto false and stays unsubscribed. Until then, each
		/// step change calls it again to re-check. The geolocation row's visibility is read from
		/// isInTuto only in Load.
		/// </summary>
		private void _checkLinearTuto()
		{
			_tutorialLinearProvider.RemoveEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", _checkLinearTuto);
			if (_tutorialLinearProvider.LinearIsComplete)
			{
				isInTuto = false;
				return;
			}
			_tutorialLinearProvider.AddEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", _checkLinearTuto);
		}
		
		/// <summary>
		/// The connect button stays visible whether or not the player is signed in; only its label
		/// swaps between LOGOUT and CONNECT. Leaderboards and achievements appear only while signed
		/// in. The label null checks let the button work without a child label.
		/// </summary>
		public void OnRefreshSocialConnect()
		{
			if (_userLogicProvider.IsSocialSignedIn)
			{
				socialConnectButtonTransform.gameObject.SetActive(true);
				if (null != socialConnectButtonTransform.GetComponentInChildren<UILabel>()) {
					socialConnectButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_LOGOUT", "LOGOUT");
				}

				leaderboardsButtonTransform.gameObject.SetActive(true);
				achievementsButtonTransform.gameObject.SetActive(true);

			} else {
				socialConnectButtonTransform.gameObject.SetActive(true);
				if (null != socialConnectButtonTransform.GetComponentInChildren<UILabel>()) {
					socialConnectButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_CONNECT", "CONNECT");
				}
				
				leaderboardsButtonTransform.gameObject.SetActive(false);
				achievementsButtonTransform.gameObject.SetActive(false);
			}
		}

		//@@@@@@@@@@@@@@@@
		// Reactions
		//@@@@@@@@@@@@@@@@
		public void OnTouchAutoGeolocalization(Transform transform)
		{
			soundFxProvider.PlaySound(SoundIds.TAP_BUTTON_DEFAULT);
			geolocSwitch.OnTouch();
		}

		/// <summary>
		/// Reads the sprite rather than a service, so this returns whatever
		/// TurnOnAutoGeolocalization last set.
		/// </summary>
		public bool IsAutoGeolocalizationOn()
		{
			return autoGeolocalizationButton.normalSprite == BUTTON_SETTINGS_ON;
		}

		public void TurnOnAutoGeolocalization(bool on)
		{
			autoGeolocalizationButton.normalSprite = on ? BUTTON_SETTINGS_ON : BUTTON_SETTINGS_OFF;
		}

		public void OnTouchMusic(Transform transform)
		{
			soundFxProvider.PlaySound(SoundIds.TAP_BUTTON_DEFAULT);
			// The current off flag is passed straight through as the new value. TurnOnMusic stores
			// its argument as IsInOffMode, so this inverts it. For example, when music is playing
			// (off false), the call passes true and music switches off.
			TurnOnMusic(!musicManager.IsInOffMode);
		}

		public bool IsMusicOn()
		{
			return !musicManager.IsInOffMode;
		}

		/// <summary>
		/// The argument is stored as the off-mode flag: true silences music, false turns it back
		/// on.
		/// </summary>
		public void TurnOnMusic(bool off)
		{
			musicManager.IsInOffMode = off;
			refreshMusicSwitch();
		}

		private void refreshMusicSwitch()
		{
			bool isOff = musicManager.IsInOffMode;
			musicButton.normalSprite = isOff ? BUTTON_SETTINGS_OFF : BUTTON_SETTINGS_ON;
		}

		public void OnTouchFX(Transform transform)
		{
			// The old mode is saved before toggling, so the confirmation sound below plays only
			// when FX was just switched from off to on.
			bool isOffwasBefore = soundFxProvider.IsInOffMode;

			soundFxProvider.PlaySound(SoundIds.TAP_BUTTON_DEFAULT);
			// Like music, this passes the current off flag to TurnOnFX, which stores it as the new
			// off flag and so inverts the mode.
			TurnOnFX(!soundFxProvider.IsInOffMode);

			// The mode is now on and differs from before, so FX has just been re-enabled and a
			// sample sound confirms it.
			if (!soundFxProvider.IsInOffMode && soundFxProvider.IsInOffMode != isOffwasBefore)
			{
				soundFxProvider.PlaySound(SoundIds.ANIM_BUBBLE_NOTIFICATION);
			}
		}

		public bool IsFXOn()
		{
			return !soundFxProvider.IsInOffMode;
		}

		public void TurnOnFX(bool off)
		{
			soundFxProvider.IsInOffMode = off;
			refreshFxSwitch();
		}

		private void refreshFxSwitch()
		{
			bool isOff = soundFxProvider.IsInOffMode;
			fxButton.normalSprite = isOff ? BUTTON_SETTINGS_OFF : BUTTON_SETTINGS_ON;
		}

		public void OnTouchNotifications(Transform transform)
		{
			soundFxProvider.PlaySound(SoundIds.TAP_BUTTON_DEFAULT);
			Debug.Log("Will change notif settings. In game : " + notifScheduler.IsActiveInGameSettings + " native : " + notifScheduler.IsActiveNative);
			// Inverts only the in-game preference. What the switch then shows comes from the
			// global flag in refreshNotifSwitch.
			TurnOnNotifications(!notifScheduler.IsActiveInGameSettings);
		}

		public bool IsNotificationsOn()
		{
			// Reads the sprite, which refreshNotifSwitch sets from the global flag, not from the
			// in-game preference.
			return notificationsButton.normalSprite == BUTTON_SETTINGS_ON;
		}

		private void refreshNotifSwitchEvt() {
			refreshNotifSwitch(true);
		}

		/// <summary>
		/// The sprite follows IsActiveGlobal. When the refresh comes from a tap or a token update,
		/// and the in-game preference is on but the global flag is off, the preference is turned
		/// back off and a reactivate-notification popup opens. For example, tapping to enable while
		/// the global flag stays false leaves the switch OFF and shows that popup.
		/// </summary>
		private void refreshNotifSwitch(bool i_refreshOnInteraction)
		{
			bool isGlobalEnable = notifScheduler.IsActiveGlobal;

			notificationsButton.normalSprite = isGlobalEnable ? BUTTON_SETTINGS_ON : BUTTON_SETTINGS_OFF;

			Debug.Log("Will refresh switch. Global : " + notifScheduler.IsActiveGlobal);
			Debug.Log("Will refresh switch. In game : " + notifScheduler.IsActiveInGameSettings + " native : " + notifScheduler.IsActiveNative);

			if (notifScheduler.IsActiveInGameSettings && !isGlobalEnable && i_refreshOnInteraction) {
				notifScheduler.IsActiveInGameSettings = false;
				PopupManager.GetInstance().CreatePopupReactivateNotif();
			}
		}

		/// <summary>
		/// After storing the preference, it refreshes with the interaction flag set. That lets
		/// refreshNotifSwitch undo the change and prompt the player if notifications are not
		/// globally active.
		/// </summary>
		public void TurnOnNotifications(bool on)
		{
			notifScheduler.IsActiveInGameSettings = on;
			Debug.Log("Did change notif settings. In game : " + notifScheduler.IsActiveInGameSettings + " native : " + notifScheduler.IsActiveNative);
			refreshNotifSwitch(true);
		}

		public void OnTouchHighDefinition(Transform transform)
		{
			// Toggles between the two manual levels. Any level other than low shows as ON in
			// OnRefreshHighDefinition.
			if (QualityManager.IsLowQuality())
			{
				QualityManager.SetManualQuality(QualityManager.Quality.High);
			} else {
				QualityManager.SetManualQuality(QualityManager.Quality.Low);
			}
			OnRefreshHighDefinition();
		}

		public void OnRefreshHighDefinition()
		{
			highDefinitionButton.normalSprite = QualityManager.IsLowQuality() ? BUTTON_SETTINGS_OFF : BUTTON_SETTINGS_ON;
		}

		public void OnTouchDisplayOtherPlayers(Transform transform)
		{
			// The new value is flipped on the map provider, copied into the shared event and
			// broadcast before the sprite is redrawn from the provider's value.
			_mapLogicProvider.ShowToOthersPlayers = !_mapLogicProvider.ShowToOthersPlayers;
			evt.ShowMeToOthersPlayers = _mapLogicProvider.ShowToOthersPlayers;
			_mapLogicProvider.DispatchEvent("EVT_UPDATE_SHOW_ME_TO_OTHERS_PLAYERS", evt);
			OnRefreshDisplayOtherPlayers();
		}
		
		public void OnRefreshDisplayOtherPlayers()
		{
			displayOtherPlayersButton.normalSprite = !_mapLogicProvider.ShowToOthersPlayers ? BUTTON_SETTINGS_OFF : BUTTON_SETTINGS_ON;
		}

		public void OnTouchSocialConnect(Transform transform)
		{
			// This only starts sign-in or sign-out. The label and button visibility update later,
			// through the EVT_USER_SOCIAL_CONNECTION_CHANGED listener added in Load.
			if (!_userLogicProvider.IsSocialSignedIn)
			{
				_userLogicProvider.SocialSignIn(true);
			} else {
				_userLogicProvider.SocialSignOut();
			}
		}

		public void OnTouchLeaderboards(Transform transform)
		{
			_socialLeaderboardManager.ShowLeaderboard(_gameSettingsProvider.GetLeaderboardId);
		}

		public void OnTouchAchievements(Transform transform)
		{
			_achievementsManager.ShowAchievements();
		}

		/// <summary>
		/// Players who are not signed in get the associate popup. Players who are signed in get the
		/// synchronization popup, whose OK button just hides it.
		/// </summary>
		public void OnTouchDevices(Transform transform)
		{
			if (!_userLogicProvider.IsSocialSignedIn)
			{
				PopupDeviceAssociate popup = PopupManager.GetInstance().CreatePopupDeviceAssociate();
				popup.OnOpen = OnOpenDeviceAssociate;
			} else {
				PopupDeviceSyncronization popup = PopupManager.GetInstance().CreatePopupDeviceSyncronization();
				popup.OnOk = OnOkDeviceSyncronization;
			}
		}


		public void OnOpenDeviceAssociate(Popup popup)
		{
			// Re-checks sign-in when the associate popup opens, because the state may have changed
			// after the popup was created.
			if (!_userLogicProvider.IsSocialSignedIn)
			{
				_userLogicProvider.OpenSocialApp();
			}
		}
		
		public void OnOkDeviceSyncronization(Popup popup)
		{
			popup.Hide();
		}

		public void OnTouchSupport(Transform transform)
		{
			frontDispatcher.DispatchEvent("EVT_CTR_MAIL_SHOW");
		}

		public void OnTouchTOS(Transform transform)
		{
			// Uses the constant EULA address when the settings provider gives none.
			string url = _gameSettingsProvider.EulaUrl;
			if (string.IsNullOrEmpty(url))
			{
				url = ZZConstants.URL_EULA;
			}
			// Any exception from OpenURL is swallowed, so a failed open leaves the popup as it is.
			try 
			{
				Application.OpenURL(url);		
			} catch(System.Exception)
			{}
		}

		public void OnTouchCredits(Transform transform)
		{
			PopupManager.GetInstance().CreatePopupCredits();
		}

		//@@@@@@@@@@@@@@@@
		// Destruction
		//@@@@@@@@@@@@@@@@
		public override void OnDestroy()
		{
			// The public callbacks are cleared so nothing left holding them keeps calling into a
			// destroyed popup.
			OnSupport = null;
			OnCredit = null;

			// Removes all three listeners this popup registers: the tutorial one from
			// _checkLinearTuto, the token one from Awake and the social one from Load.
			_tutorialLinearProvider.RemoveEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", _checkLinearTuto);
			notifScheduler.RemoveEventListener("EVT_DID_UPDATE_TOKEN", refreshNotifSwitchEvt);
			
			if (null != _userLogicProvider)
			{
				_userLogicProvider.RemoveEventListener("EVT_USER_SOCIAL_CONNECTION_CHANGED", OnRefreshSocialConnect);
			}

			base.OnDestroy();
		}

		/// <summary>
		/// Signature of the OnSupport and OnCredit fields: it receives the popup involved.
		/// </summary>
		public delegate void Callback(Popup popup);
	}
}
