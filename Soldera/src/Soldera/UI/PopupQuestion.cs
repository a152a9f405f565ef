/*
 * A two-button yes/no popup built on the message popup. SetYes and SetNo write text into the first
 * label found under each button. The touch handlers only raise OnYes or OnNo with this popup and
 * do nothing else, so closing it is left to the handler. OnDestroy drops both delegates.
 */
using UnityEngine;

namespace SOLDERA.UI
{
    public class PopupQuestion : PopupMessage
    {
        public UIButton no;
        public UIButton yes;





        public PopupQuestion()
        {

        }

        // Use this for initialization
        public override void Awake()
        {
            base.Awake();

        }

        public void SetNo(string no)
        {

            UILabel message = this.no.transform.GetComponentInChildren<UILabel>();
            message.text = no;

        }

        public void SetYes(string yes)
        {

            UILabel message = this.yes.transform.GetComponentInChildren<UILabel>();
            message.text = yes;

        }

        public delegate void NoCallback(Popup popup);
        public NoCallback OnNo;

        public void OnTouchNoButton(Transform button)
        {

            if (OnNo != null)
            {

                OnNo(this);

            }

        }

        public delegate void YesCallback(Popup popup);
        public YesCallback OnYes;

        public void OnTouchYesButton(Transform button)
        {

            if (OnYes != null)
            {

                OnYes(this);

            }

        }


        public override void OnDestroy()
        {

            OnNo = null;
            OnYes = null;

            base.OnDestroy();
        }
    }
}
