/*
 * Runs the map's left-side menu. Four buttons (quests, activities, buildings, chat) carry
 * notification badges, and a sector button's visibility depends on faction data. Awake caches each
 * badge's label and bumper. Once the plugin is ready, provider events are subscribed and each
 * badge is checked once with initialize set, and later events rerun the same checks. Each Show
 * method disposes the other side panels before creating its own, and static flags let
 * IsSidePanelOpened be asked from anywhere. Escape, the start of a zombie warning mode, or
 * CloseAllSidePanels closes every panel.
 */
using HQ;
using SOLDERA.Map.Managers;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Chat;
using Faction;
using Boss;
using ZombieAttacks;
using Quests;
using Activities;


namespace SOLDERA.Map.UI
{
	public class MapLeftMenuUI : CorePluginScript
	{
        // General 
        MapUI mapUI;
        /// <summary>
        /// Copies of the zombie attack and boss providers taken in OnEnable; OnDestroy unsubscribes
        /// through these fields and then nulls them.
        /// </summary>
        private IZombieAttackProvider zombieAttackProvider;
        private IZombieBossProvider bossProvider;


        // Quests UI 
        public UnityEngine.Transform questsButton;
        UnityEngine.Transform questsButtonNotification;
        UILabel questsButtonNotificationCount;
        UIBumper questsButtonNotificationBumper;
        /// <summary>
        /// Last count shown on the quests badge. It starts at -1 and OnDisable sets it back to -1,
        /// so the next check treats any nonzero count as new.
        /// </summary>
        int lastQuestsCollectableCount = -1;

        /// <summary>
        /// Le panneau de quete est ouvert.
        /// </summary>
        public static bool isQuestPanelOpened = false;

        // Activities UI 
        public UnityEngine.Transform activitiesButton;
        UnityEngine.Transform activitiesButtonNotification;
        UILabel activitiesButtonNotificationCount;
        UIBumper activitiesButtonNotificationBumper;
        /// <summary>
        /// Same role for the activities badge, also reset in OnDisable.
        /// </summary>
        int lastActivitiesCount = -1;

        /// <summary>
        /// Le panneau d'activites laterales est ouvert.
        /// </summary>
        public static bool isActivitesPanelOpened = false;

        // Buildings UI 
        public UnityEngine.Transform buildingsButton;
        UnityEngine.Transform buildingsButtonNotification;
        UILabel buildingsButtonNotificationCount;
        UIBumper buildingsButtonNotificationBumper;
        /// <summary>
        /// Same role for the buildings badge, but OnDisable does not reset it.
        /// </summary>
        int lastBuildingTasksCount = -1;

        /// <summary>
        /// Le panneau de constructions/entrainements est ouvert.
        /// </summary>
        public static bool isBuildingsPanelOpened = false;

        // Chat UI
        public UnityEngine.Transform chatButton;
        UnityEngine.Transform chatButtonNotification;
        /// <summary>
        /// The chat badge has no count label; it only shows whether new messages exist.
        /// </summary>
        UIBumper chatButtonNotificationBumper;

        /// <summary>
        /// Le panneau du chat est ouvert.
        /// </summary>
        public static bool isChatPanelOpened = false;

        // Sector UI
        public UnityEngine.GameObject sectorButton;

        /// <summary>
        /// Le panneau des secteurs est ouvert.
        /// </summary>
        public static bool isSectorPanelOpened = false;

