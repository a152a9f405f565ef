/*
 * Tracks every open popup in one list, kept in the order the popups were added, so the last entry
 * counts as topmost. A single shared instance is created lazily and reached through the static
 * accessors. AddPopup and RemovePopup each update that list, then re-place one shared dimming
 * background under the topmost popup that asks for one, then switch the map off or back on for a
 * few full-screen popup types, and finally notify registered listeners. The Close methods first
 * copy out the popups they will close, then remove and dispose each one. The many Create methods
 * each load a prefab from Resources, configure its popup component and call Show before returning
 * it.
 */
using SOLDERA.Header;
using SOLDERA.Map;
using System;
using System.Collections.Generic;
using UnityEngine;
using ZombieAttacks;
using Influence;
using HQ;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;

namespace SOLDERA.UI
{
    /// <summary>
    /// The list order is the only stacking record: depth queries read the last entry, and
    /// background placement scans from the end backward.
    /// </summary>
    public class PopupManager
    {
        /// <summary>
        /// Single background object shared by all popups; it is null whenever no open popup wants a
        /// background, and OnRearrangeBackground builds it on first need and moves it between
        /// popups afterwards.
        /// </summary>
        private PopupBackground popupBackground;
        /// <summary>
        /// Live list handed out by GetPopups; code that edits it directly skips the background
        /// rearrangement, map toggling and listener callbacks that AddPopup and RemovePopup
        /// perform.
        /// </summary>
        private List<Popup> allPopups = new List<Popup>();
        /// <summary>
        /// Observers told about each popup passed to AddPopup or RemovePopup; the list is walked
        /// from its end, so the most recently added listener is called first.
        /// </summary>
        private List<IPopupListener> listeners = new List<IPopupListener>();

        /// <summary>
        /// One event object is reused for every map activation dispatch from ShowBackground instead
        /// of allocating one per call.
        /// </summary>
        private MapActivationEvent     _mapActivationEvent = new MapActivationEvent();
        /// <summary>
        /// Only the keys are read, through ContainsKey on the popup's exact runtime type, so a
        /// subclass of a listed type does not match; the bool values are never consulted.
        /// </summary>
        private Dictionary<Type, bool> noBackgroundPopups  = new Dictionary<Type, bool>();
        
        public PopupManager ( )
        {
            // Dictionary.Add throws on a duplicate key, so each type can be listed only once here.
            noBackgroundPopups.Add(typeof(PopupVehicleShop), true);
            noBackgroundPopups.Add(typeof(PopupShop), true);
            noBackgroundPopups.Add(typeof(PopupLeaderboard), true);
            noBackgroundPopups.Add(typeof(PopupUserFaction), true);
        }

        /** Singleton instance. */
        private static PopupManager instance = null;

#region Singleton pattern
        /// <summary>
        /// Reports whether the singleton exists without creating it, which GetInstance would do as
        /// a side effect.
        /// </summary>
        public static bool IsInstance()
        {
            if (instance == null) 
            {
                return false;
            }
            
            return true;
        }
        
        /// <summary>
        /// Creates the manager on first call and returns the same object afterwards until
        /// ReleaseInstance drops it.
        /// </summary>
        public static PopupManager GetInstance()
        {
            if (instance == null)
            {
                // Create singleton instance.
                instance = new PopupManager();
            }
            
            return instance;
        }
        
        /// <summary>
        /// Drops only the static reference; open popups, listeners and the background object are
        /// not touched, and the next GetInstance call starts with an empty manager.
        /// </summary>
        public static void ReleaseInstance()
        {
            if (instance != null)
            {
                // Free singleton instance.
                instance = null;
            }
        }

#endregion

        public void OnDidEnterForeground()
        {
        }

        /// <summary>
        /// Collects the flagged popups first and closes them in a second pass, because RemovePopup
        /// shrinks allPopups: with [A, B, C] and A and B flagged, removing A at i = 0 would shift B
        /// to index 0 and the next step, i = 1, would visit C and skip B.
        /// </summary>
        public void OnWillEnterBackground()
        {
            IList<Popup> popupsToCloseOnEnterBackground = new List<Popup>();
            for (int i = 0; i < GetPopups().Count; ++i)
            {
                Popup popup = GetPopups()[i];
                if (popup.isCloseOnEnterBackground)
                {
                    popupsToCloseOnEnterBackground.Add(popup);
                }
            }

            // Each popup is detached from the manager (background, map state, listeners) before
            // Dispose runs on it, oldest first.
            while (popupsToCloseOnEnterBackground.Count > 0)
            {
                Popup popup = popupsToCloseOnEnterBackground[0];
                
                popupsToCloseOnEnterBackground.Remove(popup);
                RemovePopup(popup);
                popup.Dispose();
            }

            popupsToCloseOnEnterBackground.Clear();
            popupsToCloseOnEnterBackground = null;
        }

        /// <summary>
        /// Returns the live list itself, not a copy, so the caller sees later changes and can alter
        /// manager state.
        /// </summary>
        public List<Popup> GetPopups()
        {
            return allPopups;
        }

        /// <summary>
        /// Scans from the oldest popup, so with two open popups of type T the earlier one is
        /// returned; the is test also matches subclasses of T, and null comes back when nothing
        /// matches.
        /// </summary>
        public T GetPopup<T>() where T : Popup
        {
            for (int i = 0; i < allPopups.Count; ++i)
            {
                if (allPopups[i] is T)
                {
                    return (T)allPopups[i];
                }
            }
            return null;
        }

        /// <summary>
        /// AddPopup passes mode = false and RemovePopup passes true; only popup types registered in
        /// noBackgroundPopups cause any effect, and every other type returns without doing
        /// anything.
        /// </summary>
        private void ShowBackground(Popup popup,bool mode)
        {
            if(noBackgroundPopups.ContainsKey(popup.GetType()))
            {
                // The dispatch is skipped, not queued, when the plugin or its front dispatcher is
                // missing, so the map state is then left unchanged.
                if (null != Plugin.Instance && Plugin.Instance.FrontDispatcher != null)
                {
                    Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTR_ACTIVATE_DEACTIVATE_MAP", _mapActivationEvent.SetParam(popup, mode, false));
                }

                #region SOLDERA-4953 - Map not rendered in Iphone4 after backing on HQ
                // On low quality the map's frame buffer object and the header's frame buffer quad
                // are also toggled with mode.
                if (QualityManager.IsLowQuality())
                {
                    // The scene is read once; on closing a popup (mode = true) the header quad is
                    // re-enabled only in the map scene and is forced off in any other scene, so it
                    // can end up inactive even after the last such popup closes.
                    SceneType sceneType = SceneManager.Instance.GetCurrentScene();
                    
                    // Both objects are null-checked so the toggle works in scenes where either
                    // frame buffer is missing.
                    if (Map.Map.Instance.HqMapFrameBuffer != null)
                    {
                        Map.Map.Instance.HqMapFrameBuffer.SetActive(mode);
                    }
                    if (HeaderUI.FrameBufferQuadTransform != null)
                    {
                        if (sceneType == SceneType.SceneTypeMap)
                        {
                            HeaderUI.FrameBufferQuadTransform.gameObject.SetActive(mode);
                        }
                        else
                        {
                            HeaderUI.FrameBufferQuadTransform.gameObject.SetActive(false);
                        }
                    }
                }
            }
                #endregion
        }

