/*
 * Chat list item for an event reward that can hold up to five currencies: strong, troop and three
 * construction kinds. Awake caches the Title label and one slot per currency under Reward. SetData
 * sets the localized title and shows only the slots whose value is above zero. OnTouchCollect
 * hands the whole reward to one multi-system particle event from the CollectButton, then sends the
 * same collect event as the single-currency items. Unlike those items it keeps no count of its own
 * and reads the reward from GetData at tap time.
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

    public class ChatPanelItemEventRewardUI : ChatPanelItemUI
    {
        public const int HEIGHT = 165;
        public const int MESSAGE_BOX_HEIGHT = 20;

        private Transform rootChild;
        private Transform rewardTransform;
        private Transform scTransform;
        private UILabel scLabel;
        private Transform tcTransform;
        private UILabel tcLabel;
        private Transform cc1Transform;
        private UILabel cc1Label;
        private Transform cc2Transform;
        private UILabel cc2Label;
        private Transform cc3Transform;
        private UILabel cc3Label;
        private Transform titleTransform;
        private UILabel titleLabel;

        /// <summary>
        /// One instance per item, reused on every collect tap.
        /// </summary>
        private ChatEvent chatEvent = new ChatEvent();

        /// <summary>
        /// Resolved lazily and cached; a null Plugin.Instance is retried on the next access.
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
        /// Public, so it can be set from outside; the getter uses the plugin's FrontDispatcher only
        /// while this is null.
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
        /// Reused per tap; SetMultiple and the offsets overwrite it before each dispatch.
        /// </summary>
        private ParticleEvent _particleEvent = new ParticleEvent();

        public override void Awake()
        {
            // The base setup runs before these children are looked up.
            base.Awake();

            rootChild = gameObject.transform;
            titleTransform = rootChild.FindChild("Title");
            titleLabel = titleTransform.GetComponent<UILabel>();
            // Every slot is found under Reward by name; a missing slot makes its
            // GetComponentInChildren call throw NullReferenceException.
            rewardTransform = rootChild.FindChild("Reward");
            scTransform = rewardTransform.FindChild("SC");
            scLabel = scTransform.GetComponentInChildren<UILabel>();
            tcTransform = rewardTransform.FindChild("TC");
            tcLabel = tcTransform.GetComponentInChildren<UILabel>();
            cc1Transform = rewardTransform.FindChild("CC1");
            cc1Label = cc1Transform.GetComponentInChildren<UILabel>();
            cc2Transform = rewardTransform.FindChild("CC2");
            cc2Label = cc2Transform.GetComponentInChildren<UILabel>();
            cc3Transform = rewardTransform.FindChild("CC3");
            cc3Label = cc3Transform.GetComponentInChildren<UILabel>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            // The second argument is the fallback text passed with the key.
            titleLabel.text = _localizer.GetLocalizedText("CHAT_PANEL_ITEM_EVENT_REWARD_TITLE", "Reward");

            // Throws InvalidCastException for data that is not an IChatMessage.
            IChatMessage chatMessage = (IChatMessage)data;

            // Reward.
            if (chatMessage.Reward != null)
            {
                // Items values.
                int strongValue = chatMessage.Reward.GetItemValue(CurrencyType.STRONG_CURRENCY);
                // Each currency is read on its own, so a reward can fill any mix of the five
                // slots.
                int troopValue = chatMessage.Reward.GetItemValue(CurrencyType.TROOP_CURRENCY);
                int cc1Value = chatMessage.Reward.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_1);
                int cc2Value = chatMessage.Reward.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_2);
                int cc3Value = chatMessage.Reward.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_3);

                Debug.Log("Reward: " + strongValue);

                // Visibility.
                if (strongValue > 0)
                {
                    // A slot is shown only for a value above zero; zero or a negative value hides
                    // it. For example strong 100 and troop 0 show SC with "100" and hide TC. With
                    // no Reward, all five slots keep their earlier state and text.
                    scTransform.gameObject.SetActive(true);
                    scLabel.text = strongValue.ToString();
                }
                else
                {
                    scTransform.gameObject.SetActive(false);
                }

                if (troopValue > 0)
                {
                    tcTransform.gameObject.SetActive(true);
                    tcLabel.text = troopValue.ToString();
                }
                else
                {
                    tcTransform.gameObject.SetActive(false);
                }

                if (cc1Value > 0)
                {
                    cc1Transform.gameObject.SetActive(true);
                    cc1Label.text = cc1Value.ToString();
                }
                else
                {
                    cc1Transform.gameObject.SetActive(false);
                }

                if (cc2Value > 0)
                {
                    cc2Transform.gameObject.SetActive(true);
                    cc2Label.text = cc2Value.ToString();
                }
                else
                {
                    cc2Transform.gameObject.SetActive(false);
                }

                if (cc3Value > 0)
                {
                    cc3Transform.gameObject.SetActive(true);
                    cc3Label.text = cc3Value.ToString();
                }
                else
                {
                    cc3Transform.gameObject.SetActive(false);
                }
            }
        }

        public void OnTouchCollect(Transform transform)
        {
            // Without data there is nothing to collect, so neither event is sent.
            if (GetData() == null) return;

            IChatMessage message = (IChatMessage)GetData();

            // The particles are built from the full reward rather than one fixed SC system, which
            // is why the multi-system event name is used below.
            _particleEvent.SetMultiple(message.Reward);
            _particleEvent.PositionOffset = Vector3.down * 5f;
            _particleEvent.DestinationOffset = Vector3.up * 5f;
            // The CollectButton is searched again on every tap.
            _particleEvent.SourceEntity = rootChild.FindChild("CollectButton").GetComponent<UISprite>();

            Plugin.Instance.DispatchEventToController("EVT_CTRL_PARTICLE_MULTIPLE_SYSTEMS", _particleEvent);

            chatEvent.Message = message;
            // Sent after the particle start, with the same event name the single-currency items
            // use.
            _frontDispatcher.DispatchEvent("EVT_CTR_CHAT_COLLECT_MESSAGE", chatEvent);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