        #region life
        /// <summary>
        /// Awake this instance.
        /// </summary>
		public override void Awake()
		{
			base.Awake();

            // Taken from MapUIManagers here, and replaced in OnEnable by
            // MapManagerProvider.MapUIManager.
            mapUI = MapManagerProvider.MapUIManagers.GetComponent<MapUI>();

            // Quests
            questsButtonNotification = questsButton.FindChild("Notification");
            // Each button needs a child named Notification with a Label child and a UIBumper. The
            // four blocks repeat the same lookups and hide the badge until a check finds something
            // to show.
            questsButtonNotificationCount = questsButtonNotification.FindChild("Label").GetComponent<UILabel>();
            questsButtonNotificationBumper = questsButtonNotification.GetComponent<UIBumper>();
            questsButtonNotification.gameObject.SetActive(false);

            // Activities
            activitiesButtonNotification = activitiesButton.FindChild("Notification");
            activitiesButtonNotificationCount = activitiesButtonNotification.FindChild("Label").GetComponent<UILabel>();
            activitiesButtonNotificationBumper = activitiesButtonNotification.GetComponent<UIBumper>();
            activitiesButtonNotification.gameObject.SetActive(false);

            // Buildings
            buildingsButtonNotification = buildingsButton.FindChild("Notification");
            buildingsButtonNotificationCount = buildingsButtonNotification.FindChild("Label").GetComponent<UILabel>();
            buildingsButtonNotificationBumper = buildingsButtonNotification.GetComponent<UIBumper>();
            buildingsButtonNotification.gameObject.SetActive(false);

            // Chat
            chatButtonNotification = chatButton.FindChild("Notification");
            chatButtonNotificationBumper = chatButtonNotification.GetComponent<UIBumper>();
            chatButtonNotification.gameObject.SetActive(false);
        }

        /// <summary>
        /// Start this instance.
        /// </summary>
        public override void Start()
		{
			base.Start();
        }

        private Plugin __plugin;
        private Plugin _plugin
        {
            // Lazy lookup: the first non-null result is cached, and a null result is looked up
            // again on the next access.
            get { return null != __plugin ? __plugin : __plugin = Plugin.Instance; }
        }

        Quests.IQuestsProvider __questsProvider;
        Quests.IQuestsProvider _questsProvider
        {
            get { return __questsProvider != null ? __questsProvider : __questsProvider = _plugin.GetGameActor<Quests.IQuestsProvider>(); }
        }

        Activities.IActivityManager __activitiesProvider;
        Activities.IActivityManager _activitiesProvider
        {
            get { return __activitiesProvider != null ? __activitiesProvider : __activitiesProvider = _plugin.GetGameActor<Activities.IActivityManager>(); }
        }

        IMapLogicProvider __mapLogicProvider;
        IMapLogicProvider _mapLogicProvider
        {
            get { return __mapLogicProvider != null ? __mapLogicProvider : __mapLogicProvider = _plugin.GetGameActor<IMapLogicProvider>(); }
        }

        ZombieAttacks.IZombieAttackProvider __zombieAttackProvider;
        IZombieAttackProvider _zombieAttackProvider
        {
            // The actor is requested as IZombieAttackGlobalManager and stored as
            // IZombieAttackProvider.
            get { return __zombieAttackProvider != null ? __zombieAttackProvider : __zombieAttackProvider = _plugin.GetGameActor<IZombieAttackGlobalManager>(); }
        }

        IZombieBossProvider __zombieBossProvider;
        IZombieBossProvider _zombieBossProvider
        {
            get { return __zombieBossProvider != null ? __zombieBossProvider : __zombieBossProvider = _plugin.GetGameActor<IZombieBossProvider>(); }
        }

        IHQInventoryProvider __hqInventoryProvider;
        IHQInventoryProvider _hqInventoryProvider
        {
            get { return __hqInventoryProvider != null ? __hqInventoryProvider : __hqInventoryProvider = _plugin.GetGameActor<IHQInventoryProvider>(); }
        }

        Chat.IChatProvider __chatProvider;
        Chat.IChatProvider _chatProvider
        {
            get { return __chatProvider != null ? __chatProvider : __chatProvider = _plugin.GetGameActor<Chat.IChatProvider>(); }
        }

        public IFactionsProvider __factionsProvider;
        private IFactionsProvider _factionsProvider
        {
            get { return __factionsProvider != null ? __factionsProvider : __factionsProvider = _plugin.GetGameActor<IFactionsProvider>(); }
        }

        protected override void _onPluginReady()
        {
            // Providers are resolved through the plugin, so subscribing waits until it reports
            // ready.
            base._onPluginReady();

            _questsProvider.AddEventListener("EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED", OnChangeQuestsCollectableCount);
            _activitiesProvider.AddEventListener("EVT_ACTIVITY_WAS_REFRESHED", OnChangeActivitiesCount);
            _mapLogicProvider.AddEventListener("EVT_TASKS_LIST_RUNNING_TASK_CHANGED", OnChangeBuildingTasksCount);
            _chatProvider.AddEventListener("EVT_CHAT_UPDATED", OnChatUpdated);
            // Both chat events go to the same handler, which only rereads HasNewMessages.
            _chatProvider.AddEventListener("EVT_CHAT_HAS_NEW_MESSAGES_CHANGED", OnChatUpdated);

            // Passing true makes the first argument of each Bump false for this first check, while
            // event-driven checks pass true.
            OnCheckQuestsNotification(true);
            OnCheckActivitiesNotification(true);
            OnCheckBuildingTasksNotification(true);
            OnCheckChatNotification(true);
        }

