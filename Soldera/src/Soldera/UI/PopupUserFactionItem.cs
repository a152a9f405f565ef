namespace SOLDERA.UI
{
    using Com.NordeVo.Core;
    using Com.NordeVo.Core.Event;
    using Com.NordeVo.Localization;
    using Com.NordeVo.Utility;
    using Faction;
    using SOLDERA.Map;
    using SOLDERA.Map.Location;
    using Leaderboard.Grade;
    using UnityEngine;

    /// <summary>
    /// Represents an item of the World ranking popup.
    /// </summary>
    public class PopupUserFactionItem : UIScrollViewContainerChild
    {
        /// <summary>
        /// Callback of the popup user faction item.
        /// </summary>
        /// <param name="item">Item touched in the GUI.</param>
        public delegate void Callback(PopupUserFactionItem item);

        /// <summary>
        /// Called when the item is selected.
        /// </summary>
        public Callback OnSelect;

        /// <summary>
        /// Plugin.
        /// </summary>
        private Plugin plugin;

        /// <summary>
        /// Root transform of this script.
        /// </summary>
        private Transform root;

        /// <summary>
        /// Graphical widget of root transform.
        /// </summary>
        private UIWidget rootWidget;

        /// <summary>
        /// Background transform of this script.
        /// </summary>
        private Transform backgroundTransform;

        /// <summary>
        /// Background sprite usefull to avoid GetComponent.
        /// </summary>
        private UISprite backgroundSprite;

        /// <summary>
        /// Main transform of the script who contains the mask.
        /// </summary>
        private UIWidget backgroundWidget;

        /// <summary>
        /// Label who shows the rank of the player.
        /// </summary>
        private UILabel indexLabel;

        /// <summary>
        /// Label who shows the name of the user.
        /// </summary>
        private UILabel nameLabel;

        /// <summary>
        /// Label who shows the role of the user.
        /// </summary>
        private UILabel roleLabel;

        /// <summary>
        /// Icon who shows the grade of the user.
        /// </summary>
        private UISprite gradeSprite;

        /// <summary>
        /// Label who shows the grade index of the faction of the user.
        /// </summary>
        private UILabel gradeIndexLabel;

        /// <summary>
        /// Label who shows the level index of the user.
        /// </summary>
        private UILabel levelLabel;

        /// <summary>
        /// Label who shows the number of zones.
        /// </summary>
        private UILabel zonesLabel;

        /// <summary>
        /// Label who shows the "idle" value status when the user is online or the last visit date of the user.
        /// </summary>
        private UILabel idleLabel;

        /// <summary>
        /// Label who shows the localized value (right text corresponding to idleLabel's value).
        /// </summary>
        private UILabel idleValueLabel;

        /// <summary>
        /// Object containing all components for a proper display of players location
        /// </summary>
        private GameObject distance;

        /// <summary>
        /// Label who shows the "distance" label when the user is online.
        /// </summary>
        private UILabel distanceLabel;

        /// <summary>
        /// Label who shows the localized value (km approximation) of the distance between the player and the user.
        /// </summary>
        private UILabel distanceValueLabel;
        
        /// <summary>
        /// localizer, resolved on first use
        /// </summary>
        private ILocalizer __localizer;

        /// <summary>
        /// GradeProvider, resolved on first use
        /// </summary>
        private IGradeProvider __gradeProvider;

        /// <summary>
        /// ChatProvider, resolved on first use
        /// </summary>
        public Chat.IChatProvider __chatProvider;

        /// <summary>
        /// Height of the component.
        /// </summary>
        public static int HEIGHT = 56;

        /// <summary>
        /// localizer
        /// </summary>
        private ILocalizer _localizer
        {
            get
            {
                if (__localizer != null)
                {
                    return __localizer;
                }
                return __localizer = plugin.GetGameActor<ILocalizer>();
            }
        }

        /// <summary>
        /// GradeProvider
        /// </summary>
        private IGradeProvider _gradeProvider
        {
            get
            {
                if (__gradeProvider != null)
                {
                    return __gradeProvider;
                }
                return __gradeProvider = plugin.GetGameActor<IGradeProvider>();
            }
        }

        /// <summary>
        /// ChatProvider
        /// </summary>
        private Chat.IChatProvider _chatProvider
        {
            get
            {
                if (__chatProvider != null)
                {
                    return __chatProvider;
                }
                return __chatProvider = plugin.GetGameActor<Chat.IChatProvider>();
            }
        }

        /// <summary>
        /// Sets the initial component state of the main.
        /// </summary>
        public void Awake()
        {
            plugin = Plugin.Instance;

            root = gameObject.transform;
            // The root widget is kept so OnEnable can match its width to the parent.
            rootWidget = root.GetComponent<UIWidget>();

            indexLabel = root.FindChild("Index").GetComponent<UILabel>();

            backgroundTransform = root.FindChild("Background");
            backgroundSprite = backgroundTransform.GetComponent<UISprite>();
            backgroundWidget = backgroundTransform.GetComponent<UIWidget>();

            nameLabel = backgroundTransform.FindChild("Name").GetComponent<UILabel>();
            roleLabel = backgroundTransform.FindChild("Name").FindChild("Role").GetComponent<UILabel>();

            gradeSprite = backgroundTransform.FindChild("Grade").GetComponent<UISprite>();
            gradeIndexLabel = backgroundTransform.FindChild("Grade").FindChild("Index").GetComponent<UILabel>();

            levelLabel = backgroundTransform.FindChild("Level").GetComponentInChildren<UILabel>();
            zonesLabel = backgroundTransform.FindChild("Zones").GetComponentInChildren<UILabel>();

            idleLabel = backgroundTransform.FindChild("Idle").GetComponent<UILabel>();
            idleLabel.text = _localizer.GetLocalizedText("LABEL_IDLE", "Idle");

            idleValueLabel = backgroundTransform.FindChild("Idle").FindChild("Time").GetComponent<UILabel>();

            distance = backgroundTransform.FindChild("Distance").gameObject;

            distanceLabel = distance.transform.GetComponent<UILabel>();
            distanceLabel.text = _localizer.GetLocalizedText("LABEL_DISTANCE", "Distance");
            distanceValueLabel = distance.transform.FindChild("Length").GetComponentInChildren<UILabel>();
        }

        /// <summary>
        /// Start of this part.
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// Activate the item.
        /// </summary>
        public void OnEnable()
        {
            // OnEnable can run before Awake has set root, or while the item has no parent, so
            // resizing is skipped then.
            if (root == null || root.parent == null)
            {
                return;
            }

            Transform t = root.parent;
            UIWidget tWidget = t.GetComponent<UIWidget>();
            // The row takes the width of its parent widget each time it is enabled; the parent
            // must carry a UIWidget.
            rootWidget.width = tWidget.width;
        }

        /// <summary>
        /// Allow referencing the current displayed user faction.
        /// </summary>
        /// <param name="data">Data of User faction.</param>
        public override void SetData(object data)
        {
            base.SetData(data);
            Load();
        }

        /// <summary>
        /// Hides the index label and sets the left anchor
        /// </summary>
        public void HideIndex()
        {
            indexLabel.gameObject.SetActive(false);
            // With the index hidden, the background's left edge is anchored to the root so the row
            // keeps no gap for the rank.
            backgroundWidget.leftAnchor.Set(root, 0, 0.0f);
        }

        /// <summary>
        /// Call UIScrollViewContainerChild "SetIndex" method and change the display.
        /// </summary>
        /// <param name="index">Index of the item.</param>
        public override void SetIndex(int index)
        {
            base.SetIndex(index);

            // Example: index 3 shows as "3.".
            indexLabel.text = GetIndex().ToString() + ".";
        }

        /// <summary>
        /// Gets the key of the role's string
        /// </summary>
        /// <param name="role">user faction role</param>
        /// <returns>key of the key language</returns>
        public string GetRoleKey(FactionUserRole role)
        {
            if (role == FactionUserRole.MEMBER)
            {
                return "ROLE_MEMBER";
            }
            else if (role == FactionUserRole.LIEUTENANT)
            {
                return "ROLE_LIEUTENANT";
            }
            else if (role == FactionUserRole.LEADER)
            {
                return "ROLE_LEADER";
            }
            else if (role == FactionUserRole.RECRUIT)
            {
                return "ROLE_RECRUIT";
            }

            // Roles outside these four give null; Load shows an empty role for them.
            return null;
        }

        /// <summary>
        /// Method called to load an item.
        /// </summary>
        public void Load()
        {
            // An item without data keeps its previous display.
            if (GetData() == null)
            {
                return;
            }

            IFactionUserDataProvider faction = (IFactionUserDataProvider) GetData();

            nameLabel.text = faction.UserName;

            string role;
            if (faction.Role == FactionUserRole.MEMBER)
            {
                role = _localizer.GetLocalizedText("ROLE_MEMBER", "Member");
            }
            else if (faction.Role == FactionUserRole.LIEUTENANT)
            {
                role = _localizer.GetLocalizedText("ROLE_LIEUTENANT", "Lieutenant");
            }
            else if (faction.Role == FactionUserRole.LEADER)
            {
                role = _localizer.GetLocalizedText("ROLE_LEADER", "Leader");
            }
            else if (faction.Role == FactionUserRole.RECRUIT)
            {
                role = _localizer.GetLocalizedText("ROLE_RECRUIT", "Recruit");
            }
            else
            {
                role = string.Empty;
            }

            roleLabel.text = role;

            // XpLevelIndex is zero-based; example: index 0 displays as level 1.
            levelLabel.text = (faction.XpLevelIndex + 1).ToString();
            zonesLabel.text = faction.TerritoriesCount.ToString();

            // The grade follows the member's territory count; with no matching grade the row shows
            // "grade_empty" and no subdivision.
            IGrade grade = _gradeProvider.GetGradeDataFromTerritoryCount(faction.TerritoriesCount);
            if (grade != null)
            {
                gradeSprite.spriteName = grade.SpriteId;
                // The subdivision is written as repeated "I"; example: subdivision index 2 shows
                // "III".
                gradeIndexLabel.text = StringUtility.DuplicateJoin("I", grade.SubdivisionIndex + 1);
            }
            else
            {
                gradeIndexLabel.text = string.Empty;
                gradeSprite.spriteName = "grade_empty";
            }

            if (faction.IsMe)
            {
                backgroundSprite.spriteName = ZZConstants.BACKGROUND_USER_FACTION_ITEM_ME;
            }
            else
            {
                backgroundSprite.spriteName = ZZConstants.BACKGROUND_USER_FACTION_ITEM;
            }

            // Time and distance are computed again on every load, since they depend on the current
            // time and the player's position.
            UpdateTime();
            UpdateDistance();
        }

        /// <summary>
        /// Calculates the approximated distance of a point to a given position and shows it, or hide the object if data are incorrect
        /// </summary>
        public void UpdateDistance()
        {
            IFactionUserDataProvider faction = (IFactionUserDataProvider)GetData();

            // The event object is a reused field, so each call overwrites its coordinates and
            // results.
            GeoCoordinatesEventBase.LatLng call = new GeoCoordinatesEventBase.LatLng(faction.Latitude, faction.Longitude);
            distanceToStringEvent.LatLngs = new GeoCoordinatesEventBase.LatLng[] { call };
            distanceToStringEvent.ConvertToStrings = true;
            Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTR_GEOCOORDINATES_TO_DISTANCE_PROCESS_DATA", distanceToStringEvent);

            // The distance block is hidden for the player's own row or when no distance string
            // could be produced.
            if (string.IsNullOrEmpty(distanceToStringEvent.Strings[0]) || faction.IsMe)
            {
                distanceValueLabel.text = string.Empty;
                distance.SetActive(false);
            }
            else
            {
                distance.SetActive(true);
                distanceValueLabel.text = distanceToStringEvent.Strings[0];
            }
        }

        /// <summary>
        /// Event for converting timestamp to strings
        /// </summary>
        private TimeToStringEvent timeToStringEvent = new TimeToStringEvent();

        /// <summary>
        /// distance event to generate string
        /// </summary>
        private GeoCoordinatesToDistanceEvent distanceToStringEvent = new GeoCoordinatesToDistanceEvent(true);

        /// <summary>
        /// Array of one timestamp
        /// </summary>
        private long[] timeToStringTimestamp = new long[1];

        /// <summary>
        /// Transforms the last connection timestamp to a string and display it
        /// </summary>
        public void UpdateTime()
        {
            IFactionUserDataProvider faction = (IFactionUserDataProvider)GetData();

            // A one-element array is reused so each update avoids allocating a new array.
            timeToStringTimestamp[0] = faction.LastConnectionTimeStamp;
            timeToStringEvent.Timestamps = timeToStringTimestamp;
            Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTR_TIME_TO_STRING_PROCESS_DATA", timeToStringEvent);

            // This assumes the dispatched handler filled Strings with at least one entry.
            idleValueLabel.text = timeToStringEvent.Strings[0];

        }

        /// <summary>
        /// Method called when an item is touched by the user. Used in the inspector using reflection (NGUI EventDelegate).
        /// </summary>
        /// <param name="transform">The touched transform who calls the method.</param>
        public void OnTouch(Transform transform)
        {
            if (OnSelect != null)
            {
                OnSelect(this);
            }
        }

        /// <summary>
        /// Resets the user's faction's data contents.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
        }

        /// <summary>
        /// Executed when the object is destroyed.
        /// </summary>
        public void OnDestroy()
        {
            // Destroying the item resets its data through the base Reset.
            Reset();
        }
    }
}
