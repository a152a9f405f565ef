/*
 * A popup that adds one message label to the base popup; SetMessage writes the given text directly
 * into that label, so the label must be assigned before it is called.
 */
using UnityEngine;

namespace SOLDERA.UI
{
    public class PopupMessage : PopupBasic
    {

        public UILabel message;





        public PopupMessage()
        {

        }

        // Use this for initialization
        public override void Awake()
        {
            base.Awake();

        }

        public void SetMessage(string message)
        {

            this.message.text = message;

        }


        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
