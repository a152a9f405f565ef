/*
 * Shows a chat message that waits for a yes/no answer: either a player asking to join a faction or
 * an invitation for the local user. Awake localizes the two button labels and caches the name and
 * grade widgets, and SetData fills the author name and grade badge. OnTouchYes and OnTouchNo fill
 * one reused FactionEvent with the message id, faction tag and sender details. They pick the user
 * id and event name from the message type, dispatch the event, and register this item as its
 * IFactionActionHandler. The result comes back through the handler methods: success passes the
 * message to the chat panel's scroll container Pull, and an error shows a toast.
 */
using UnityEngine;

using Com.NordeVo.Localization;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Utility;

using Leaderboard;
using Leaderboard.Grade;
using Faction;
using Chat;

using System;

namespace SOLDERA.Map
{
    // User decision chat message panel item
    public class ChatPanelItemUserDecisionUI : ChatPanelItemUI, IFactionActionHandler
    {
        /// <summary>
        /// Hides the base's static fields: ChatPanelItemUserDecisionUI.HEIGHT reads 161 while
        /// ChatPanelItemUI.HEIGHT stays 54.
        /// </summary>
        public new const int HEIGHT = 161;
        public new const int MESSAGE_BOX_HEIGHT = 20;

        // Instance handling
        private Plugin _plugin {
            get { return (null != this.__plugin) ? this.__plugin : this.__plugin = Plugin.Instance; }
        }

        private Com.NordeVo.Localization.ILocalizer _localizer {
            get { return (null != this.__localizer) ? this.__localizer : this.__localizer = this._plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>(); }
        }

        private IGradeProvider _gradeProvider {
            get { return (null != this.__gradeProvider) ? this.__gradeProvider : this.__gradeProvider = this._plugin.GetGameActor<IGradeProvider>(); }
        }

        private IFactionsManager _factionsProvider {
            get { return (null != this.__factionsProvider) ? this.__factionsProvider : this.__factionsProvider = this._plugin.GetGameActor<IFactionsManager>(); }
        }

        private IEventDispatcher _frontDispatcher {
            get { return (null != this.__frontDispatcher) ? this.__frontDispatcher : this.__frontDispatcher = this._plugin.FrontDispatcher; }
        }

        /// <summary>
        /// Separate from the base's private root; Awake sets both to the same transform.
        /// </summary>
        private Transform root;
        private Transform nameTransform;
        private UILabel nameLabel;
        private Transform noButtonTransform;
        private UILabel noButtonLabel;
        private Transform yesButtonTransform;
        private UILabel yesButtonLabel;
        private Transform gradeTransform;
        private UISprite gradeSprite;
        private UILabel gradeIndexLabel;

        private Plugin __plugin;
        private Com.NordeVo.Localization.ILocalizer __localizer;
        public IGradeProvider __gradeProvider;
        public IFactionsManager __factionsProvider;
        public IEventDispatcher __frontDispatcher;

        /// <summary>
        /// Shared by both answers; each touch overwrites every field it relies on before
        /// dispatching.
        /// </summary>
        private Faction.FactionEvent factionEvent = new Faction.FactionEvent();

        public override void Awake() {
            base.Awake();

            this.root = this.gameObject.transform;
            this.nameTransform = this.root.FindChild("Name");
            this.nameLabel = this.nameTransform.GetComponent<UILabel>();
            this.yesButtonTransform = this.root.FindChild("YesButton");
            this.yesButtonLabel = this.yesButtonTransform.GetComponentInChildren<UILabel>();
            this.yesButtonLabel.text = this._localizer.GetLocalizedText("BUTTON_YES", "YES");
            this.noButtonTransform = this.root.FindChild("NoButton");
            this.noButtonLabel = this.noButtonTransform.GetComponentInChildren<UILabel>();
            this.noButtonLabel.text = this._localizer.GetLocalizedText("BUTTON_NO", "NO");
            this.gradeTransform = this.root.FindChild("Grade");
            this.gradeSprite = gradeTransform.GetComponent<UISprite>();
            this.gradeIndexLabel = gradeTransform.GetComponentInChildren<UILabel>();
        }