        /// <summary>
        /// Order matters: the popup joins the list first so OnRearrangeBackground can pick it, then
        /// the map is toggled, then listeners run. There is no duplicate check, so adding the same
        /// popup twice leaves two entries, and a single RemovePopup clears only one of them.
        /// </summary>
        public void AddPopup(Popup popup)
        {
            GetPopups().Add(popup);
            OnRearrangeBackground();

            ShowBackground(popup,false);
            // Walking backward keeps the not-yet-visited indices valid when a listener removes
            // itself from inside its callback.
            for (int i = listeners.Count - 1; i >= 0; --i)
            {
                IPopupListener listener = null;
                // If callbacks shrink the listener list by more than one entry, a later index can
                // fall out of range; the catch logs it and skips that slot rather than aborting
                // the loop.
                try { listener = listeners[i]; }
                catch (Exception ex) 
                {
                    listener = null;
                    Debug.Log("PopupManager - Exception - AddPopup - " + ex.Message); 
                }

                if (listener != null)
                {
                    listener.OnAppearPopup(popup);
                }
            }
        }

        /// <summary>
        /// List.Remove drops only the first matching entry and returns false if the popup is
        /// absent, yet the background, map and listener steps still run in that case. The popup is
        /// not disposed here; the Close methods do that after calling this.
        /// </summary>
        public void RemovePopup(Popup popup)
        {
            GetPopups().Remove(popup);
            OnRearrangeBackground();

            ShowBackground(popup, true);
            // Same backward walk and out-of-range guard as in AddPopup, so listeners can
            // unregister while being notified.
            for (int i = listeners.Count - 1; i >= 0; --i)
            {
                IPopupListener listener = null;
                try { listener = listeners[i]; }
                catch (Exception ex) 
                {
                    listener = null;
                    Debug.Log("PopupManager - Exception - RemovePopup - " + ex.Message); 
                }

                if (listener != null)
                {
                    listener.OnDisappearPopup(popup);
                }
            }
        }

        /// <summary>
        /// Clears the list and hides the background, but notifies no listener, restores no map
        /// state and disposes no popup, so their game objects stay in the scene.
        /// </summary>
        public void RemoveAllPopups()
        {
            GetPopups().Clear();
            OnRearrangeBackground();
        }

        /// <summary>
        /// Always takes index 0, and each RemovePopup call removes that entry, so the loop closes
        /// popups oldest first and stops once the list is empty.
        /// </summary>
        public void CloseAllPopups()
        {
            while(GetPopups().Count > 0)
            {
                Popup popup = GetPopups()[0];

                RemovePopup(popup);
                popup.Dispose();
            }
        }

        /// <summary>
        /// Uses the same two-pass collect-then-close pattern as OnWillEnterBackground so that
        /// removing entries does not skip any popup of the category.
        /// </summary>
        public void ClosePopupsWithCategory(Popup.Category category)
        {
            IList<Popup> popupsToClose = new List<Popup>();
            for (int i = 0; i < GetPopups().Count; ++i)
            {
                Popup popup = GetPopups()[i];
                if (popup.GetCategory() == category)
                {
                    popupsToClose.Add(popup);
                }
            }

            // Popups close in the order they were added, each removed from the manager before it
            // is disposed.
            while (popupsToClose.Count > 0)
            {
                Popup popup = popupsToClose[0];

                popupsToClose.Remove(popup);
                RemovePopup(popup);
                popup.Dispose();
            }

            popupsToClose.Clear();
            popupsToClose = null;
        }

        /// <summary>
        /// Mirror of ClosePopupsWithCategory: every popup whose category differs is closed, and
        /// popups of the given category stay open in their original order.
        /// </summary>
        public void ClosePopupsExceptCategory(Popup.Category category)
        {
            IList<Popup> popupsToClose = new List<Popup>();
            for (int i = 0; i < GetPopups().Count; ++i)
            {
                Popup popup = GetPopups()[i];
                if (popup.GetCategory() != category)
                {
                    popupsToClose.Add(popup);
                }
            }

            while (popupsToClose.Count > 0)
            {
                Popup popup = popupsToClose[0];

                popupsToClose.Remove(popup);
                RemovePopup(popup);
                popup.Dispose();
            }

            popupsToClose.Clear();
            popupsToClose = null;
        }

        /// <summary>
        /// Returns the highest UIPanel depth in the topmost popup, its own panel and its children
        /// included, or ZZConstants.DEPTH_POPUP when no popup is open. Example: a root panel at 10
        /// with child panels at 12 and 11 gives 12. The topmost popup must carry a UIPanel on its
        /// root, otherwise reading depth fails.
        /// </summary>
        public int GetLastPopupDepth()
        {
            if (GetPopups().Count == 0)
            {
                return ZZConstants.DEPTH_POPUP;
            }
            else
            {
                Popup lastPopup = GetPopups()[GetPopups().Count - 1];
                // Seeds the maximum with the root panel; Unity's GetComponentsInChildren also
                // returns the root's own component, so the loop compares against it again.
                int depth = lastPopup.GetComponent<UIPanel>().depth;

                foreach (UIPanel panel in lastPopup.GetComponentsInChildren<UIPanel>())
                {
                    if (panel.depth > depth)
                    {
                        depth = panel.depth;
                    }
                }

                return depth;
            }
        }

        /// <summary>
        /// Same scan as GetLastPopupDepth plus 2, except when the list is empty, which returns
        /// DEPTH_POPUP with no offset. Example: a highest panel of 12 gives 14. The gap leaves
        /// depth - 1, which OnRearrangeBackground gives to the shared background, above the
        /// previous popup: 13 here, provided the new popup's GetDepth reports 14.
        /// </summary>
        public int GetNextPopupDepth()
        {
            if (GetPopups().Count == 0)
            {
                return ZZConstants.DEPTH_POPUP;
            }
            else
            {
                Popup lastPopup = GetPopups()[GetPopups().Count - 1];
                int depth = lastPopup.GetComponent<UIPanel>().depth;

                foreach (UIPanel panel in lastPopup.GetComponentsInChildren<UIPanel>())
                {
                    if (panel.depth > depth)
                    {
                        depth = panel.depth;
                    }
                }

                return depth + 2;
            }
        }