        void OnCheckQuestsNotification()
        {
            OnCheckQuestsNotification(false);
        }

        /// <summary>
        /// With last at -1 and three collectable quests, the badge shows 3 and bumps. Another call
        /// at 3 changes nothing. A call at 0 hides it and stores 0, so a later 3 shows and bumps
        /// again.
        /// </summary>
        void OnCheckQuestsNotification(bool initialize)
        {
            // The provider may not be resolvable yet; the badge is then left as it is.
            if (_questsProvider == null)
            {
                return;
            }

            int collectableQuestsCount = _questsProvider.CollectableQuestsCount;
            if (collectableQuestsCount == 0)
            {
                questsButtonNotification.gameObject.SetActive(false);
            }
            else if (collectableQuestsCount != lastQuestsCollectableCount)
            {
                questsButtonNotification.gameObject.SetActive(true);
                questsButtonNotificationCount.text = collectableQuestsCount.ToString();
                // The bump runs only when the count differs from the last one shown, not on
                // repeated events with the same count.
                questsButtonNotificationBumper.Bump(!initialize, true);
            }
            lastQuestsCollectableCount = collectableQuestsCount;
        }

        public void OnChangeQuestsCollectableCount()
        {
            OnCheckQuestsNotification();
        }

        void OnCheckActivitiesNotification()
        {
            OnCheckActivitiesNotification(false);
        }

        void OnCheckActivitiesNotification(bool initialize)
        {
            if (_activitiesProvider == null)
            {
                return;
            }

            // Counts finished activities, with the same show, hide and bump rules as the quests
            // badge.
            int activitiesFinished = _activitiesProvider.NumberActivitiesFinished();
            if (activitiesFinished == 0)
            {
                activitiesButtonNotification.gameObject.SetActive(false);
            }
            else if (activitiesFinished != lastActivitiesCount)
            {
                activitiesButtonNotification.gameObject.SetActive(true);
                activitiesButtonNotificationCount.text = activitiesFinished.ToString();
                activitiesButtonNotificationBumper.Bump(!initialize, true);
            }
            lastActivitiesCount = activitiesFinished;
        }

        public void OnChangeActivitiesCount()
        {
            OnCheckActivitiesNotification();
        }

        void OnCheckBuildingTasksNotification()
        {
            OnCheckBuildingTasksNotification(false);
        }

        void OnCheckBuildingTasksNotification(bool initialize)
        {
            if (_mapLogicProvider == null)
            {
                return;
            }

            // Shows CollectableTasksCount, although the triggering event is the running-task
            // change.
            int tasksCount = _mapLogicProvider.CollectableTasksCount;
            if (tasksCount == 0)
            {
                buildingsButtonNotification.gameObject.SetActive(false);
            }
            else if (tasksCount != lastBuildingTasksCount)
            {
                buildingsButtonNotification.gameObject.SetActive(true);
                buildingsButtonNotificationCount.text = tasksCount.ToString();
                buildingsButtonNotificationBumper.Bump(!initialize, true);
            }
            lastBuildingTasksCount = tasksCount;
        }

        public void OnChangeBuildingTasksCount()
        {
            OnCheckBuildingTasksNotification();
        }

        void OnCheckChatNotification()
        {
            OnCheckChatNotification(false);
        }

        void OnCheckChatNotification(bool initialize)
        {
            if (_chatProvider == null)
            {
                return;
            }

            // No last value is kept, so every chat event while new messages exist bumps again. The
            // second Bump argument is false here, unlike the counted badges.
            if (!_chatProvider.HasNewMessages)
            {
                chatButtonNotification.gameObject.SetActive(false);
            }
            else
            {
                chatButtonNotification.gameObject.SetActive(true);
                chatButtonNotificationBumper.Bump(!initialize, false);
            }

        }

