/*
 * Shows one chat message as a scroll-view item. Awake caches the root widget and its "Message" and
 * "Time" labels. SetData casts the data to IChatMessage, writes the body and then calls
 * UpdateProperties to fill the time label. UpdateProperties gets that text by dispatching a
 * time-to-string event and reading the result back. OnEnable widens the item to match its parent,
 * and OnTouch passes the item to the OnSelect callback. Subclasses override Awake and SetData and
 * call the base version first, so these labels are set before their own fields.
 */
using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Chat;

namespace SOLDERA.Map
{
    // Default chat message panel item
    public class ChatPanelItemUI : UIScrollViewContainerChild
    {
        // Callback
        public delegate void Callback( ChatPanelItemUI item );

        /// <summary>
        /// Subclasses hide these with their own new constants, so the value read depends on the
        /// class named at the call site: ChatPanelItemUI.HEIGHT is 54.
        /// </summary>
        public static int HEIGHT = 54;
        public static int MESSAGE_BOX_HEIGHT = 20;

        // Instance handling
        private Plugin _plugin {
            // Fetches Plugin.Instance on first use and returns the cached reference after that.
            get { return (null != this.__plugin) ? this.__plugin : this.__plugin = Plugin.Instance; }
        }

        private Com.NordeVo.Localization.ILocalizer _localizer {
            get { return (null != this.__localizer) ? this.__localizer : this.__localizer = this._plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>(); }
        }

        private Transform root;
        private UIWidget rootWidget;
        private UILabel messageLabel;
        private UILabel timeLabel;
        public Callback OnSelect;

        private Plugin __plugin;
        private Com.NordeVo.Localization.ILocalizer __localizer;

        /// <summary>
        /// One-element array and event object reused on every UpdateProperties call instead of
        /// being allocated per message.
        /// </summary>
        private long[] timeToStringTimestamp = new long[1];
        private TimeToStringEvent timeToStringEvent = new TimeToStringEvent();

        public virtual void Awake() {
            this.root = this.gameObject.transform;
            this.root.localScale = Vector3.one;
            this.rootWidget = this.root.GetComponent<UIWidget>();
            this.messageLabel = this.root.FindChild("Message").GetComponent<UILabel>();
            this.timeLabel = this.root.FindChild("Time").GetComponent<UILabel>();
        }

        public void OnEnable() {
            // Does nothing until Awake has cached the root or while the item has no parent; the
            // parent is expected to carry a UIWidget.
            if (null == this.root || null == this.root.parent)
                return;

            Transform parent = this.root.parent;
            UIWidget parentWidget = parent.GetComponent<UIWidget>();

            this.rootWidget.width = parentWidget.width;
        }

        public override void SetData( object data ) {
            base.SetData(data);

            IChatMessage chatMessageData = (IChatMessage)data;

            // UILabel colour markup: the body is shown in black, and [-] restores the previous
            // colour.
            this.messageLabel.text = "[000000]" + chatMessageData.Body + "[-]";
            // Cleared so that a stale time never shows while UpdateProperties recomputes it.
            this.timeLabel.text = string.Empty;
            this.UpdateProperties();
        }

        public virtual void UpdateProperties() {
            IChatMessage chatMessageData = (IChatMessage)this.GetData();

            this.timeToStringTimestamp[0] = chatMessageData.Timestamp;
            this.timeToStringEvent.Timestamps = this.timeToStringTimestamp;
            // Strings[0] is read straight after the dispatch, so a listener must fill Strings
            // during this call for the label to get text.
            Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTR_TIME_TO_STRING_PROCESS_DATA", this.timeToStringEvent);
            this.timeLabel.text = this.timeToStringEvent.Strings[0];
        }

        public void OnTouch( Transform transform ) {
            // A touch with no OnSelect subscriber is ignored.
            if (null != OnSelect) OnSelect(this);
        }

        public override void Reset() {
            base.Reset();
        }

        /// <summary>
        /// Destroying the item runs the same Reset path used when the item is recycled.
        /// </summary>
        public virtual void OnDestroy() {
            this.Reset();
        }
    }
}   
