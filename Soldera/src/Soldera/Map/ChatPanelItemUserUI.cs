/*
 * Shows a chat item with the author's name and a grade badge. Awake caches the "Name" and "Grade"
 * widgets under the item root, after the base has cached the message and time labels. SetData
 * looks up the grade for any index of 0 or more. It shows that grade's sprite with a subdivision
 * count, or falls back to the "grade_empty" sprite with no text.
 */
using UnityEngine;

using Chat;
using Leaderboard;
using Leaderboard.Grade;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using Com.NordeVo.Utility;

namespace SOLDERA.Map
{
    // User chat message panel item
    public class ChatPanelItemUserUI : ChatPanelItemUI
    {
        /// <summary>
        /// Hides the base's static values; ChatPanelItemUserUI.HEIGHT reads 109.
        /// </summary>
        public new const int HEIGHT = 109;
        public new const int MESSAGE_BOX_HEIGHT = 20;

        // Instance handling
        private Plugin _plugin {
            get { return (null != this.__plugin) ? this.__plugin : this.__plugin = Plugin.Instance; }
        }

        private IGradeProvider _gradeProvider {
            get { return (null != this.__gradeProvider) ? this.__gradeProvider : this.__gradeProvider = this._plugin.GetGameActor<IGradeProvider>(); }
        }

        private Transform root;
        private Transform nameTransform;
        private UILabel nameLabel;
        private Transform gradeTransform;
        private UISprite gradeSprite;
        private UILabel gradeIndexLabel;

        private Plugin __plugin;
        /// <summary>
        /// Public, so it can be assigned from outside; when unset, the getter fetches it from the
        /// plugin on first use.
        /// </summary>
        public IGradeProvider __gradeProvider;

        public override void Awake() {
            base.Awake();

            this.root = this.gameObject.transform;
            this.nameTransform = this.root.FindChild("Name");
            this.nameLabel = this.nameTransform.GetComponent<UILabel>();
            this.gradeTransform = this.root.FindChild("Grade");
            this.gradeSprite = gradeTransform.GetComponent<UISprite>();
            this.gradeIndexLabel = gradeTransform.GetComponentInChildren<UILabel>();
        }

        public override void SetData( object data ) {
            base.SetData(data);

            IChatMessage chatMessageData = (IChatMessage)data;

            this.nameLabel.text = chatMessageData.AuthorUserName;

            IGrade grade = null;
            // Unlike the reply and decision items, index 0 is looked up here; only negative
            // indexes skip straight to the empty badge.
            if (chatMessageData.AuthorGradeIndex >= 0) {
                grade = _gradeProvider.GetGradeData(chatMessageData.AuthorGradeIndex);
            }

            // Needs both a grade and a sprite id; either one missing shows the empty badge.
            if (null != grade && null != grade.SpriteId) {
                this.gradeSprite.spriteName = grade.SpriteId;
                // The count is SubdivisionIndex + 1, so subdivision 0 passes 1.
                this.gradeIndexLabel.text = StringUtility.DuplicateJoin("I", grade.SubdivisionIndex + 1);
            }
            else {
                this.gradeSprite.spriteName = "grade_empty";
                this.gradeIndexLabel.text = string.Empty;
            }
        }

        /// <summary>
        /// Only runs the base teardown, which calls Reset.
        /// </summary>
        public override void OnDestroy() {
            base.OnDestroy();
        }
    }
}
