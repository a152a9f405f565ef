using UnityEngine;

namespace SOLDERA.UI
{
    /// <summary>
    /// Button press feedback added by UIButtonAnimation: while pressed the target tweens to its
    /// start angles plus pressed, and back to the start angles when released.
    /// </summary>
    public class ButtonRotation : MonoBehaviour
    {
        public Transform tweenTarget;
        public Vector3 hover = Vector3.zero;
        public Vector3 pressed = Vector3.zero;
        public float duration = 0.2f;

        private Vector3 start;
        private TweenRotation tween;

        public void OnPress(bool isPressed)
        {
            if (tweenTarget == null)
            {
                return;
            }
            if (tween == null)
            {
                start = tweenTarget.localRotation.eulerAngles;
                tween = tweenTarget.gameObject.AddComponent<TweenRotation>();
            }
            tween.from = tweenTarget.localRotation.eulerAngles;
            tween.to = isPressed ? start + pressed : start;
            tween.duration = duration;
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }
}
