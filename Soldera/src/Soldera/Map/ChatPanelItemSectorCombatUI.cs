/*
 * Chat list item for faction-war notices about one sector. SetData looks up the sector by the
 * message's SectorId and sorts the message type into three groups: reinforcement and interrupted
 * attack in orange, the victory kinds in green, and the defeat kinds in red. Each group sets the
 * background, icon, title, button text and sector name, and only the reinforcement case shows a
 * localized attack time. OnTouchButton repeats the lookup and sends reinforcement messages to map
 * selection and the Troops scene. Every other type opens a fight-result popup.
 */
namespace SOLDERA.Map
{
    using Com.NordeVo.Core;
    using Com.NordeVo.Core.Event;
    using Com.NordeVo.Utility;
    using Soldera.Map.Particles;
    using Shop;
    using Com.NordeVo.Localization;
    using Faction;
    using Leaderboard.Grade;
    using Chat;
    using UnityEngine;
    using SOLDERA.UI;

    public class ChatPanelItemSectorCombatUI : ChatPanelItemUI
    {
        public const int HEIGHT = 161;
        public const int MESSAGE_BOX_HEIGHT = 20;

        private Transform root;
        private Transform backgroundTransform;
        private UISprite backgroundSprite;
        private Transform iconTransform;
        private UISprite iconSprite;
        private Transform titleTransform;
        private UILabel titleLabel;
        private Transform sectorTransform;
        private UILabel sectorLabel;
        private Transform clockTransform;
        private UILabel clockLabel;
        private Transform buttonTransform;
        private UILabel buttonLabel;

        /// <summary>
        /// Reused for each reinforcement tap; its SectorId and Sector are overwritten first.
        /// </summary>
        private SectorEvent sectorEvent = new SectorEvent();

        /// <summary>
        /// Resolved on first access and cached; while Plugin.Instance is null it is retried each
        /// time.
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

        public IGradeProvider __gradeProvider;
        private IGradeProvider _gradeProvider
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

        /// <summary>
        /// Used only to format the attack time of reinforcement notices.
        /// </summary>
        private IDateProvider __dateProvider;
        private IDateProvider _dateProvider
        {
            get
            {
                if (__dateProvider != null) return __dateProvider;
                return __dateProvider = _plugin.GetGameActor<IDateProvider>();
            }
        }

