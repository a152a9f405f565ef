/*
 * Drives a speech bubble with NGUI tweens: an alpha tween and a position tween for the bubble, and
 * an alpha tween for the text. RefreshText records the pending text and plays the tweens.
 * OnTextTweenEnded and OnBubbleTweenEnded read each tween's direction to choose the next step, so
 * a refresh fades the text out, swaps it and fades it back in. The flags isRefreshing, isReseting
 * and isDismissing carry the pending step between these handlers, and after Dismiss the next
 * bubble-tween end destroys the object.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using SOLDERA.Utility;

namespace SOLDERA.UI
{
    public class PhylactereUI : MonoBehaviour
    {
        public delegate void PhylactereCallback(PhylactereUI i_phylactere);

        public PhylactereCallback OnWillAppear;

        public PhylactereCallback OnDidAppear;

        public PhylactereCallback OnWillDisappear;

        public PhylactereCallback OnDidDisappear;

        private Transform root;

        private Transform phylactereLabelTransform;

        private Transform phylactereSpriteTransform;

        private UILabel phylactereLabel;

        private TweenAlpha tweenAlpha;

        private TweenPosition tweenPosition;

        private TweenAlpha tweenAlphaText;

        private string text;

        private bool isReseting;

        private bool isRefreshing;

        private bool isDismissing;

        private bool bubbleIsUp;

        private bool textIsVisible;

        private string textRefresh;

        public void Awake()
        {
            root = gameObject.transform;
            // Reparents the bubble under the NGUI root and resets its scale to one after the move.
            root.parent = NGUIUtility.GetInstance().GetRoot().transform;
            root.localScale = Vector3.one;

            phylactereLabelTransform = gameObject.transform.GetChild(0);
            phylactereSpriteTransform = phylactereLabelTransform.GetChild(0);
            phylactereLabel = phylactereLabelTransform.GetComponent<UILabel>();
            tweenAlpha = phylactereSpriteTransform.GetComponent<TweenAlpha>();
            tweenPosition = phylactereLabelTransform.GetComponent<TweenPosition>();
            tweenAlphaText = phylactereLabel.gameObject.GetComponent<TweenAlpha>();

            // Starts hidden: every tween plays in reverse, and isReseting makes the label clear
            // when the text fade-out ends.
            resetTweens();
        }

        public void RefreshText(string i_text, bool forceDisappearBubble = false)
        {
            if (string.IsNullOrEmpty(i_text))
            {
                return;
            }

            isRefreshing = true;
            textRefresh = i_text;

            // With forceDisappearBubble, a bubble that is up is hidden, and OnBubbleTweenEnded
            // then shows it again because isRefreshing is set; a bubble that is down is simply
            // shown.
            if (forceDisappearBubble)
            {
                if (bubbleIsUp)
                {
                    hideBubble();
                }
                else
                {
                    showBubble();
                }
            }
            else if (!bubbleIsUp)
            {
                showBubble();
            }

            // Visible text fades out first, and OnTextTweenEnded sets the new text and fades it
            // back in. Hidden text fades in, and the new text is set when that fade-in ends.
            if (textIsVisible)
            {
                hideText();
            }
            else
            {
                showText();
            }
        }

        public void Dismiss()
        {
            resetTweens();
            // The flag is set after the reverse tweens start, and OnBubbleTweenEnded destroys the
            // object when the bubble tween finishes.
            isDismissing = true;
        }

        private void invokeText1()
        {
            RefreshText("Nicolas cage is cool, really cool...");
        }

        private void invokeText2()
        {
            RefreshText("He is the worst actor ever but he has talent.", true);
        }

        private void resetTweens()
        {
            isReseting = true;
            hideBubble();
            hideText();
        }

        private void showBubble()
        {
            tweenAlpha.PlayForward();
            tweenPosition.PlayForward();
        }

        public void hideBubble()
        {
            tweenAlpha.PlayReverse();
            tweenPosition.PlayReverse();
        }

        private void showText()
        {
            // The component is enabled before playing so the tween runs even if it was disabled.
            tweenAlphaText.enabled = true;
            tweenAlphaText.PlayForward();
        }

        public void hideText()
        {
            tweenAlphaText.enabled = true;
            tweenAlphaText.PlayReverse();
        }

        /// <summary>
        /// Null is turned into an empty string, so the label is never given null.
        /// </summary>
        private void setText(string i_text)
        {
            if (i_text == null)
            {
                i_text = string.Empty;
            }
            phylactereLabel.text = i_text;
        }

        private void OnBubbleTweenEnded()
        {
            // Forward means the bubble has just been shown, so bubbleIsUp simply mirrors the
            // direction.
            bool isForward = tweenAlpha.direction == AnimationOrTween.Direction.Forward;
            bubbleIsUp = isForward;

            if (isForward)
            {
            }
            else if (isRefreshing)
            {
                // A bubble that finished hiding during a refresh is shown again, giving the
                // out-and-back effect.
                showBubble();
            }

            // Destruction happens whichever direction just ended, as long as Dismiss was called.
            if (isDismissing)
            {
                Destroy(gameObject);
            }
        }

        private void OnTextTweenEnded()
        {
            bool isForward = tweenAlphaText.direction == AnimationOrTween.Direction.Forward;
            textIsVisible = isForward;

            // The pending text is applied at the end of either direction while refreshing, so
            // after a fade-out the label already holds the new text before fading in.
            if (isRefreshing)
            {
                setText(textRefresh);
            }

            if (isForward)
            {
                // A refresh counts as finished only after a forward text tween, which clears the
                // pending text and the flag.
                if (isRefreshing)
                {
                    textRefresh = null;
                    isRefreshing = false;
                }
            }
            else
            {
                // A reset clears the label once the text has faded out.
                if (isReseting)
                {
                    setText(null);
                    isReseting = false;
                }

                // A refresh whose fade-out just ended queues the fade-in.
                if (isRefreshing)
                {
                    showText();
                }
            }
        }

        public void OnDestroy()
        {
        }
    }
}