        public void OnChatUpdated()
        {
            OnCheckChatNotification();
        }

        public override void OnDestroy()
		{
            // The panel flags are static and would outlive this menu, so they are cleared here.
            mapUI = null;
			isQuestPanelOpened = false;
			isActivitesPanelOpened = false;
            isBuildingsPanelOpened = false;
            isChatPanelOpened = false;
            isSectorPanelOpened = false;

            // Unsubscribes through the fields captured in OnEnable, which are set only while the
            // menu has been enabled.
            if (zombieAttackProvider != null)
			{
				zombieAttackProvider.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", onWarningModeBegan);
				zombieAttackProvider = null;
			}

			if (bossProvider != null)
			{
				bossProvider.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", onWarningModeBegan);
				bossProvider = null;
			}

			// These checks go through the lazy properties, so a provider never resolved before is
			// looked up here.
			if (_questsProvider != null)
			{
				_questsProvider.RemoveEventListener("EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED", OnChangeQuestsCollectableCount);
			}
            
			if (_activitiesProvider != null)
			{
				_activitiesProvider.RemoveEventListener("EVT_ACTIVITY_WAS_REFRESHED", OnChangeActivitiesCount);
			}

			if (_mapLogicProvider != null)
			{
				_mapLogicProvider.RemoveEventListener("EVT_TASKS_LIST_RUNNING_TASK_CHANGED", OnChangeBuildingTasksCount);
			}

			if (_chatProvider != null)
			{
				_chatProvider.RemoveEventListener("EVT_CHAT_UPDATED", OnChatUpdated);
				_chatProvider.RemoveEventListener("EVT_CHAT_HAS_NEW_MESSAGES_CHANGED", OnChatUpdated);
			}
			
			base.OnDestroy();
		}

        public void OnEnable()
        {
            // Refreshes the MapUI reference each time the menu is enabled.
            mapUI = MapManagerProvider.MapUIManager;

            // Set the world map refs
            zombieAttackProvider = _zombieAttackProvider;
            bossProvider = _zombieBossProvider;

            // Warning listeners are added only when both providers resolve. If a boss runway or
            // zombie warning is already running, the handler runs at once so open panels close
            // immediately.
            if (bossProvider != null && zombieAttackProvider != null)
            {
                // Early detect the Zombie attack
                zombieAttackProvider.AddEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", onWarningModeBegan);
                bossProvider.AddEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", onWarningModeBegan);

                if (bossProvider.IsInRunwayMode || zombieAttackProvider.IsInWarningMode)
                {
                    onWarningModeBegan();
                }
            }

			// Show the building panel
			if( SceneManager.GetInstance().GetPreviousScene() == SceneType.SceneTypeTroops && SceneManager.GetInstance().GetData() != null && SceneManager.GetInstance().GetData() is ITerritory )
			{
				// On return from the troops scene with a territory as scene data, the buildings
				// panel opens on its informations view. Clearing the data stops it from reopening
				// on the next enable.
				BuildingsPanelUI panel = ShowBuildingsPanel();
				panel.OpenInformations = true;
				SceneManager.GetInstance().SetData( null );
			}

            // Initial state of notifications
            OnCheckQuestsNotification();
            OnCheckActivitiesNotification();

            // The sector button shows only if the factions provider resolves and reports owning a
            // faction vehicle; otherwise it is hidden.
            if(sectorButton != null) {
                if (_factionsProvider != null)
                    sectorButton.SetActive(_factionsProvider.DoIOwnFactionVehicle);
                else
                    sectorButton.SetActive(false);
            }

        }

        public static bool IsSidePanelOpened()
        {
            // True if any of the five static panel flags is set.
            return (isQuestPanelOpened || isActivitesPanelOpened || isBuildingsPanelOpened || isChatPanelOpened || isSectorPanelOpened);
        }

		public void Update()
		{
			if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
			{
				// Escape closes side panels only when no popup or bubble is showing; otherwise
				// this handler returns early.
				if (SOLDERA.UI.PopupManager.GetInstance().GetPopups() != null && SOLDERA.UI.PopupManager.GetInstance().GetPopups().Count > 0)
				{
					return;
				}
				
				if (SOLDERA.UI.BubbleManager.GetInstance().GetBubbles() != null && SOLDERA.UI.BubbleManager.GetInstance().GetBubbles().Count > 0)
				{
					return;
				}

				// Closes all five panels through their static Dispose calls.
				CloseBuildingsPanel();
				CloseActivityPanel();
				CloseQuestsPanel();
				CloseChatPanel();
			    CloseSidePanelSector();
			}
		}

