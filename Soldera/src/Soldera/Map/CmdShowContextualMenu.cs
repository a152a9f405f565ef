/*
 * Shows the map's contextual menu when a sector event arrives. The first call builds the menu from
 * a prefab. Any previous selection is hidden, and the menu is shown with the buttons that fit the
 * player's faction and the sector's state. If the sector is still loading, the command stores its
 * id and subscribes to the sector manager's refresh event. It then handles that later call with
 * null data by looking the stored sector up again. Once the menu has appeared, the map tutorial
 * may start, but only if the manage button is active.
 */
using UnityEngine;
using SOLDERA.Sound;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Managers;
using Faction;
using System.Collections.Generic;
using SOLDERA.Tutorial;

namespace SOLDERA.Map {
    public class CmdShowContextualMenu : BasicController
    {
        private ISectorManager      sectorManager;
        private IFactionsManager    factionManager;

        private ContextualMenu contextualMenu;

        /// <summary>
        /// A value of -1 means no sector is waiting for a refresh; any other value is the id of a
        /// deferred sector.
        /// </summary>
        private long _lastSectorID = -1;

        public CmdShowContextualMenu(ISectorManager sectorManager, IFactionsManager factionManager, IEventDispatcher frontDispatcher)
    	{
            this.sectorManager = sectorManager;
            this.factionManager = factionManager;
        }

        private long lastSectorID
        {
            get {
                return _lastSectorID;
            }
            set {
                _lastSectorID = value;
            }
        }

        private void InitContextualMenu() {
            // The prefab is loaded from Resources and parented under the UI root's "Map" child. It
            // is placed at y -288 with unit scale.
            contextualMenu = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/UI/ContextualMenu/ContextualMenu")).GetComponent<ContextualMenu>();
            contextualMenu.gameObject.transform.parent = MapManagerProvider.MapUIManager.UiRoot.transform.FindChild("Map");
            contextualMenu.gameObject.transform.localPosition = new Vector3(0, -288);
            contextualMenu.gameObject.transform.localScale = Vector3.one;

            // All five button types are registered here. SetButtons later picks which ones appear
            // for a given sector.
            contextualMenu.AddButton(ContextualMenu.eButtonType.MANAGE_SECTOR,
                                    ContextualButtonFactory.GetButton(ContextualMenu.eButtonType.MANAGE_SECTOR));
            contextualMenu.AddButton(ContextualMenu.eButtonType.RECRUIT_SECTOR,
                                    ContextualButtonFactory.GetButton(ContextualMenu.eButtonType.RECRUIT_SECTOR));
            contextualMenu.AddButton(ContextualMenu.eButtonType.HISTORIQUE_SECTOR,
                                    ContextualButtonFactory.GetButton(ContextualMenu.eButtonType.HISTORIQUE_SECTOR));
            contextualMenu.GetButton(ContextualMenu.eButtonType.HISTORIQUE_SECTOR).NotifLabel = "0";
            contextualMenu.AddButton(ContextualMenu.eButtonType.LEADERBOARD_SECTOR,
                                    ContextualButtonFactory.GetButton(ContextualMenu.eButtonType.LEADERBOARD_SECTOR));
            contextualMenu.AddButton(ContextualMenu.eButtonType.CHAT_SECTOR,
                                    ContextualButtonFactory.GetButton(ContextualMenu.eButtonType.CHAT_SECTOR));

            // The tutorial check is hooked to run only after the menu has finished appearing.
            contextualMenu.OnDidAppear = new ContextualMenu.MenuContextualCallback(OnDidAppear);
        }

