/*
 * Sector notice item with a strong-currency reward, extending the no-reward sector item. Awake and
 * SetData run the base versions first, so the faction name is set before the reward part. SetData
 * shows the reward's unique item value and keeps it as the particle count. OnTouchCollect starts
 * one SC explosion from the CollectButton with that count, then sends the collect event for the
 * current message. This is the same reward flow as the admin reward item, attached to a different
 * base.
 */
namespace SOLDERA.Map
{
    using Com.NordeVo.Core;
    using Com.NordeVo.Core.Event;
    using Com.NordeVo.Utility;
    using Com.NordeVo.Localization;
    using Soldera.Map.Particles;
    using Shop;
    using Faction;
    using Leaderboard.Grade;
    using Chat;
    using UnityEngine;

    public class ChatPanelItemSectorRewardUI : ChatPanelItemSectorNoRewardUI
    {
        /// <summary>
        /// new hides the base value of 111. Callers that read ChatPanelItemSectorRewardUI.HEIGHT
        /// get 165; those that read the base type get 111.
        /// </summary>
        new public const int HEIGHT = 165;
        public const int MESSAGE_BOX_HEIGHT = 20;

        /// <summary>
        /// A separate field is kept here because the base's root is private.
        /// </summary>
        private Transform rootChild;
        private Transform rewardTransform;
        private Transform scTransform;
        private UILabel scLabel;

        /// <summary>
        /// One instance per item, reused on every collect.
        /// </summary>
        private ChatEvent chatEvent = new ChatEvent();

        /// <summary>
        /// The base's cached getters are private, so this class caches its own copies under the
        /// same names.
        /// </summary>
        private Plugin __pluginChild;
        private Plugin _plugin
        {
            get
            {
                if (null != __pluginChild) return __pluginChild;
                return __pluginChild = Plugin.Instance;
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
        /// Public, so it can be injected; the plugin's FrontDispatcher is used only while it is
        /// null.
        /// </summary>
        public IEventDispatcher __frontDispatcher;
        private IEventDispatcher _frontDispatcher
        {
            get
            {
                if (__frontDispatcher != null) return __frontDispatcher;
                return __frontDispatcher = _plugin.FrontDispatcher;
            }
        }

        /// <summary>
        /// Written by SetData and read by OnTouchCollect; unchanged when a message carries no
        /// Reward.
        /// </summary>
        private int particleCount;

        private ParticleEvent _particleEvent = new ParticleEvent();

        public override void Awake()
        {
            // Runs the base setup, including its Name lookup, before finding the Reward children.
            base.Awake();

            rootChild = gameObject.transform;
            rewardTransform = rootChild.FindChild("Reward");
            scTransform = rewardTransform.FindChild("SC");
            scLabel = scTransform.GetComponentInChildren<UILabel>();
        }

        public override void SetData(object data)
        {
            // The base fills the faction name; only the reward part is handled below.
            base.SetData(data);

            IChatMessage chatMessage = (IChatMessage)data;

            // Reward.
            if (chatMessage.Reward != null)
            {
                // For example a value of 40 shows "40" and later spawns 40 SC particles.
                particleCount = chatMessage.Reward.GetUniqueItemValue();
                scLabel.text = particleCount.ToString();
            }
        }

        public void OnTouchCollect(Transform transform)
        {
            _particleEvent.ParticleType = SolderaParticleType.SC;
            _particleEvent.FxType = ParticleEvent.SystemType.Explosion; // Explosion for SC
            // Uses the count kept by the last SetData that had a reward.
            _particleEvent.ParticlesCount = particleCount;
            _particleEvent.PositionOffset = Vector3.down * 5f;
            // The burst starts 5 units below the button and travels to 5 units above it.
            _particleEvent.DestinationOffset = Vector3.up * 5f;
            _particleEvent.SourceEntity = rootChild.FindChild("CollectButton").GetComponent<UISprite>();

            // The visual burst is dispatched before the collect event.
            Plugin.Instance.DispatchEventToController("EVT_CTRL_PARTICLE_START_NEW_SYSTEM", _particleEvent);

            IChatMessage message = (IChatMessage)GetData();

            chatEvent.Message = message;
            // Sends the actual collect request for the message returned by GetData.
            _frontDispatcher.DispatchEvent("EVT_CTR_CHAT_COLLECT_MESSAGE", chatEvent);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