		public void OnDisable()
		{
			// Forces the next quests and activities checks to show any nonzero count as new.
			lastQuestsCollectableCount = -1;
			lastActivitiesCount = -1;
		}
        #endregion
        #region ui control
        /// <summary>
        /// Executed on the warning mode begining.
        /// </summary>
        private void onWarningModeBegan()
        {
            // Close any open panels
            CloseBuildingsPanel();
            // All five side panels are closed when a zombie warning or boss runway begins.
            CloseActivityPanel();
            CloseQuestsPanel();
            CloseSidePanelSector();
            CloseChatPanel();
        }

        /// <summary>
		/// Shows the buildings panel.
		/// </summary>
		/// <returns>The buildings panel.</returns>
		public BuildingsPanelUI ShowBuildingsPanel()
        {
            // The other four panels are closed first, so opening the buildings panel replaces any
            // other side panel.
            CloseActivityPanel();
            CloseQuestsPanel();
            CloseChatPanel();
		    CloseSidePanelSector();


            BuildingsPanelUI panel = BuildingsPanelUI.Create();
            // The panel reports opening and closing its informations view through these callbacks.
            panel.OnOpenInformations = OnOpenBuildingInformations;
            panel.OnCloseInformations = OnCloseBuildingInformations;

            return panel;
        }

        /// <summary>
        /// Closes the buildings panel.
        /// </summary>
        public static void CloseBuildingsPanel()
        {
            // Static, so it can be called without a menu instance, as Update and
            // onWarningModeBegan do.
            BuildingsPanelUI.Dispose();
        }

        public void OnOpenBuildingInformations(UnityEngine.Transform transform)
        {
            // Hides the map's floating UI while building informations are shown.
            mapUI.HideFloatingUI();
        }

        public void OnCloseBuildingInformations(UnityEngine.Transform transform)
        {
            // With no selected territory there is no flow to return to.
            ITerritory selectedTerritory = _mapLogicProvider.SelectedTerritory;
            if (selectedTerritory == null)
            {
                return;
            }

            MapFlowUI mapFlowUI = MapManagerProvider.MapUIManagers.GetComponent<MapFlowUI>();
            // Returns to the selected territory's flow only when no popup or bubble is open.
            if (SOLDERA.UI.PopupManager.GetInstance().GetPopups().Count == 0 && SOLDERA.UI.BubbleManager.GetInstance().GetBubbles().Count == 0)
            {
                mapFlowUI.SelectFlow(selectedTerritory);
            }
        }

        public void OnCancelBuildingPanel(UnityEngine.Transform transform)
        {
            // Only plays the close sound; it is not assigned to any panel here.
            Sound.SoundFxManager.Instance.PlaySound(Sound.SoundIds.CLOSE_PANEL_DEFAULT);
        }

        /// <summary>
        /// Shows the quests panel.
        /// </summary>
        /// <returns>The quests panel.</returns>
        public QuestsPanelUI ShowQuestsPanel()
        {
            // Unlike the buildings panel, the quests panel hides floating UI as soon as it opens.
            mapUI.HideFloatingUI();
            CloseBuildingsPanel();
            CloseActivityPanel();
			CloseChatPanel();
		    CloseSidePanelSector();

            QuestsPanelUI panel = QuestsPanelUI.Create();
            // On cancel, the selected territory's flow is restored.
            panel.OnCancel = OnCancelQuestPanel;

            return panel;
        }

        /// <summary>
        /// Closes the quests panel.
        /// </summary>
        public static void CloseQuestsPanel()
        {
			QuestsPanelUI.Dispose();
        }

