using UnityEngine;

namespace SOLDERA.UI
{
    /// <summary>
    /// Button press feedback added by UIButtonAnimation: while pressed the target tweens to its
    /// start position moved by pressed, and back to the start position when released.
    /// </summary>
    public class ButtonOffset : MonoBehaviour
    {
        public Transform tweenTarget;
        public Vector3 hover = Vector3.zero;
        public Vector3 pressed = Vector3.zero;
        public float duration = 0.2f;

        private Vector3 start;
        private TweenPosition tween;

        public void OnPress(bool isPressed)
        {
            if (tweenTarget == null)
            {
                return;
            }
            if (tween == null)
            {
                start = tweenTarget.localPosition;
                tween = tweenTarget.gameObject.AddComponent<TweenPosition>();
            }
            tween.from = tweenTarget.localPosition;
            tween.to = isPressed ? start + pressed : start;
            tween.duration = duration;
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }
}
