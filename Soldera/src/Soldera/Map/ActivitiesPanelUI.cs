/*
 * Builds a scrollable list of activity rows from the activity provider and keeps it in step with
 * the game: rows are rebuilt whenever the provider raises its refresh event, and the row matching
 * the selected map territory is highlighted when that selection changes. One static instance is
 * created from a prefab by Create, reused while it exists, and torn down by Dispose, which
 * destroys its GameObject and clears the reference. OnDestroy then removes the listeners
 * registered in Awake. Touching a row clears every highlight and runs that activity's action,
 * while cancelling hands the panel root to OnCancel before disposing.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


using SOLDERA.UI;
using SOLDERA.Tutorial;

namespace SOLDERA.Map
{
    /// <summary>
    /// アクティビティパネルクラス
    /// </summary>
    public class ActivitiesPanelUI : MonoBehaviour, IPopupListener
    {
        /// <summary>
        /// アトラス
        /// </summary>
        private UIAtlas buildingAtlas;

        /// <summary>
        /// 表示用Root
        /// </summary>
        private Transform root;
        /// <summary>
        /// UI用Root
        /// </summary>
        private Transform activitiesUI;
        /// <summary>
        /// タイトル用Root
        /// </summary>
        private Transform activitiesTitle;

        /// <summary>
        /// スクロールビュー
        /// </summary>
        private UIScrollView scrollView;

        /// <summary>
        /// Taken from the plugin singleton in Awake; when it is null, activityProvider stays unset
        /// and the title keeps its prefab text.
        /// </summary>
        private Com.NordeVo.Core.Plugin plugin;
        private Activities.IActivityProvider activityProvider;

        public delegate void CancelCallback(Transform transform);

        /// <summary>
        /// Called by OnTouchCancel with the panel root while the panel still exists, just before
        /// Dispose.
        /// </summary>
        public CancelCallback OnCancel;

        /// <summary>
        /// The one live panel, set by Create and again at the end of Awake, and cleared by Dispose.
        /// </summary>
        private static ActivitiesPanelUI instance = null;

        public static ActivitiesPanelUI Create()
        {
            // Only the first call loads the prefab and plays the open sound; later calls return
            // the same panel but still set the menu flag and hide the bubbles and hint header.
            if (instance == null)
            {
                GameObject obj = Instantiate( Resources.Load("Prefabs/Map/ActivitiesPanelUI")) as GameObject;
                instance = obj.GetComponent<ActivitiesPanelUI>();
                SOLDERA.Sound.SoundFxManager.Instance.PlaySound(Sound.SoundIds.OPEN_PANEL_DEFAULT);
            }
            SOLDERA.Map.UI.MapLeftMenuUI.isActivitesPanelOpened = true;
            UIContextualBubble.HideAllContextualBubbles();
            UIContextualHintHeader.Hide();

            return instance;
        }
        /// <summary>
        /// Unlike Create, never builds a panel: it returns null when none exists and marks the menu
        /// flag only when one does.
        /// </summary>
        public static ActivitiesPanelUI GetInstance()
        {
            if (instance != null)
            {
                SOLDERA.Map.UI.MapLeftMenuUI.isActivitesPanelOpened = true;
            }
            return instance;
        }
        public static void Dispose()
        {
            if (instance != null)
            {
                // GameObjectの削除
                DestroyObject(instance.gameObject);
            }
            // Cleared even though Unity destroys the object only at the end of the frame, so a
            // Create call in between builds a new panel.
            instance = null;

            // Runs on every Dispose call, even when no panel existed.
            TutorialPanel.Check( null, CmdTutoEventTutorialStart.TAG_VEHICLE_CONSTRUCTED );
        }

        private IMapLogicProvider __mapLogicProvider;
        /// <summary>
        /// Resolved from plugin on first use and cached, so plugin must be set before the first
        /// access, as Awake does.
        /// </summary>
        private IMapLogicProvider _mapLogicProvider { get { return __mapLogicProvider ?? (__mapLogicProvider = plugin.GetGameActor<IMapLogicProvider>()); } }

        public void Awake()
        {
            root = this.gameObject.transform;

            plugin = Com.NordeVo.Core.Plugin.Instance;

            if( plugin != null ) {
                activityProvider = plugin.GetGameActor<Activities.IActivityProvider>();
                if (activityProvider != null) {
                    activityProvider.AddEventListener("EVT_ACTIVITY_WAS_REFRESHED", ReloadData);
                }
            }

            // Found by name in the scene and handed to every row in ReloadData.
            buildingAtlas = GameObject.Find("AtlasTerritory").GetComponent<UIAtlas>();

            activitiesUI = root.FindChild("ActivitiesUI");
            activitiesTitle = activitiesUI.FindChild("Title");

            if (plugin != null)
            {
                var localizer = plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
                activitiesTitle.GetComponent<UILabel>().text = localizer.GetLocalizedText("ACTIVITIES_PANEL_TITLE", "ACTIVITIES");
            }

            Transform scroll = activitiesUI.FindChild("Scroll View");
            if (scroll != null) {
                scrollView = scroll.GetComponent<UIScrollView>();
            }

            // Must follow the lookups above, because ReloadData uses activityProvider, scrollView,
            // buildingAtlas and the map logic provider.
            ReloadData();

            _mapLogicProvider.AddEventListener("EVT_MAP_TERRITORY_SELECTED_CHANGED", OnChangeTerritory);

            PopupManager.GetInstance().AddListener(this);

            instance = this;
        }


        public void ReloadData()
        {
            Debug.LogWarning("ReloadData");
            IEnumerator<Activities.IActivity> activities = activityProvider.AllActivities;

            // Unity defers Destroy, so old rows stay children of the scroll view until the frame
            // ends alongside the new ones, which is why GetActivityItem keeps the last match.
            UnloadActivities();

            while (activities.MoveNext())
            {
                Activities.IActivity activity = activities.Current;

                GameObject obj = Instantiate(Resources.Load("Prefabs/Map/ActivityItemUI")) as GameObject;
                // Assigning parent keeps the world transform, so scale and local position are
                // reset to give each row unit scale at the scroll view's origin.
                obj.transform.parent = scrollView.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;

                ActivityItemUI item = obj.GetComponent<ActivityItemUI>();
                item.OnTouch = OnTouchActivityItem;

                // Must precede SetActivity, which reads the atlas for building-upgrade rows.
                item.SetAtlas(buildingAtlas);
                item.SetActivity(activity);
            }
            // New rows start unselected, so the current territory's row is highlighted again after
            // every rebuild.
            ITerritory t = _mapLogicProvider.SelectedTerritory;
            TrySelectActivity(t);
        }

        public void OnTouchActivityItem(Activities.IActivity activity)
        {
            // A row with no activity only clears the highlights.
            UnselectAllActivities();

            if (activity != null)
            {
                activity.Action();
            }
        }
        /// <summary>
        /// キャンセルタッチ時
        /// </summary>
        public void OnTouchCancel()
        {
            if (OnCancel != null)
            {
                OnCancel(root);
            }

            Dispose();
        }
        /// <summary>
        /// Popup出現通知
        /// </summary>
        /// <param name="popup">生成したPopup</param>
        public void OnAppearPopup(Popup popup)
        {
        }

        /// <summary>
        /// Popup消失通知
        /// </summary>
        /// <param name="popup">消失したPopup</param>
        public void OnDisappearPopup(Popup popup)
        {
        }

        private void UnloadActivities()
        {
            // Destroy is deferred, so the child list does not change while this loop runs.
            foreach (Transform t in scrollView.transform)
            {
                if (t != null && t.gameObject != null)
                {
                    Destroy(t.gameObject);
                }
            }
            scrollView.ResetPosition();
        }


        public void UnselectAllActivities()
        {
            if( scrollView == null )
                return;

            foreach (Transform t in scrollView.transform)
            {
                ActivityItemUI item = t.GetComponent<ActivityItemUI>();
                item.Unselect();
            }
        }

        private void RemoveListeners()
        {
            if (activityProvider != null) {
                activityProvider.RemoveEventListener("EVT_ACTIVITY_WAS_REFRESHED", ReloadData);
            }

            // The map logic provider is only reachable through plugin, so removal is skipped when
            // plugin is null.
            if (plugin != null)
            {
                _mapLogicProvider.RemoveEventListener("EVT_MAP_TERRITORY_SELECTED_CHANGED", OnChangeTerritory);
            }

            PopupManager.GetInstance().RemoveListener(this);
        }

        public void OnDestroy()
        {
            // Played here so the close sound plays however the panel is destroyed, whether through
            // Dispose or otherwise.
            SOLDERA.Sound.SoundFxManager.Instance.PlaySound(Sound.SoundIds.CLOSE_PANEL_DEFAULT);

            RemoveListeners();
        }

        public void OnChangeTerritory(Com.NordeVo.Core.Event.IEventData eventData)
        {
            // The territory-changed event is expected to carry a MapEvent.
            MapEvent eventParam = (MapEvent)eventData;
            OnSelectTerritory(eventParam.Territory);
        }

        public void OnSelectTerritory(ITerritory territory)
        {
            UnselectAllActivities();

            // A null territory clears every highlight and selects nothing.
            if (territory == null)
                return;

            TrySelectActivity(territory);
        }

        private void TrySelectActivity(ITerritory territory)
        {
            // ReloadData calls this directly with whatever territory is selected, which may be
            // null.
            if (territory == null)
                return;

            // The id is matched against each row's ActivityId, which is its activity's UniqueId.
            string activityId = Activities.ActivityUtility.GetUniqueId(territory);
            ActivityItemUI item = GetActivityItem(activityId);
            if (item != null)
            {
                item.Select();
            }
        }

        /// <summary>
        /// Returns the last row whose id matches, so a newer row wins over an older one that is
        /// still waiting to be destroyed, or null when none does.
        /// </summary>
        private ActivityItemUI GetActivityItem(string uniqueId)
        {
            ActivityItemUI found = null;
            foreach (Transform t in scrollView.transform)
            {
                ActivityItemUI item = t.GetComponent<ActivityItemUI>();
                if (item.ActivityId == uniqueId)
                    found = item;
            }

            return found;
        }
    }
}
