using UnityEngine;

namespace SOLDERA.UI
{
    /// <summary>
    /// Button press feedback added by UIButtonAnimation: while pressed the target tweens to its
    /// start scale times pressed, and back to the start scale when released.
    /// </summary>
    public class ButtonScale : MonoBehaviour
    {
        public Transform tweenTarget;
        public Vector3 hover = Vector3.one;
        public Vector3 pressed = Vector3.one;
        public float duration = 0.2f;

        private Vector3 start;
        private TweenScale tween;

        public void OnPress(bool isPressed)
        {
            if (tweenTarget == null)
            {
                return;
            }
            if (tween == null)
            {
                start = tweenTarget.localScale;
                tween = tweenTarget.gameObject.AddComponent<TweenScale>();
            }
            tween.from = tweenTarget.localScale;
            tween.to = isPressed ? Vector3.Scale(start, pressed) : start;
            tween.duration = duration;
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }
}