        public override void Awake()
        {
            base.Awake();

            root = gameObject.transform;
            backgroundTransform = root.FindChild("Background");
            // Background and icon sprites are swapped by SetData according to the message
            // category.
            backgroundSprite = backgroundTransform.GetComponent<UISprite>();
            iconTransform = root.FindChild("Icon");
            iconSprite = iconTransform.GetComponent<UISprite>();
            titleTransform = root.FindChild("Title");
            titleLabel = titleTransform.GetComponent<UILabel>();
            sectorTransform = root.FindChild("Sector");
            sectorLabel = sectorTransform.GetComponent<UILabel>();
            clockTransform = root.FindChild("Clock");
            // The clock label sits below the Clock node, and that node is switched on or off as a
            // whole.
            clockLabel = clockTransform.GetComponentInChildren<UILabel>();
            buttonTransform = root.FindChild("CombatButton");
            buttonLabel = buttonTransform.GetComponentInChildren<UILabel>();
            // A default button text. SetData replaces it for every type in the three groups; a
            // type outside them leaves all widgets as they were.
            buttonLabel.text = _localizer.GetLocalizedText("BUTTON_OK", "OK");
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            // The sector is used without a null check in each group, so the provider must know
            // this SectorId.
            IChatMessage chatMessage = (IChatMessage)data;

            // Category
            ISector sector = _sectorProvider.GetSector(chatMessage.SectorId);
            // Both types share the orange attack look; the inner branch below picks their title,
            // button and clock.
            if (chatMessage.Type == ChatMessageType.FACTION_WAR_REINFORCEMENT || chatMessage.Type == ChatMessageType.FACTION_WAR_ATTACK_INTERRUPTED)
            {
                backgroundSprite.spriteName = "rectangle_chat_orange";
                iconSprite.spriteName = "icon_attack_double";
                sectorLabel.text = sector.GetSectorName(_localizer);
                if (chatMessage.Type == ChatMessageType.FACTION_WAR_REINFORCEMENT)
                {
                    titleLabel.text = _localizer.GetLocalizedText("LABEL_ATTACK", "Attack");
                    buttonLabel.text = _localizer.GetLocalizedText("BUTTON_RECRUIT", "RECRUIT");

                    clockTransform.gameObject.SetActive(true);
                    // The clock shows the sector's UTC attack timestamp turned into a localized
                    // string by the date provider.
                    clockLabel.text = _dateProvider.GetTimestampToLocalizedString(sector.AttackDateTimestampUtc);
                }
                else if (chatMessage.Type == ChatMessageType.FACTION_WAR_ATTACK_INTERRUPTED)
                {
                    titleLabel.text = _localizer.GetLocalizedText("LABEL_ATTACK_INTERRUPTED", "Attack Interrupted");
                    buttonLabel.text = _localizer.GetLocalizedText("BUTTON_DETAILS", "DETAILS");

                    // An interrupted attack has no pending time, so the clock is hidden.
                    clockTransform.gameObject.SetActive(false);
                }
            }
            else if (chatMessage.Type == ChatMessageType.FACTION_WAR_VICTORY || chatMessage.Type == ChatMessageType.FACTION_WAR_FORFEIT || chatMessage.Type == ChatMessageType.FACTION_WAR_DEFEND_VICTORY)
            {
                // Victory, forfeit and defend victory all render as the same "Victory" card.
                backgroundSprite.spriteName = "rectangle_chat_green";
                iconSprite.spriteName = "icon_cup";
                titleLabel.text = _localizer.GetLocalizedText("LABEL_VICTORY", "Victory");
                buttonLabel.text = _localizer.GetLocalizedText("BUTTON_DETAILS", "DETAILS");
                sectorLabel.text = sector.GetSectorName(_localizer);

                clockTransform.gameObject.SetActive(false);
            }
            else if (chatMessage.Type == ChatMessageType.FACTION_WAR_DEFEAT || chatMessage.Type == ChatMessageType.FACTION_WAR_AUTOFORFEIT || chatMessage.Type == ChatMessageType.FACTION_WAR_DEFEND_DEFEAT)
            {
                // Defeat, auto-forfeit and defend defeat all render as the same "DEFEAT" card.
                backgroundSprite.spriteName = "rectangle_chat_red";
                iconSprite.spriteName = "icon_skull_mini";
                titleLabel.text = _localizer.GetLocalizedText("LABEL_DEFEAT", "DEFEAT");
                buttonLabel.text = _localizer.GetLocalizedText("BUTTON_DETAILS", "DETAILS");
                sectorLabel.text = sector.GetSectorName(_localizer);

                clockTransform.gameObject.SetActive(false);
            }
        }

        public void OnTouchButton(Transform transform)
        {
            // The message and sector are read again at tap time and not kept from SetData.
            IChatMessage chatMessage = (IChatMessage)GetData();
            ISector sector = _sectorProvider.GetSector(chatMessage.SectorId);
            // Only reinforcement leads to troop recruitment. Interrupted, victory and defeat all
            // fall to the popup branch.
            if (chatMessage.Type == ChatMessageType.FACTION_WAR_REINFORCEMENT)
            {
                sectorEvent.SectorId = sector.SectorId;
                sectorEvent.Sector = sector;

                // Selection is requested before the scene change so that the Troops scene can read
                // the chosen sector.
                MapController.Instance.RequestSelection(sectorEvent);
                SceneManager.GetInstance().LoadScene(SceneType.SceneTypeTroops);
            }
            else
            {
                // Opens the result for the message's FightId together with the sector it concerns.
                PopupManager.GetInstance().CreatePopupSectorResultFight(chatMessage.FightId, sector.SectorId);
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
