/*
 * Chat list item for an admin message that carries a reward, built on top of the no-reward admin
 * item. Awake runs the base setup, then caches the label under Reward/SC. SetData lets the base
 * render the message first, then shows the reward's unique item value and keeps it in
 * particleCount. OnTouchCollect uses that count to start one SC explosion from the CollectButton
 * sprite, then sends the collect event for the message returned by GetData. SetData therefore has
 * to run before a tap, or the burst uses whatever count the field already holds.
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
    using SOLDERA.UI;
    using UnityEngine;

    public class ChatPanelItemAdminRewardUI : ChatPanelItemAdminNoRewardUI
    {
        public const int HEIGHT = 165;
        public const int MESSAGE_BOX_HEIGHT = 20;

        /// <summary>
        /// Cached in Awake, and every child lookup in this class starts from it.
        /// </summary>
        private Transform rootChild;
        private Transform rewardTransform;
        private Transform scTransform;
        private UILabel scLabel;

        /// <summary>
        /// One event object per item, reused on every collect tap; only its Message is replaced
        /// each time.
        /// </summary>
        private ChatEvent chatEvent = new ChatEvent();

        /// <summary>
        /// Resolved on first use and cached; while Plugin.Instance is null the getter keeps
        /// retrying on each call.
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

        /// <summary>
        /// Public, so it can be assigned from outside; the getter falls back to the plugin's
        /// FrontDispatcher only while this is null.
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
        /// Set by SetData and read by OnTouchCollect. When a message has no Reward, SetData leaves
        /// both this and the label untouched.
        /// </summary>
        private int particleCount;

        /// <summary>
        /// Reused across taps; each tap rewrites every field it sets before dispatching.
        /// </summary>
        private ParticleEvent _particleEvent = new ParticleEvent();

        public override void Awake()
        {
            // The base setup runs before the child lookups below.
            base.Awake();

            rootChild = gameObject.transform;
            // FindChild returns null for a missing child, so the next line throws
            // NullReferenceException if the prefab has no Reward/SC.
            rewardTransform = rootChild.FindChild("Reward");
            scTransform = rewardTransform.FindChild("SC");
            scLabel = scTransform.GetComponentInChildren<UILabel>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            // The cast assumes the item is always fed an IChatMessage; any other type throws
            // InvalidCastException.
            IChatMessage chatMessage = (IChatMessage)data;

            // Reward.
            if (chatMessage.Reward != null)
            {
                // The one value serves as both the label text and the particle count, e.g. 250
                // shows "250" and later spawns 250 particles.
                particleCount = chatMessage.Reward.GetUniqueItemValue();
                scLabel.text = particleCount.ToString();
            }
        }

        public void OnTouchCollect(Transform transform)
        {
            _particleEvent.ParticleType = SolderaParticleType.SC;
            _particleEvent.FxType = ParticleEvent.SystemType.Explosion; // Explosion for SC
            _particleEvent.ParticlesCount = particleCount;
            // Offsets place the start 5 units below the button and the end 5 units above.
            _particleEvent.PositionOffset = Vector3.down * 5f;
            _particleEvent.DestinationOffset = Vector3.up * 5f;
            // The CollectButton is looked up again on every tap and not cached.
            _particleEvent.SourceEntity = rootChild.FindChild("CollectButton").GetComponent<UISprite>();

            // The particle system is started before the collect event goes out.
            Plugin.Instance.DispatchEventToController("EVT_CTRL_PARTICLE_START_NEW_SYSTEM", _particleEvent);

            IChatMessage message = (IChatMessage)GetData();

            chatEvent.Message = message;
            // This makes the collect request for the message itself; the particles above are only
            // the visual part.
            _frontDispatcher.DispatchEvent("EVT_CTR_CHAT_COLLECT_MESSAGE", chatEvent);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
