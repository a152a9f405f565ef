/*
 * Chat list item for a sector notice without a reward, and the base class that the sector reward
 * item extends. Awake caches the Name label. SetData lets the base render the message, then
 * resolves the message's FactionTag to a faction and shows its name. The other providers are lazy
 * getters; the grade provider is protected, so subclasses can use it.
 */
namespace SOLDERA.Map
{
    using Com.NordeVo.Core;
    using Com.NordeVo.Utility;
    using Com.NordeVo.Localization;
    using Faction;
    using Leaderboard.Grade;
    using Chat;
    using UnityEngine;

    public class ChatPanelItemSectorNoRewardUI : ChatPanelItemUI
    {
        /// <summary>
        /// ChatPanelItemSectorRewardUI hides this value with its own HEIGHT, so the value read
        /// depends on the class named.
        /// </summary>
        public const int HEIGHT = 111;
        public const int MESSAGE_BOX_HEIGHT = 20;

        private Transform root;
        private Transform nameTransform;
        private UILabel nameLabel;

        /// <summary>
        /// Private, so subclasses cannot reach these cached getters and have to keep their own.
        /// </summary>
        private Plugin __plugin;
        private Plugin _plugin
        {
            get
            {
                if (null != __plugin) return __plugin;
                return __plugin = Plugin.Instance;
            }
        }

        private ILocalizer __localizer;
        private ILocalizer _localizer
        {
            get
            {
                if (__localizer != null) return __localizer;
                return __localizer = _plugin.GetGameActor<ILocalizer>();
            }
        }

        /// <summary>
        /// Protected so that subclasses share this one cached lookup; it is filled on first access.
        /// </summary>
        protected IGradeProvider __gradeProvider;
        protected IGradeProvider _gradeProvider
        {
            get
            {
                if (__gradeProvider != null) return __gradeProvider;
                return __gradeProvider = _plugin.GetGameActor<IGradeProvider>();
            }
        }

        private ISectorProvider __sectorProvider;
        private ISectorProvider _sectorProvider
        {
            get
            {
                if (__sectorProvider != null) return __sectorProvider;
                return __sectorProvider = _plugin.GetGameActor<ISectorProvider>();
            }
        }

        private IDateProvider __dateProvider;
        private IDateProvider _dateProvider
        {
            get
            {
                if (__dateProvider != null) return __dateProvider;
                return __dateProvider = _plugin.GetGameActor<IDateProvider>();
            }
        }

        /// <summary>
        /// The one provider that SetData below actually uses.
        /// </summary>
        private IFactionsProvider __factionsProvider;
        private IFactionsProvider _factionsProvider
        {
            get
            {
                if (__factionsProvider != null) return __factionsProvider;
                return __factionsProvider = _plugin.GetGameActor<IFactionsProvider>();
            }
        }

        public override void Awake()
        {
            // The base setup comes before the Name lookup.
            base.Awake();

            root = gameObject.transform;
            nameTransform = root.FindChild("Name");
            nameLabel = nameTransform.GetComponent<UILabel>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            // Throws InvalidCastException if the data is not an IChatMessage.
            IChatMessage chatMessage = (IChatMessage)data;

            IFaction faction = _factionsProvider.GetFaction(chatMessage.FactionTag);
            // An unknown FactionTag gives null, and the label is cleared instead of keeping a
            // stale name.
            nameLabel.text = faction == null ? string.Empty : faction.FactionName;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