        public override void HandleEvent(string eventType, IEventData data)
        {
            // The refresh listener is removed first, so a deferred wait resumes at most once. This
            // also keeps the re-add below from registering the handler twice.
            sectorManager.RemoveEventListener("EVT_SECTOR_DID_REFRESH_SECTORS_ON_MAP", HandleEvent);

            SectorEvent secIdEvent = (SectorEvent) data;

            ISector currentSector;
            ISector previousSector = null;

            bool isLoading = false;

            // Null data with a stored id resumes the deferred sector. Resetting the id to -1 makes
            // it single-use.
            if (secIdEvent == null && lastSectorID > -1) {
                currentSector = sectorManager.GetSector(lastSectorID);
                lastSectorID = -1;
            }
            else {
                currentSector = secIdEvent.Sector;
                previousSector = secIdEvent.PreviousSector;
                isLoading = secIdEvent.IsLoading;
            }

            if (contextualMenu == null) {
                InitContextualMenu();
            }

            if (previousSector != null) {
                // A previously selected sector means the old menu is hidden before the new one is
                // set up.
                contextualMenu.Hide(false);
            }

            if (currentSector != null) {
                if (!isLoading) {
                    List<ContextualMenu.eButtonType> buttonList = new List<ContextualMenu.eButtonType>();

                    // Faction members get MANAGE only on COVETED, IN_LEADERBOARD or LEADER sectors
                    // that hold at least one territory, and they always get CHAT. Everyone gets
                    // LEADERBOARD. So a non-member sees LEADERBOARD alone, and a member leading a
                    // sector with territory sees MANAGE, CHAT and LEADERBOARD.
                    bool iAmInAFaction = factionManager.DoIBelongToAFaction;
                    if (iAmInAFaction) {
                        if (currentSector.StateOfMyFaction == FactionStateOnSector.COVETED
                            || currentSector.StateOfMyFaction == FactionStateOnSector.IN_LEADERBOARD
                            || currentSector.StateOfMyFaction == FactionStateOnSector.LEADER) {
                            if (currentSector.HaveAtLeastOneTerritory) {
                                buttonList.Add(ContextualMenu.eButtonType.MANAGE_SECTOR);
                            }
                        }

                        buttonList.Add(ContextualMenu.eButtonType.CHAT_SECTOR);
                    }

                    buttonList.Add(ContextualMenu.eButtonType.LEADERBOARD_SECTOR);

                    contextualMenu.SetButtons(buttonList);
                    contextualMenu.SelectedSector = currentSector;
                    contextualMenu.Show();
                }
                else {
                    // The menu is deferred while loading. The id is kept and the refresh event
                    // will call HandleEvent again.
                    lastSectorID = secIdEvent.Sector.SectorId;
                    sectorManager.AddEventListener("EVT_SECTOR_DID_REFRESH_SECTORS_ON_MAP", HandleEvent);
                }
            }
        }

        public void OnDidAppear(ContextualMenu menu)
        {
            if (contextualMenu == null)             return;

            Transform manageSectorButton = contextualMenu.GetButtonTransform(ContextualMenu.eButtonType.MANAGE_SECTOR);

            // SI LE BOUTON NEST PAS ACTIF, C EST QUE LE JOUEUR EST EN MODE OBSERVATEUR
            // DANS CE CAS LA, ON DISPATCH PAS DE TUTO
            if (manageSectorButton == null || manageSectorButton.gameObject.activeSelf == false)   return;

            // The map-scene tutorial is checked only after the menu shows an active manage button.
            TutorialPanel.Check(null, CmdTutoEventTutorialStart.TAG_SCENE_MAP);
        }

    	public override void Dispose()
        {
            // Dispose drops any pending refresh subscription and destroys the instantiated menu
            // object, so no listener outlives the command.
            factionManager  = null;            

            if (sectorManager != null)
    		{
    			sectorManager.RemoveEventListener("EVT_SECTOR_DID_REFRESH_SECTORS_ON_MAP",
                                                          HandleEvent);
    			sectorManager = null;
    		}

            if (null != contextualMenu && null != contextualMenu.gameObject)
            {
                GameObject.Destroy(contextualMenu.gameObject);
            }

            contextualMenu = null;
    		base.Dispose();
    	}
    }
}