        public override void SetData( object data ) {
            base.SetData(data);

            IChatMessage chatMessageData = (IChatMessage)data;

            this.nameLabel.text = chatMessageData.AuthorUserName;

            IGrade grade = null;
            // An index of 0 or less skips the lookup and leads to the empty badge;
            // ChatPanelItemUserUI looks index 0 up.
            if (chatMessageData.AuthorGradeIndex > 0) {
                grade = _gradeProvider.GetGradeData(chatMessageData.AuthorGradeIndex);
            }

            if (null != grade && null != grade.SpriteId) {
                this.gradeSprite.spriteName = grade.SpriteId;
                // The count passed is SubdivisionIndex + 1, so subdivision 0 gives 1 and
                // subdivision 2 gives 3.
                this.gradeIndexLabel.text = StringUtility.DuplicateJoin("I", grade.SubdivisionIndex + 1);
            }
            else {
                // Reached when there is no usable index, no grade data, or a grade without a
                // sprite id.
                this.gradeSprite.spriteName = "grade_empty";
                this.gradeIndexLabel.text = string.Empty;
            }
        }

        public void OnTouchYes( Transform transform ) {
            IChatMessage chatMessageData = (IChatMessage)this.GetData();

            this.factionEvent.chatMessageId = chatMessageData.MessageId;
            this.factionEvent.acceptApplication = true;
            // Lets the faction logic report back through the OnFactionAction methods below.
            this.factionEvent.FactionActionHandler = this;
            this.factionEvent.Tag = chatMessageData.FactionTag;
            this.factionEvent.chatEvent.SenderUserId = chatMessageData.AuthorUserId;
            this.factionEvent.chatEvent.SenderUsername = chatMessageData.AuthorUserName;
            this.factionEvent.chatEvent.SenderUserGrade = chatMessageData.AuthorGradeIndex.ToString();

            // For a request from another player, the user being answered about is the message
            // author. For an invitation, it is the local user.
            if (chatMessageData.Type == ChatMessageType.PLAYER_PENDING_REQUEST) {
                this.factionEvent.UserId = chatMessageData.AuthorUserId;

                this._frontDispatcher.DispatchEvent("EVT_CTR_FACTION_ANSWER_APPLICATION", this.factionEvent);

            }
            else if (chatMessageData.Type == ChatMessageType.PENDING_INVITATION) {
                this.factionEvent.UserId = this._factionsProvider.MyUserId;

                this._frontDispatcher.DispatchEvent("EVT_CTR_FACTION_ANSWER_INVITATION", this.factionEvent);
            }
        }

        public void OnTouchNo( Transform transform ) {
            IChatMessage chatMessageData = (IChatMessage)this.GetData();

            this.factionEvent.chatMessageId = chatMessageData.MessageId;
            // Same flow as OnTouchYes; only acceptApplication differs.
            this.factionEvent.acceptApplication = false;
            this.factionEvent.FactionActionHandler = this;
            this.factionEvent.Tag = chatMessageData.FactionTag;
            this.factionEvent.chatEvent.SenderUserId = chatMessageData.AuthorUserId;
            this.factionEvent.chatEvent.SenderUsername = chatMessageData.AuthorUserName;
            this.factionEvent.chatEvent.SenderUserGrade = chatMessageData.AuthorGradeIndex.ToString();

            if (chatMessageData.Type == ChatMessageType.PLAYER_PENDING_REQUEST) {
                this.factionEvent.UserId = chatMessageData.AuthorUserId;

                this._frontDispatcher.DispatchEvent("EVT_CTR_FACTION_ANSWER_APPLICATION", this.factionEvent);

            }
            else if (chatMessageData.Type == ChatMessageType.PENDING_INVITATION) {
                this.factionEvent.UserId = this._factionsProvider.MyUserId;

                this._frontDispatcher.DispatchEvent("EVT_CTR_FACTION_ANSWER_INVITATION", this.factionEvent);
            }
        }

        public void OnFactionActionServerCallStart( FactionActionType actionType ) {

            // The start notification only logs; the item does not change while the call runs.
            Debug.Log("OnFactionActionServerCallStart");
        }

        public void OnFactionActionError( FactionActionType actionType, CallError error ) {

            Debug.Log("OnFactionActionError: " + error.message);

            // The toast always uses the GET_FACTIONS text key, whatever actionType failed.
            ToastManager.GetInstance().CreateToast(this._localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_ERR_GET_FACTIONS", "GET_FACTIONS ERR"));
        }

        public void OnFactionActionSuccess( FactionActionType actionType, IEventData data, string successEventType ) {

            // Skipped when no chat panel instance exists.
            if (null != ChatPanelUI.GetInstance()) {
                ChatPanelUI.GetInstance().GetScrollViewContainer().Pull(this.GetData());
            }

            Debug.Log("OnFactionActionSuccess");
        }

        /// <summary>
        /// Only runs the base teardown, which calls Reset.
        /// </summary>
        public override void OnDestroy() {
            base.OnDestroy();
        }
    }
}
