/*
 * Adds the intro sequence's own dialog step types to the communication-room dialog manager: a host
 * line shown in a speech bubble and a close that dismisses the bubble. The public setters add
 * entries to the shared dialogData queue unless the dialog has already started, and
 * processDialogData later takes each entry, handles only these two types and hands them to a
 * delayed processor. The bubble-related members cast phylactereManager to IntroBubbleManager,
 * which matches the type the constructor receives.
 */
using UnityEngine;

using SOLDERA;
using SOLDERA.UI;

using Com.NordeVo.Localization;

namespace Soldera.CommRoom
{
    public class CommRoomIntroDialogManager : CommRoomDialogManager
    {
        protected const string DIALOG_DATA_TYPE_INTRO_FLOW_HOST = "DIALOG_DATA_TYPE_INTRO_FLOW_HOST";
        protected const string DIALOG_DATA_TYPE_INTRO_FLOW_CLOSE = "DIALOG_DATA_TYPE_INTRO_FLOW_CLOSE";

        public CommRoomIntroDialogManager(IntroBubbleManager introBubbleManager, ILocalizer localiser) : base(introBubbleManager, localiser)
        {

        }

        public bool UseCustomPosition
        {
            get { return ((IntroBubbleManager)phylactereManager).UseCustomPosition; }
            set { ((IntroBubbleManager)phylactereManager).UseCustomPosition =value; }
        }

        public Vector3 CustomPosition
        {
            get { return ((IntroBubbleManager)phylactereManager).CustomPosition; }
            set { ((IntroBubbleManager)phylactereManager).CustomPosition= value; }
        }

        /// <summary>
        /// Ignored once the dialog has started, so the whole host script must be queued beforehand.
        /// </summary>
        public void SetHostDialog(string text, DialogTransition transition = DialogTransition.Appear)
        {
            if (DialogStarted)
                return;

            dialogData.Enqueue(new CommRoomDialogManager.DialogData(DIALOG_DATA_TYPE_INTRO_FLOW_HOST, text, transition));
        }

        public void CloseDialog(string character)
        {
            if (DialogStarted)
                return;

            // The stored text is always "Host", which processClose then passes to Dismiss as the
            // bubble to close.
            dialogData.Enqueue(new CommRoomDialogManager.DialogData(DIALOG_DATA_TYPE_INTRO_FLOW_CLOSE, "Host", DialogTransition.None));
        }

        public void ShowIntro03_Label(bool mode, string text = "") 
        {
            ((IntroBubbleManager)phylactereManager).ShowIntro03_Label(mode, text);
        }

        protected override void start()
        {
        }

        protected override void stop()
        {
        }

        protected override void initDialogFlow(CommRoomDialogFlow dialogFlow)
        {
        }

        /// <summary>
        /// Returns true only for the two intro types, after scheduling them through processDelayed;
        /// any other type gets false and is not handled here.
        /// </summary>
        protected override bool processDialogData(CommRoomDialogManager.DialogData current)
        {
            if (current.type == DIALOG_DATA_TYPE_INTRO_FLOW_HOST)
            {
                processDelayed(processHost, current);
            }
            else if (current.type == DIALOG_DATA_TYPE_INTRO_FLOW_CLOSE)
            {
                processDelayed(processClose, current);
            }
            else
            {
                return false;
            }

            return true;
        }

        private void processHost(CommRoomDialogManager.DialogData current)
        {
            // The third argument is true for every transition except None, and the fourth only for
            // Appear.
            phylactereManager.RefreshText("Host", current.text, current.transition != DialogTransition.None, current.transition == DialogTransition.Appear);
        }

        private void processClose(CommRoomDialogManager.DialogData current)
        {
            phylactereManager.Dismiss(current.text);
        }
    }
}
