/*
 * Shows one activity as a list row. SetActivity chooses a status bullet from the activity type,
 * sets icon and title, then shows either a live countdown or the activity's description. With a
 * countdown, the row listens to its one-second tick and rewrites the status text on each tick.
 * Unload removes that listener and drops the activity; it runs before each new activity, for
 * unsupported types and in OnDestroy. SetAtlas must come before SetActivity for building-upgrade
 * rows to take the building atlas.
 */
using UnityEngine;
using System;
using System.Threading;


namespace SOLDERA.Map
{
    /// <summary>
    /// アクティビティ項目クラス
    /// </summary>
    public class ActivityItemUI : MonoBehaviour
    {
        /// <summary>
        /// アトラス
        /// </summary>
        private UIAtlas buildingAtlas;

        private Transform root;


        private Transform selectTransform;
        private UISprite iconSprite;
        private UILabel titleLabel;
        private UISprite statusSprite;
        private UILabel statusLabel;

        private Com.NordeVo.Localization.ILocalizer localizer;
        private IDateProvider dates;

        public delegate void TouchCallback(Activities.IActivity activity);

        public TouchCallback OnTouch;


        private Activities.IActivity activity;
        /// <summary>
        /// Localized once in Awake and shown once the countdown has no time left.
        /// </summary>
        private string imminentString;
        /// <summary>
        /// Seconds left as of the latest tick, kept fractional until formatting.
        /// </summary>
        private float remainingTime;

        /// <summary>
        /// Returns an empty string when no activity is held, such as before SetActivity or after
        /// Unload.
        /// </summary>
        public string ActivityId
        {
            get { 
                if(activity == null)
                    return string.Empty;
                return activity.UniqueId;
            }
        }
        /// <summary>
        /// 初期化
        /// </summary>
        public void Awake()
        {
            localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
            dates = Com.NordeVo.Core.Plugin.Instance.GetGameActor<IDateProvider>();
            
            root = this.gameObject.transform;
            selectTransform = root.FindChild("Select");
            // Needs localizer, so it must come after the lookup above.
            imminentString = localizer.GetLocalizedText("LABEL_IMMINENT", "IMMINENT");


            Transform icon = root.FindChild("Picture");
            if (icon != null)
            {
                iconSprite = icon.GetComponent<UISprite>();
            }
            Transform title = root.FindChild("Title");
            if (title != null)
            {
                titleLabel = title.GetComponent<UILabel>();
            }
            Transform statusRoot = root.FindChild("Status");
            if (statusRoot != null)
            {
                statusSprite = statusRoot.GetComponent<UISprite>();

                Transform l = statusRoot.FindChild("Label");
                if (l != null)
                {
                    statusLabel = l.GetComponent<UILabel>();
                }
            }

            // Rows start unhighlighted; the panel selects the right one afterwards.
            Unselect();
        }

        public void Select()
        {
            selectTransform.gameObject.SetActive(true);
        }
        public void Unselect()
        {
            selectTransform.gameObject.SetActive(false);
        }

        public void OnTouchItem(Transform transform)
        {
            if (OnTouch != null)
            {
                // Passes the current activity, which is null after Unload or for a type
                // SetActivity rejected.
                OnTouch(this.activity);
            }
        }


        public void SetActivity( Activities.IActivity i_activity )
        {
            // A null activity drops the previous one and leaves the labels showing their old text.
            if (i_activity == null)
            {
                Unload();
                return;
            }
            // Removing the old countdown listener first stops an earlier activity from still
            // rewriting this row's status text.
            Unload();
            activity = i_activity;

            Activities.ActivityType type = activity.ActivityType;

            string icon = string.Empty;
            // Moving and upgrading activities get the ongoing bullet, boss and nest activities the
            // danger bullet, and ready scouts or troops the finished bullet.
            if (type == Activities.ActivityType.SCOUT_MOOVING || type == Activities.ActivityType.TROOPS_MOOVING || type == Activities.ActivityType.BUILDING_UPGRADING)
            {
                icon = "map_bullet_ongoing";
            }
            else if (type == Activities.ActivityType.BOSS_LOCATED)
            {
                icon = "map_bullet_danger";
            }
            else if (type == Activities.ActivityType.NEST_LOCATED)
            {
                icon = "map_bullet_danger";
            }
            else if (type == Activities.ActivityType.SCOUT_READY || type == Activities.ActivityType.TROOPS_READY)
            {
                icon = "map_bullet_finished";
            }
            else
            {
                // Any other type leaves the row with no activity, so its ActivityId is empty and
                // its labels keep their old text.
                Unload();
                return;
            }
            statusSprite.spriteName = icon;

            if( type == Activities.ActivityType.BUILDING_UPGRADING )
            {
                // Only building upgrades switch to the building atlas; other types draw their icon
                // from the atlas the prefab already holds.
                iconSprite.atlas = buildingAtlas;
            }
            iconSprite.spriteName = activity.ActivityIconName;

            titleLabel.text = activity.ActivityTitle;

            if (activity.ActivityCountdown != null)
            {
                activity.ActivityCountdown.AddTickListener(OnUpdateCountdown, SOLDERA.Timer.TickInterval.SECOND_1);
                // Called once right away so the status shows a time without waiting a full second
                // for the first tick.
                OnUpdateCountdown(activity.ActivityCountdown);
            }
            else
            {
                statusLabel.text = activity.ActivityDescription;
            }
        }
        public void SetAtlas(UIAtlas atlas)
        {
            buildingAtlas = atlas;
        }


        private void OnUpdateCountdown(SOLDERA.Timer.Countdown countdown)
        {
            // For 90.7 seconds left, the label is built from (int)90.7 = 90 seconds; zero or
            // negative time shows the imminent text instead.
            remainingTime = (float)countdown.GetTimeSpanToEnd().TotalSeconds;
            if (remainingTime > 0)
            {
                TimeSpan ts = DateUtils.GetSecondsToTimeSpan((int)remainingTime);
                statusLabel.text = dates.GetTimeSpanToLocalizedString(ts);
            }
            else
            {
                statusLabel.text = imminentString;
            }
        }

        private void Unload()
        {
            // The listener is removed only when an activity is held, so calling Unload twice is
            // harmless.
            if (activity != null)
            {
                if (activity.ActivityCountdown != null)
                {
                    activity.ActivityCountdown.RemoveTickListener(OnUpdateCountdown);
                }
                activity = null;
            }
        }

        private void OnDestroy()
        {
            dates = null;
            Unload();
        }
    }
}