        /**
         * Find popup for the popup background
         */
        private Popup GetPopupForBackground()
        {
            // Searches from the topmost popup down, so the background goes under the highest popup
            // that wants one, even when popups above it do not.
            for (int i = GetPopups().Count - 1; i >= 0; --i)
            {
                Popup popup = GetPopups()[i];
                if (popup.IsShowBackground())
                {
                    return popup;
                }
            }
            return null;
        }

        /**
         * Background
         */
        private void OnRearrangeBackground()
        {
            // Three outcomes: with no popup open, or none wanting a background, the background is
            // hidden and forgotten; when the chosen popup is PopupWelcomeRewards the current
            // background is left exactly where it is; otherwise the background is created or moved
            // under the chosen popup.
            if (GetPopups().Count == 0)
            {
                if (popupBackground != null)
                {
                    popupBackground.Hide();
                }
                popupBackground = null;
            }
            else
            {
                // Null here means every open popup returned false from IsShowBackground.
                Popup popupForBackground = GetPopupForBackground();
                if (popupForBackground == null)
                {
                    if (popupBackground != null)
                    {
                        popupBackground.Hide();
                    }
                    popupBackground = null;
                }
                else
                {
                    // For this type nothing is created, moved or hidden, so an existing background
                    // stays attached to whichever popup held it before.
                    if (popupForBackground is PopupWelcomeRewards)
                    {
                        // nothing to do
                    }
                    else
                    {
                        if (popupBackground == null)
                        {
                            // Resources.Load returns null for a missing path, and Instantiate then
                            // throws, so the prefab must exist at this path.
                            GameObject popupBackgorundGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupBackground"));
                            popupBackground = popupBackgorundGO.GetComponent<PopupBackground>();
                            // Parenting to the popup makes the background follow that popup's
                            // transform; Unity keeps the world position when parent is set, so
                            // local position and scale are reset right after to center it at unit
                            // scale.
                            popupBackground.gameObject.transform.parent = popupForBackground.gameObject.transform;
                            popupBackground.transform.localPosition = Vector3.zero;
                            popupBackground.transform.localScale = Vector3.one;
                            // One below the popup's depth draws the background directly under that
                            // popup while staying above popups lower in the stack, for example 13
                            // under a popup at 14.
                            popupBackground.transform.GetComponent<UIPanel>().depth = popupForBackground.GetDepth() - 1;
                            // Show is called only when the background is first built; the reuse
                            // branch below never calls it again.
                            popupBackground.Show();
                        }
                        else
                        {
                            // Reuse path: the existing background is moved to the newly chosen
                            // popup and given the same reset transform and depth - 1.
                            popupBackground.gameObject.transform.parent = popupForBackground.gameObject.transform;
                            popupBackground.transform.localPosition = Vector3.zero;
                            popupBackground.transform.localScale = Vector3.one;
                            // Only this branch re-enables the background's UIPanel; the creation
                            // branch leaves it in its prefab state.
                            popupBackground.transform.GetComponent<UIPanel>().enabled = true;
                            popupBackground.transform.GetComponent<UIPanel>().depth = popupForBackground.GetDepth() - 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each Create method follows the same steps: instantiate a prefab by its Resources path,
        /// fetch the popup component, set flags and data, then Show. Every setter runs before Show
        /// so the popup has its content when it appears. A prefab that lacks the component makes
        /// GetComponent return null, and the next line then fails.
        /// </summary>
        public PopupMessage CreatePopupMessage(string title, string message)
        {
            GameObject popupMessageGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupMessage"));
            PopupMessage popupMessage = popupMessageGO.GetComponent<PopupMessage>();
            popupMessage.NeedPlayOpenSound = true;
            popupMessage.NeedPlayCloseSound = true;
            // Title and message are set before Show so the first displayed frame already holds the
            // text.
            popupMessage.SetTitle(title);
            popupMessage.SetMessage(message);
            popupMessage.Show();
            return popupMessage;
        }

        /// <summary>
        /// Same pattern as CreatePopupMessage with a message only and no title.
        /// </summary>
        public PopupGeolocInfo CreatePopupGeolocInfo(string message)
        {
            GameObject popupGeolocInfoGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupGeolocInfo"));
            PopupGeolocInfo popupGeolocInfo = popupGeolocInfoGO.GetComponent<PopupGeolocInfo>();
            popupGeolocInfo.NeedPlayOpenSound = true;
            popupGeolocInfo.NeedPlayCloseSound = true;
            popupGeolocInfo.SetMessage(message);
            popupGeolocInfo.Show();
            return popupGeolocInfo;
        }

        /// <summary>
        /// Turns off closing by a touch on the background before Show, so this popup can only be
        /// dismissed through its own controls.
        /// </summary>
        public PopupGeolocFailed CreatePopupGeolocFailed()
        {
            GameObject popupGeolocInfoGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupGeolocFailed"));
            PopupGeolocFailed popupGeolocInfo = popupGeolocInfoGO.GetComponent<PopupGeolocFailed>();
            popupGeolocInfo.NeedPlayOpenSound = true;
            popupGeolocInfo.NeedPlayCloseSound = true;
            popupGeolocInfo.SetCancelOnTouchBackground(false);
            popupGeolocInfo.Show();
            return popupGeolocInfo;
        }

        /// <summary>
        /// The no and yes arguments are the two button labels, set in that order along with the
        /// title and question text.
        /// </summary>
        public PopupQuestion CreatePopupQuestion(string title, string question, string no, string yes)
        {
            GameObject popupQuestionGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupQuestion"));
            PopupQuestion popupQuestion = popupQuestionGO.GetComponent<PopupQuestion>();
            popupQuestion.NeedPlayOpenSound = true;
            popupQuestion.NeedPlayCloseSound = true;
            popupQuestion.SetTitle(title);
            popupQuestion.SetMessage(question);
            popupQuestion.SetNo(no);
            popupQuestion.SetYes(yes);
            popupQuestion.Show();
            return popupQuestion;
        }

        /// <summary>
        /// The data object is passed through untyped; its expected shape is decided by
        /// PopupAccelerate.SetData.
        /// </summary>
        public PopupAccelerate CreatePopupAccelerate(string title, string message, object data)
        {
            GameObject popupAccelerateGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupAccelerate"));
            PopupAccelerate popupAccelerate = popupAccelerateGO.GetComponent<PopupAccelerate>();
            popupAccelerate.NeedPlayOpenSound = true;
            popupAccelerate.NeedPlayCloseSound = true;
            popupAccelerate.SetTitle(title);
            popupAccelerate.SetMessage(message);
            popupAccelerate.SetData(data);
            popupAccelerate.Show();
            return popupAccelerate;
        }

        /// <summary>
        /// Opens vehicle details for the given data object with open and close sounds enabled.
        /// </summary>
        public PopupVehicleInfo CreatePopupVehicleInfo(object data)
        {
            GameObject popupVehicleInfoGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupVehicleInfo"));
            PopupVehicleInfo popupVehicleInfo = popupVehicleInfoGO.GetComponent<PopupVehicleInfo>();
            popupVehicleInfo.NeedPlayOpenSound = true;
            popupVehicleInfo.NeedPlayCloseSound = true;

            popupVehicleInfo.SetData(data);
            popupVehicleInfo.Show();
            return popupVehicleInfo;
        }

        /// <summary>
        /// Data is cast to IVehicleOwned, so anything else throws InvalidCastException, and null
        /// data fails when VehicleType is read.
        /// </summary>
        public PopupVehicleUpgrade CreatePopupVehicleUpgrade(object data)
        {
            // Only vehicles
            IVehicleOwned vehicle = (IVehicleOwned)data;

            GameObject popupVehicleUpgradeGO = null;
            // RV vehicles load a separate prefab, which must still carry a PopupVehicleUpgrade
            // component (or a subclass) for the lookup below to succeed.
            if(vehicle.VehicleType == VehicleType.RV)
            {
                popupVehicleUpgradeGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupRVUpgrade"));
            }
            else
            {
                popupVehicleUpgradeGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupVehicleUpgrade"));
            }

            PopupVehicleUpgrade popupVehicleUpgrade = popupVehicleUpgradeGO.GetComponent<PopupVehicleUpgrade>();
            popupVehicleUpgrade.NeedPlayOpenSound = true;
            popupVehicleUpgrade.NeedPlayCloseSound = true;

            popupVehicleUpgrade.SetData(data);
            popupVehicleUpgrade.Show();
            return popupVehicleUpgrade;
        }

        /// <summary>
        /// Same pattern for building upgrades; the data object goes to SetData untouched.
        /// </summary>
        public PopupBuildingUpgrade CreatePopupBuildingUpgrade(object data)
        {
            GameObject popupBuildingUpgradeGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupBuildingUpgrade"));
            PopupBuildingUpgrade popupBuildingUpgrade = popupBuildingUpgradeGO.GetComponent<PopupBuildingUpgrade>();
            popupBuildingUpgrade.NeedPlayOpenSound = true;
            popupBuildingUpgrade.NeedPlayCloseSound = true;

            popupBuildingUpgrade.SetData(data);
            popupBuildingUpgrade.Show();
            return popupBuildingUpgrade;
        }

        /// <summary>
        /// Same pattern for constructing a new building.
        /// </summary>
        public PopupBuildingBuild CreatePopupBuildingBuild(object data)
        {
            GameObject popupBuildingBuildingGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupBuildingBuild"));
            PopupBuildingBuild popupBuildingBuild = popupBuildingBuildingGO.GetComponent<PopupBuildingBuild>();
            popupBuildingBuild.NeedPlayOpenSound = true;
            popupBuildingBuild.NeedPlayCloseSound = true;

            popupBuildingBuild.SetData(data);
            popupBuildingBuild.Show();
            return popupBuildingBuild;
        }

        /// <summary>
        /// Takes a typed IBuildingOwned rather than object, though it still reaches the popup
        /// through SetData.
        /// </summary>
        public PopupBuildingMove CreatePopupBuildingMove(IBuildingOwned building)
        {
            GameObject popupBuildingMovingGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupBuildingMove"));
            PopupBuildingMove popupBuildingMove = popupBuildingMovingGO.GetComponent<PopupBuildingMove>();
            popupBuildingMove.NeedPlayOpenSound = true;
            popupBuildingMove.NeedPlayCloseSound = true;
            popupBuildingMove.SetData(building);
            popupBuildingMove.Show();
            return popupBuildingMove;
        }

        /// <summary>
        /// Shows the outcome of a scouting action built from the given data.
        /// </summary>
        public PopupScoutResult CreatePopupScoutResult(object data)
        {
            GameObject popupScoutResultGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupScoutResult"));
            PopupScoutResult popupScoutResult = popupScoutResultGO.GetComponent<PopupScoutResult>();
            popupScoutResult.NeedPlayOpenSound = true;
            popupScoutResult.NeedPlayCloseSound = true;

            popupScoutResult.SetData(data);
            popupScoutResult.Show();
            return popupScoutResult;
        }

        /// <summary>
        /// Single-troop upgrade popup; CreatePopupTroopsUpgrade below is a separate prefab that
        /// takes no data.
        /// </summary>
        public PopupTroopUpgrade CreatePopupTroopUpgrade(object data)
        {
            GameObject popupTroopUpgradeGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupTroopUpgrade"));
            PopupTroopUpgrade popupTroopUpgrade = popupTroopUpgradeGO.GetComponent<PopupTroopUpgrade>();
            
            popupTroopUpgrade.NeedPlayOpenSound = true;
            popupTroopUpgrade.NeedPlayCloseSound = true;

            popupTroopUpgrade.SetData(data);
            popupTroopUpgrade.Show();

            return popupTroopUpgrade;
        }

        public PopupTroopInfo CreatePopupTroopInfo(object data)
        {
            GameObject popupTroopInfoGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupTroopInfo"));
            PopupTroopInfo popupTroopInfo = popupTroopInfoGO.GetComponent<PopupTroopInfo>();
            
            popupTroopInfo.NeedPlayOpenSound = true;
            popupTroopInfo.NeedPlayCloseSound = true;

            popupTroopInfo.SetData(data);
            popupTroopInfo.Show();

            return popupTroopInfo;
        }

        /// <summary>
        /// No data is passed; the popup receives nothing before Show.
        /// </summary>
        public PopupTroopsUpgrade CreatePopupTroopsUpgrade()
        {
            GameObject popupTroopsUpgradeGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupTroopsUpgrade"));
            PopupTroopsUpgrade popupTroopsUpgrade = popupTroopsUpgradeGO.GetComponent<PopupTroopsUpgrade>();
            
            popupTroopsUpgrade.NeedPlayOpenSound = true;
            popupTroopsUpgrade.NeedPlayCloseSound = true;
            popupTroopsUpgrade.Show();

            return popupTroopsUpgrade;
        }

        /// <summary>
        /// Convenience overload that calls the data overload with null, so PopupVehicleShop.SetData
        /// must accept null.
        /// </summary>
        public PopupVehicleShop CreatePopupVehicleShop()
        {
            return CreatePopupVehicleShop(null);
        }

        /// <summary>
        /// PopupVehicleShop is a key in noBackgroundPopups, so adding or removing it also switches
        /// the map off or back on through ShowBackground.
        /// </summary>
        public PopupVehicleShop CreatePopupVehicleShop(object data)
        {
            GameObject popupVehicleShopGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupVehicleShop"));
            PopupVehicleShop popupVehicleShop = popupVehicleShopGO.GetComponent<PopupVehicleShop>();
            
            popupVehicleShop.NeedPlayOpenSound = true;
            popupVehicleShop.NeedPlayCloseSound = true;

            popupVehicleShop.SetData(data);
            popupVehicleShop.Show();

            return popupVehicleShop;
        }

        /// <summary>
        /// PopupShop is also in noBackgroundPopups, so it toggles the map the same way.
        /// </summary>
        public PopupShop CreatePopupShop()
        {
            GameObject popupShopGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupShop"));
            PopupShop popupShop= popupShopGO.GetComponent<PopupShop>();
            
            popupShop.NeedPlayOpenSound = true;
            popupShop.NeedPlayCloseSound = true;
            popupShop.Show();

            return popupShop;
        }

        /// <summary>
        /// Same pattern for the weak-currency shortage; the data object goes to SetData unchanged.
        /// </summary>
        public PopupNotEnoughWeakCurrency CreatePopupNotEnoughWeakCurrency(object data)
        {
            GameObject popupAccelerateGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupNotEnoughWeakCurrency"));
            PopupNotEnoughWeakCurrency popupNotEnoughGold = popupAccelerateGO.GetComponent<PopupNotEnoughWeakCurrency>();
            popupNotEnoughGold.NeedPlayOpenSound = true;
            popupNotEnoughGold.NeedPlayCloseSound = true;

            popupNotEnoughGold.SetData(data);

            popupNotEnoughGold.Show();

            return popupNotEnoughGold;
        }

        /// <summary>
        /// Same pattern for the strong-currency shortage.
        /// </summary>
        public PopupNotEnoughStrongCurrency CreatePopupNotEnoughStrongCurrency(object data)
        {
            GameObject popupAccelerateGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupNotEnoughStrongCurrency"));
            PopupNotEnoughStrongCurrency popupNotEnoughGold = popupAccelerateGO.GetComponent<PopupNotEnoughStrongCurrency>();
            popupNotEnoughGold.NeedPlayOpenSound = true;
            popupNotEnoughGold.NeedPlayCloseSound = true;

            popupNotEnoughGold.SetData(data);

            popupNotEnoughGold.Show();

            return popupNotEnoughGold;
        }

        /// <summary>
        /// This is the only Create method here that turns the open sound off while keeping the
        /// close sound on. It loads the prefab named PopupFightResultNew, whose name differs from
        /// the component type.
        /// </summary>
        public PopupFightResult CreatePopupFightResult(object data)
        {
            GameObject popupAttackResultGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupFightResultNew"));
            PopupFightResult popupFightResult = popupAttackResultGO.GetComponent<PopupFightResult>();
            popupFightResult.NeedPlayOpenSound = false;
            popupFightResult.NeedPlayCloseSound = true;
            popupFightResult.SetData(data);
            popupFightResult.Show();
            return popupFightResult;
        }

        /// <summary>
        /// No data; only sounds are set before Show.
        /// </summary>
        public PopupBusy CreatePopupBusy()
        {
            GameObject popupBusyGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupBusy"));
            PopupBusy popupBusy = popupBusyGO.GetComponent<PopupBusy>();
            popupBusy.NeedPlayOpenSound = true;
            popupBusy.NeedPlayCloseSound = true;
            popupBusy.Show();
            return popupBusy;
        }

        /// <summary>
        /// No data; only sounds are set before Show.
        /// </summary>
        public PopupSendScout CreatePopupSendScout()
        {
            GameObject popupSendScoutGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupSendScout"));
            PopupSendScout popupSendScout = popupSendScoutGO.GetComponent<PopupSendScout>();
            popupSendScout.NeedPlayOpenSound = true;
            popupSendScout.NeedPlayCloseSound = true;
            popupSendScout.Show();
            return popupSendScout;
        }

        /// <summary>
        /// Territory and task are packed into one object array in that order, so
        /// PopupTaskAttack.SetData must read index 0 as the territory and index 1 as the task.
        /// </summary>
        public PopupTaskAttack CreatePopupTaskAttack(ITerritory territory, ITaskInstant task)
        {
            GameObject popupTaskAttack = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupTaskAttack"));
            PopupTaskAttack popup = popupTaskAttack.GetComponent<PopupTaskAttack>();
            popup.NeedPlayOpenSound = true;
            popup.NeedPlayCloseSound = true;
            popup.SetData(new object[] { territory, task });
            popup.Show();
            return popup;
        }

        /// <summary>
        /// Passes the IPlayingDay straight to SetData.
        /// </summary>
        public PopupDailyRewards CreatePopupDailyRewards(IPlayingDay dailyInfluence)
        {
            GameObject popupDailyRwardsGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupDailyRewards"));
            PopupDailyRewards popupDailyRewards = popupDailyRwardsGO.GetComponent<PopupDailyRewards>();
            popupDailyRewards.NeedPlayOpenSound = true;
            popupDailyRewards.NeedPlayCloseSound = true;
            popupDailyRewards.SetData(dailyInfluence);
            popupDailyRewards.Show();
            return popupDailyRewards;
        }

        /// <summary>
        /// Passes the attack report straight to SetData.
        /// </summary>
        public PopupZombieAttackReport CreatePopupZombieAttackReport(IZombieAttackReport report)
        {
            GameObject popupZombieAttackReportGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupZombieAttackReport"));
            PopupZombieAttackReport popupZombieAttackReport = popupZombieAttackReportGO.GetComponent<PopupZombieAttackReport>();
            popupZombieAttackReport.NeedPlayOpenSound = true;
            popupZombieAttackReport.NeedPlayCloseSound = true;
            popupZombieAttackReport.SetData(report);
            popupZombieAttackReport.Show();
            return popupZombieAttackReport;
        }

        /// <summary>
        /// The data parameter defaults to null, so callers may omit it; this prefab lives under a
        /// Leaderboard subfolder, and the type is in noBackgroundPopups.
        /// </summary>
        public PopupLeaderboard CreatePopupLeaderboard(object data = null)
        {
            GameObject popupLeaderboardGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Leaderboard/PopupLeaderboard"));
            PopupLeaderboard popupLeaderboard = popupLeaderboardGO.GetComponent<PopupLeaderboard>();
            popupLeaderboard.NeedPlayOpenSound = true;
            popupLeaderboard.NeedPlayCloseSound = true;
            popupLeaderboard.SetData(data);
            popupLeaderboard.Show();
            return popupLeaderboard;
        }

        /// <summary>
        /// Same pattern for enemy details.
        /// </summary>
        public PopupEnemyInfo CreatePopupEnemyInfo(object data)
        {
            GameObject popupEnemyInfoGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupEnemyInfo"));
            PopupEnemyInfo popupEnemyInfo = popupEnemyInfoGO.GetComponent<PopupEnemyInfo>();
            popupEnemyInfo.NeedPlayOpenSound = true;
            popupEnemyInfo.NeedPlayCloseSound = true;
            popupEnemyInfo.SetData(data);
            popupEnemyInfo.Show();
            return popupEnemyInfo;
        }

        /// <summary>
        /// Same pattern for the stock limitation notice.
        /// </summary>
        public PopupStockLimitation CreatePopupStockLimitaion(object data)
        {
            GameObject popupStockLimitationGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupStockLimitation"));
            PopupStockLimitation popupStockLimitation = popupStockLimitationGO.GetComponent<PopupStockLimitation>();
            popupStockLimitation.NeedPlayOpenSound = true;
            popupStockLimitation.NeedPlayCloseSound = true;
            popupStockLimitation.SetData(data);
            popupStockLimitation.Show();

            return popupStockLimitation;
        }

        
        /// <summary>
        /// From here on most Create methods set no sound flags, so those popups keep whatever
        /// values their prefab or component starts with.
        /// </summary>
        public PopupUsername CreatePopupUsername()
        {
            GameObject popupUsernameGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupUsername"));
            PopupUsername popupUsername = popupUsernameGO.GetComponent<PopupUsername>();
            popupUsername.Show();
            return popupUsername;
        }

        /// <summary>
        /// No data and no sound flags; the popup is shown as the prefab defines it.
        /// </summary>
        public PopupDeviceAssociate CreatePopupDeviceAssociate()
        {
            GameObject popupDeviceAssociateGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupDeviceAssociate"));
            PopupDeviceAssociate popupDeviceAssociate = popupDeviceAssociateGO.GetComponent<PopupDeviceAssociate>();
            popupDeviceAssociate.Show();
            return popupDeviceAssociate;
        }
        
        /// <summary>
        /// Same minimal pattern as the device association popup.
        /// </summary>
        public PopupDeviceSyncronization CreatePopupDeviceSyncronization()
        {
            GameObject popupDeviceAssociateGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupDeviceSyncronization"));
            PopupDeviceSyncronization popupDeviceSyncronization = popupDeviceAssociateGO.GetComponent<PopupDeviceSyncronization>();
            popupDeviceSyncronization.Show();
            return popupDeviceSyncronization;
        }

        /// <summary>
        /// The no-argument overload loads the plain PopupAccountLoad prefab and passes null data.
        /// </summary>
        public PopupAccountLoad CreatePopupAccountLoad()
        {
            GameObject popupAccountLoadGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupAccountLoad"));
            PopupAccountLoad popupAccountLoad = popupAccountLoadGO.GetComponent<PopupAccountLoad>();
            popupAccountLoad.SetData(null);
            popupAccountLoad.Show();
            return popupAccountLoad;
        }

        /// <summary>
        /// This overload loads the separate PopupAccountLoadPlayer prefab and packs its arguments
        /// into an array ordered username, rvLevel, xpLevel, xpCount, xpTotal, the order in which
        /// SetData has to read them.
        /// </summary>
        public PopupAccountLoad CreatePopupAccountLoad(string username, int rvLevel, int xpLevel, int xpCount, int xpTotal)
        {
            GameObject popupAccountLoadGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupAccountLoadPlayer"));
            PopupAccountLoad popupAccountLoad = popupAccountLoadGO.GetComponent<PopupAccountLoad>();
            popupAccountLoad.SetData(new object[] { username, rvLevel, xpLevel, xpCount, xpTotal });
            popupAccountLoad.Show();
            return popupAccountLoad;
        }

        /// <summary>
        /// Plain confirm prefab with null data, matching the no-argument CreatePopupAccountLoad.
        /// </summary>
        public PopupAccountLoadConfirm CreatePopupAccountLoadConfirm()
        {
            GameObject popupAccountLoadConfirmGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupAccountLoadConfirm"));
            PopupAccountLoadConfirm popupAccountLoadConfirm = popupAccountLoadConfirmGO.GetComponent<PopupAccountLoadConfirm>();
            popupAccountLoadConfirm.SetData(null);
            popupAccountLoadConfirm.Show();
            return popupAccountLoadConfirm;
        }

        /// <summary>
        /// Player variant of the confirm popup, with the same five-element array order as the
        /// account load overload above.
        /// </summary>
        public PopupAccountLoadConfirm CreatePopupAccountLoadConfirm(string username, int rvLevel, int xpLevel, int xpCount, int xpTotal)
        {
            GameObject popupAccountLoadConfirmGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupAccountLoadConfirmPlayer"));
            PopupAccountLoadConfirm popupAccountLoadConfirm = popupAccountLoadConfirmGO.GetComponent<PopupAccountLoadConfirm>();
            popupAccountLoadConfirm.SetData(new object[] { username, rvLevel, xpLevel, xpCount, xpTotal });
            popupAccountLoadConfirm.Show();
            return popupAccountLoadConfirm;
        }

        /// <summary>
        /// Shown with no data.
        /// </summary>
        public PopupSettings CreatePopupSettings()
        {
            GameObject popupSettingsGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupSettings"));
            PopupSettings popupSettings= popupSettingsGO.GetComponent<PopupSettings>();
            popupSettings.Show();
            return popupSettings;
        }

        /// <summary>
        /// Shown with no data.
        /// </summary>
        public PopupCredits CreatePopupCredits()
        {
            GameObject popupCreditsGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupCredits"));
            PopupCredits popupCredits = popupCreditsGO.GetComponent<PopupCredits>();
            popupCredits.Show();
            return popupCredits;
        }

        /// <summary>
        /// Returns null without creating anything while any PopupUserFaction (or subclass) is
        /// already open, so callers must check for null. This is the only Create method in the
        /// class that limits itself to one open instance.
        /// </summary>
        public PopupUserFaction CreatePopupUserFaction()
        {
            foreach(Popup popup in GetPopups())
            {
                if(popup is PopupUserFaction)
                {
                    return null;
                }
            }

            GameObject popupFactionGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Faction/PopupUserFaction"));
            PopupUserFaction popupFaction= popupFactionGO.GetComponent<PopupUserFaction>();
            popupFaction.Show();
            return popupFaction;
        }

        /// <summary>
        /// The faction popups below share one pattern: a prefab under the Faction subfolder, data
        /// passed to SetData, then Show, with no sound flags set.
        /// </summary>
        public PopupFactionUserExclude CreatePopupFactionUserExclude(object data)
        {
            GameObject popupFactionUserExcludeGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Faction/PopupFactionUserExclude"));
            PopupFactionUserExclude popupFactionUserExclude = popupFactionUserExcludeGO.GetComponent<PopupFactionUserExclude>();
            popupFactionUserExclude.SetData(data);
            popupFactionUserExclude.Show();
            return popupFactionUserExclude;
        }

        /// <summary>
        /// Same faction pattern for faction details.
        /// </summary>
        public PopupFactionInfo CreatePopupFactionInfo(object data)
        {
            GameObject popupFactionInfoGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Faction/PopupFactionInfo"));
            PopupFactionInfo popupFactionInfo = popupFactionInfoGO.GetComponent<PopupFactionInfo>();
            popupFactionInfo.SetData(data);
            popupFactionInfo.Show();
            return popupFactionInfo;
        }

        /// <summary>
        /// Same faction pattern for editing a blazon.
        /// </summary>
        public PopupBlazonEditor CreatePopupBlazonEditor(object data)
        {
            GameObject popupBlazonCreationGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Faction/PopupBlazonEditor"));
            PopupBlazonEditor popupBlazonCreation = popupBlazonCreationGO.GetComponent<PopupBlazonEditor>();
            popupBlazonCreation.SetData(data);
            popupBlazonCreation.Show();
            return popupBlazonCreation;
        }

        /// <summary>
        /// Shown with no data.
        /// </summary>
        public PopupCountrySelector CreatePopupCountrySelector()
        {
            GameObject popupCountryGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupCountrySelector"));
            PopupCountrySelector popupCountrySelector = popupCountryGO.GetComponent<PopupCountrySelector>();
            popupCountrySelector.Show();
            
            return popupCountrySelector;
        }

        /// <summary>
        /// Same faction pattern for a member leaving.
        /// </summary>
        public PopupFactionUserLeave CreatePopupFactionUserLeave(object data)
        {
            GameObject popupFactionUserLeaveGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Faction/PopupFactionUserLeave"));
            PopupFactionUserLeave popupFactionUserLeave = popupFactionUserLeaveGO.GetComponent<PopupFactionUserLeave>();
            popupFactionUserLeave.SetData(data);
            popupFactionUserLeave.Show();
            return popupFactionUserLeave;
        }

        /// <summary>
        /// Same faction pattern for the leader leaving.
        /// </summary>
        public PopupFactionLeaderLeave CreatePopupFactionLeaderLeave(object data)
        {
            GameObject popupFactionLeaderLeaveGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Faction/PopupFactionLeaderLeave"));
            PopupFactionLeaderLeave popupFactionLeaderLeave = popupFactionLeaderLeaveGO.GetComponent<PopupFactionLeaderLeave>();
            popupFactionLeaderLeave.SetData(data);
            popupFactionLeaderLeave.Show();
            return popupFactionLeaderLeave;
        }

        /// <summary>
        /// Same faction pattern for the last member leaving.
        /// </summary>
        public PopupFactionLastUserLeave CreatePopupFactionLastUserLeave(object data)
        {
            GameObject popupFactionLastUserLeaveGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Faction/PopupFactionLastUserLeave"));
            PopupFactionLastUserLeave popupFactionLastUserLeave = popupFactionLastUserLeaveGO.GetComponent<PopupFactionLastUserLeave>();
            popupFactionLastUserLeave.SetData(data);
            popupFactionLastUserLeave.Show();
            return popupFactionLastUserLeave;
        }

        /// <summary>
        /// Same faction pattern for joining.
        /// </summary>
        public PopupFactionUserJoin CreatePopupFactionUserJoin(object data)
        {
            GameObject popupFactionUserJoinGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Faction/PopupFactionUserJoin"));
            PopupFactionUserJoin popupFactionUserJoin = popupFactionUserJoinGO.GetComponent<PopupFactionUserJoin>();
            popupFactionUserJoin.SetData(data);
            popupFactionUserJoin.Show();
            return popupFactionUserJoin;
        }

        /// <summary>
        /// Same faction pattern for the forbidden-word notice.
        /// </summary>
        public PopupFactionForbiddenWord CreatePopupFactionForbiddenWord(object data)
        {
            GameObject popupFactionForbiddenWordGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Faction/PopupFactionForbiddenWord"));
            PopupFactionForbiddenWord popupFactionForbiddenWord = popupFactionForbiddenWordGO.GetComponent<PopupFactionForbiddenWord>();
            popupFactionForbiddenWord.SetData(data);
            popupFactionForbiddenWord.Show();
            return popupFactionForbiddenWord;
        }

        /// <summary>
        /// The sector popups load prefabs from the Sector subfolder; this one takes no data.
        /// </summary>
        public PopupSectorRewardTable CreatePopupSectorRewardTable()
        {
            GameObject popupSectorRewardGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Sector/PopupSectorRewardTable"));
            PopupSectorRewardTable popupSectorReward = popupSectorRewardGO.GetComponent<PopupSectorRewardTable>();
            popupSectorReward.Show();
            return popupSectorReward;
        }

        /// <summary>
        /// Same sector pattern with data passed to SetData.
        /// </summary>
        public PopupSectorMemberDetails CreatePopupSectorMemberDetails(object data)
        {
            GameObject popupSectorMemberDetailsGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Sector/PopupSectorMemberDetails"));
            PopupSectorMemberDetails popupSectorMemberDetails = popupSectorMemberDetailsGO.GetComponent<PopupSectorMemberDetails>();
            popupSectorMemberDetails.SetData(data);
            popupSectorMemberDetails.Show();
            return popupSectorMemberDetails;
        }

        /// <summary>
        /// Same sector pattern for confirming an attack.
        /// </summary>
        public PopupSectorConfirmAttack CreatePopupSectorConfirmAttack(object data)
        {
            GameObject popupSectorConfirmAttackGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Sector/PopupSectorConfirmAttack"));
            PopupSectorConfirmAttack popupSectorConfirmAttack = popupSectorConfirmAttackGO.GetComponent<PopupSectorConfirmAttack>();
            popupSectorConfirmAttack.SetData(data);
            popupSectorConfirmAttack.Show();
            return popupSectorConfirmAttack;
        }

        /// <summary>
        /// Same sector pattern for the shielded-attack confirmation.
        /// </summary>
        public PopupSectorConfirmAttackWithShield CreatePopupSectorConfirmAttackWithShield(object data)
        {
            GameObject popupSectorConfirmAttackWithShieldGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Sector/PopupSectorConfirmAttackWithShield"));
            PopupSectorConfirmAttackWithShield popupSectorConfirmAttackWithShield = popupSectorConfirmAttackWithShieldGO.GetComponent<PopupSectorConfirmAttackWithShield>();
            popupSectorConfirmAttackWithShield.SetData(data);
            popupSectorConfirmAttackWithShield.Show();
            return popupSectorConfirmAttackWithShield;
        }

        /// <summary>
        /// The isFromChat and sectorId fields are assigned after SetData but before Show, so Show
        /// sees them and SetData does not. sectorId defaults to 0 and isFromChat to false.
        /// </summary>
        public PopupSectorResultFight CreatePopupSectorResultFight(object data, long sectorId = 0, bool isFromChat = false)
        {
            GameObject popupSectorResultFightGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Sector/PopupSectorResultFight"));
            PopupSectorResultFight popupSectorResultFight = popupSectorResultFightGO.GetComponent<PopupSectorResultFight>();
            popupSectorResultFight.SetData(data);
            popupSectorResultFight.isFromChat = isFromChat;
            popupSectorResultFight.sectorId = sectorId;
            popupSectorResultFight.Show();
            return popupSectorResultFight;
        }

        /// <summary>
        /// Shown with no data.
        /// </summary>
        public PopupCombatHistory CreatePopupCombatHistory()
        {
            GameObject popupCombatHistoryGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupCombatHistory"));
            PopupCombatHistory popupCombatHistory = popupCombatHistoryGO.GetComponent<PopupCombatHistory>();
            popupCombatHistory.Show();
            return popupCombatHistory;
        }

        /// <summary>
        /// Shown with no data.
        /// </summary>
        public PopupActivateNotif CreatePopupActivateNotif()
        {
            GameObject popupActivateNotifGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupActivateNotif"));
            PopupActivateNotif popupActivateNotif = popupActivateNotifGO.GetComponent<PopupActivateNotif>();
            popupActivateNotif.Show();
            return popupActivateNotif;
        }

        /// <summary>
        /// Shown with no data.
        /// </summary>
        public PopupReactivateNotif CreatePopupReactivateNotif()
        {
            GameObject popupReactivateNotifGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupReactivateNotif"));
            PopupReactivateNotif popupReactivateNotif = popupReactivateNotifGO.GetComponent<PopupReactivateNotif>();
            popupReactivateNotif.Show();
            return popupReactivateNotif;
        }

        /// <summary>
        /// When this popup is the one chosen for the background, OnRearrangeBackground leaves the
        /// shared background untouched.
        /// </summary>
        public PopupWelcomeRewards CreatePopupWelcomeRewards()
        {
            GameObject popupWelcomeRewardsGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupWelcomeRewards"));
            PopupWelcomeRewards popupWelcomeRewards = popupWelcomeRewardsGO.GetComponent<PopupWelcomeRewards>();
            popupWelcomeRewards.Show();
            return popupWelcomeRewards;
        }

        /// <summary>
        /// Shown with no data.
        /// </summary>
        public PopupStarterPack CreatePopupStarterPack()
        {
            GameObject popupStarterPackGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupStarterPack"));
            PopupStarterPack popupWelcomeRewards = popupStarterPackGO.GetComponent<PopupStarterPack>();
            popupWelcomeRewards.Show();
            return popupWelcomeRewards;
        }

        /// <summary>
        /// Message and layout choice are applied before Show; needNoThanksLayout is passed straight
        /// to SetLayout.
        /// </summary>
        public PopupRateThisApp CreatePopupRateThisApp(string message, bool needNoThanksLayout)
        {
            GameObject popupRateThisAppGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupRateThisApp"));
            PopupRateThisApp popupRateThisApp = popupRateThisAppGO.GetComponent<PopupRateThisApp>();

            popupRateThisApp.SetMessage(message);
            popupRateThisApp.SetLayout(needNoThanksLayout);

            popupRateThisApp.Show();

            return popupRateThisApp;
        }

        /// <summary>
        /// Loads the sector leaderboard prefab from the Sector subfolder and passes the data to
        /// SetData.
        /// </summary>
        public PopupSectorLeaderboard CreatePopupSectorLeaderboard(object data)
        {
            GameObject popupSectorRewardTopThreeGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Sector/PopupSectorLeaderboard"));
            PopupSectorLeaderboard popupSectorRewardTopThree = popupSectorRewardTopThreeGO.GetComponent<PopupSectorLeaderboard>();
            popupSectorRewardTopThree.SetData(data);
            popupSectorRewardTopThree.Show();
            return popupSectorRewardTopThree;
        }

        /// <summary>
        /// Same pattern with data passed to SetData.
        /// </summary>
        public PopupFillCurrency CreatePopupFillCurrency(object data)
        {
            GameObject popupFillCurrencyGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupFillCurrency"));
            PopupFillCurrency popupFillCurrency = popupFillCurrencyGO.GetComponent<PopupFillCurrency>();
            popupFillCurrency.SetData(data);
            popupFillCurrency.Show();
            return popupFillCurrency;
        }

        /// <summary>
        /// Shown with no data.
        /// </summary>
        public PopupEvents CreatePopupEvents()
        {
            GameObject popupEventsGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupEvents"));
            PopupEvents popupEvents = popupEventsGO.GetComponent<PopupEvents>();
            popupEvents.Show();
            return popupEvents;
        }

        /// <summary>
        /// Same pattern with data passed to SetData.
        /// </summary>
        public PopupReportMessage CreatePopupReportMessage(object data)
        {
            GameObject popupReportMessageGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupReportMessage"));
            PopupReportMessage popupReportMessage = popupReportMessageGO.GetComponent<PopupReportMessage>();
            popupReportMessage.SetData(data);
            popupReportMessage.Show();
            return popupReportMessage;
        }

        /// <summary>
        /// Returns the live listener list, so changes the caller makes affect the next add or
        /// remove notification.
        /// </summary>
        public List<IPopupListener> GetListeners()
        {
            return listeners;
        }

        /// <summary>
        /// There is no duplicate check; a listener added twice receives each callback twice.
        /// </summary>
        public void AddListener(IPopupListener listener)
        {
            listeners.Add(listener);
        }

        /// <summary>
        /// Removes only the first occurrence, so a listener added twice stays registered once.
        /// </summary>
        public void RemoveListener(IPopupListener listener)
        {
            listeners.Remove(listener);
        }

        /// <summary>
        /// Clears every listener; later popup changes go unreported until listeners are added
        /// again.
        /// </summary>
        public void RemoveAllListeners()
        {
            listeners.Clear();
        }
    }
}
