/*
 * Shows a chat item with the author's name, a grade badge and a localized Reply button. Awake
 * caches the name and grade widgets and sets the button text once. SetData looks up the author's
 * grade only for an index above 0. It shows that grade's sprite and subdivision count, or falls
 * back to the "grade_empty" sprite with no text. OnTouchReply hands the message to the chat panel
 * instance so the reply flow starts there.
 */
using UnityEngine;

using Com.NordeVo.Localization;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Utility;
using Chat;
using Leaderboard;
using Leaderboard.Grade;

namespace SOLDERA.Map
{
    // User reply chat message panel item
    public class ChatPanelItemUserReplyUI : ChatPanelItemUI
    {
        /// <summary>
        /// Hides the base's static values; ChatPanelItemUserReplyUI.HEIGHT reads 161,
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

        private Transform root;
        private Transform nameTransform;
        private UILabel nameLabel;
        private Transform replyButtonTransform;
        private UILabel replyButtonLabel;
        private Transform gradeTransform;
        private UISprite gradeSprite;
        private UILabel gradeIndexLabel;

        private Plugin __plugin;
        private Com.NordeVo.Localization.ILocalizer __localizer;
        /// <summary>
        /// Public, so it can be assigned from outside; when unset, the getter above fetches it from
        /// the plugin.
        /// </summary>
        public IGradeProvider __gradeProvider;

        public override void Awake() {
            base.Awake();

            this.root = this.gameObject.transform;
            this.nameTransform = this.root.FindChild("Name");
            this.nameLabel = this.nameTransform.GetComponent<UILabel>();
            this.replyButtonTransform = this.root.FindChild("ReplyButton");
            this.replyButtonLabel = this.replyButtonTransform.GetComponentInChildren<UILabel>();
            // Set once in Awake, so the label keeps this text for the item's lifetime, including
            // when it is reused.
            this.replyButtonLabel.text = this._localizer.GetLocalizedText("BUTTON_REPLY", "REPLY");
            this.gradeTransform = this.root.FindChild("Grade");
            this.gradeSprite = gradeTransform.GetComponent<UISprite>();
            this.gradeIndexLabel = gradeTransform.GetComponentInChildren<UILabel>();
        }

        public override void SetData( object data ) {
            base.SetData(data);

            IChatMessage chatMessageData = (IChatMessage)data;

            this.nameLabel.text = chatMessageData.AuthorUserName;

            IGrade grade = null;
            // An index of 0 or less skips the lookup and shows the empty badge.
            if (chatMessageData.AuthorGradeIndex > 0) {
                grade = _gradeProvider.GetGradeData(chatMessageData.AuthorGradeIndex);
            }

            if (null != grade && null != grade.SpriteId) {
                this.gradeSprite.spriteName = grade.SpriteId;
                // Passes SubdivisionIndex + 1 as the count; subdivision 1 gives 2.
                this.gradeIndexLabel.text = StringUtility.DuplicateJoin("I", grade.SubdivisionIndex + 1);
            }
            else {
                // Also reached when the grade exists but has no sprite id.
                this.gradeSprite.spriteName = "grade_empty";
                this.gradeIndexLabel.text = string.Empty;
            }
        }

        public void OnTouchReply( Transform transform ) {
            // The message given to the panel is the one last set by SetData.
            ChatPanelUI.GetInstance().ReplyToChatMessage((IChatMessage)this.GetData());
        }

        public override void OnDestroy() {
            base.OnDestroy();
        }
    }
}