        public void OnCancelQuestPanel(UnityEngine.Transform transform)
        {
            // Same flow return as closing building informations, with an added check that the
            // current scene is the map.
            ITerritory selectedTerritory = _mapLogicProvider.SelectedTerritory;
            if (selectedTerritory == null)
            {
                return;
            }

			// Hack caca pour eviter de repasser au flow quand la page est quitée en changeant de scène.
			if(SOLDERA.UI.PopupManager.GetInstance().GetPopups().Count == 0 && SOLDERA.UI.BubbleManager.GetInstance().GetBubbles().Count == 0 && SceneManager.GetInstance().GetCurrentScene() == SceneType.SceneTypeMap)
            {
				MapFlowUI mapFlowUI = MapManagerProvider.MapUIManagers.GetComponent<MapFlowUI>();
				mapFlowUI.SelectFlow(selectedTerritory);
			}
        }

        /// <summary>
		/// Shows the activity panel.
		/// </summary>
		/// <returns>The activity panel.</returns>
		public ActivitiesPanelUI ShowActivityPanel()
        {
            CloseBuildingsPanel();
            CloseQuestsPanel();
            CloseChatPanel();
		    CloseSidePanelSector();

            // The activities panel gets no cancel callback.
            ActivitiesPanelUI panel = ActivitiesPanelUI.Create();
            return panel;
        }

        /// <summary>
        /// Closes the activity panel.
        /// </summary>
        public static void CloseActivityPanel()
        {
			ActivitiesPanelUI.Dispose();
        }

        /// <summary>
        /// Shows the chat panel.
        /// </summary>
        /// <returns>The chat panel.</returns>
        public ChatPanelUI ShowChatPanel()
        {
            CloseActivityPanel();
            CloseQuestsPanel();
            CloseBuildingsPanel();
            CloseSidePanelSector();

            ChatPanelUI panel = ChatPanelUI.Create();
            // The assigned handler is empty, so cancelling chat triggers nothing here.
            panel.OnCancel = OnCancelChatPanel;

            return panel;
        }

        public void OnCancelChatPanel(UnityEngine.Transform transform)
        {
        }

        /// <summary>
        /// Closes the chat panel.
        /// </summary>
        public static void CloseChatPanel()
        {
            ChatPanelUI.Dispose();
        }


        /// <summary>
        /// Shows the sector panel.
        /// </summary>
        /// <returns>The sector panel.</returns>
        public SectorsPanelUI ShowSidePanelSector()
        {
            CloseBuildingsPanel();
            CloseQuestsPanel();
            CloseChatPanel();
			CloseActivityPanel();
			
            // The other four panels are disposed before the sector panel is created.
            SectorsPanelUI panel = SectorsPanelUI.Create();
            return panel;
        }

        /// <summary>
        /// Closes the sector panel.
        /// </summary>
        public static void CloseSidePanelSector()
        {
			SectorsPanelUI.Dispose();
        }


        /// <summary>
        /// Close all side panels (useful when changing scene)
        /// </summary>
        public static void CloseAllSidePanels()
        {
            // Disposes every side panel through the same static calls used by Escape.
            CloseActivityPanel();
            CloseBuildingsPanel();
            CloseQuestsPanel();
            CloseChatPanel();
            CloseSidePanelSector();
        }

        /// <summary>
        /// Raises the buildings button event.
        /// </summary>
        public void OnBuildingsButton()
        {
            // Taps are ignored while the map UI is disabled; with no MapUI reference the panel
            // opens anyway.
            if (mapUI != null && !mapUI.EnableMapUI)
            {
                return;
            }

            ShowBuildingsPanel();
        }

		/// <summary>
		/// Raises the activity button event.
		/// </summary>
        public void OnActivityButton()
        {
            if (mapUI != null && !mapUI.EnableMapUI)
            {
                return;
            }

            ShowActivityPanel();
        }

        /// <summary>
        /// Raises the quests button event.
        /// </summary>
        public void OnQuestsButton()
        {
            if (mapUI != null && !mapUI.EnableMapUI)
            {
                return;
            }

            // Turns off the quests button highlight before showing the panel.
            mapUI.HighlightButton(MapButtonIndex.MapButtonQuests, false);


            ShowQuestsPanel();
        }

        /// <summary>
        /// Raises the sector button event.
        /// </summary>
        public void OnSidePanelSectorButton()
        {
            if (mapUI != null && !mapUI.EnableMapUI)
            {
                return;
            }

            ShowSidePanelSector();
        }

        public void OnChatButton()
        {
            if (mapUI != null && !mapUI.EnableMapUI)
            {
                return;
            }

            ShowChatPanel();
        }
        #endregion
    }
}
