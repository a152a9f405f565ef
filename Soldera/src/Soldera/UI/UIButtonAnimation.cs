/*
 * Configures the NGUI UIButton on the same object from inspector fields and attaches a tween
 * component that animates the button on hover and press. Awake runs the whole setup once. It
 * pushes the colour settings to the UIButton, adds one of ButtonScale, ButtonRotation or
 * ButtonOffset according to animationType, records the starting depth of every child widget, and
 * registers a tap-sound handler on the button's click list. Start then writes the recorded depths
 * back. Apart from PlayDefaultSound, every setting is read only in Awake, so editing it later does
 * not change the button.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLDERA.Sound;

namespace SOLDERA.UI
{
    [AddComponentMenu("SOLDERA UI/Interaction/Button Animation")]
    public class UIButtonAnimation : MonoBehaviour
    {
        #region Animation

        private Transform root;
        /// <summary>
        /// Cached in Awake and used there straight away, so a UIButton must already be on this
        /// object when Awake runs.
        /// </summary>
        private UIButton button;
        private Component animationComponent;
        public UIAnimationType animationType = UIAnimationType.ScaleAnimation;
        /// <summary>
        /// Tween length in seconds passed to the added component; it has no effect when
        /// animationType matches no case.
        /// </summary>
        public float animationDuration = 0.05f;
        public Vector3 animationHover = Vector3.one;
        /// <summary>
        /// Passed as the pressed value of whichever tween component animationType selects; the
        /// default shrinks X and Y to 90 percent and leaves Z at 1.
        /// </summary>
        public Vector3 animationPressed = new Vector3(0.9f, 0.9f, 1f);
        /// <summary>
        /// When false, Awake overwrites colorDuration with 0 and all four colours with white before
        /// applying them, so the button shows no tint change.
        /// </summary>
        public bool colorTransition = true;
        public float colorDuration = 0.05f;
        public Color colorNormal = Color.white;
        public Color colorHover = Color.white;
        public Color colorPressed = Color.white;
        public Color colorDisabled = Color.grey;

        #endregion

        #region Widget Depths

        /// <summary>
        /// Holds the depth of each child widget, captured in Awake and restored in Start.
        /// </summary>
        private Dictionary<UIWidget, int> widgetDepths = new Dictionary<UIWidget, int>();

        #endregion

        #region Sound

        /// <summary>
        /// Resolved once in Awake; if it is null then, clicks play nothing.
        /// </summary>
        private ISoundFxProvider soundFxProvider;

        /// <summary>
        /// Plays default sound tap button or not
        /// </summary>
        public bool PlayDefaultSound = true;

        #endregion

        #region Mono Behavior

        public void Awake()
        {
            root = gameObject.transform;
            button = root.GetComponent<UIButton>();

            if (!colorTransition)
            {
                colorDuration = 0;
                colorNormal = Color.white;
                colorHover = Color.white;
                colorPressed = Color.white;
                colorDisabled = Color.white;
            }
            // Passes either the inspector colours or the all-white set to the button.
            OnInitializeColor(colorDuration, colorNormal, colorHover, colorPressed, colorDisabled);
            OnInitializeAnimation(animationType, animationDuration, animationHover, animationPressed);

            // GetComponentsInChildren also returns widgets on this object itself, so their depths
            // are saved too. It returns each component once, so Add never meets a duplicate key.
            UIWidget[] widgets = root.GetComponentsInChildren<UIWidget>();
            foreach (UIWidget widget in widgets)
            {
                widgetDepths.Add(widget, widget.depth);
            }

            // initialize sound provider
            soundFxProvider = SoundFxManager.Instance;

            // Appends to onClick instead of replacing it, so any existing handlers keep running
            // and playSound is called on each click as well.
            transform.GetComponent<UIButton>().onClick.Add(new EventDelegate(playSound));
        }
        /// <summary>
        /// Initialize button color
        /// </summary>
        /// <param name="duration"> duration. </param>
        /// <param name="normal"> Normal color. </param>
        /// <param name="hover"> Hover color. </param>
        /// <param name="pressed"> Pressed color. </param>
        /// <param name="disabled"> Disabled color. </param>
        private void OnInitializeColor(float duration, Color normal, Color hover, Color pressed, Color disabled)
        {
            // Copies the values straight into the UIButton's colour fields, and the button moves
            // between these colours over duration seconds.
            button.duration = duration;
            button.defaultColor = normal;
            button.hover = hover;
            button.pressed = pressed;
            button.disabledColor = disabled;
        }
        /// <summary>
        /// Initialize button animation
        /// </summary>
        /// <param name="animationType"> Type of animation. </param>
        /// <param name="duration"> Duration. </param>
        /// <param name="hover"> Hover value. </param>
        /// <param name="pressed"> Pressed value. </param>
        private void OnInitializeAnimation(UIAnimationType animationType, float duration, Vector3 hover, Vector3 pressed)
        {
            // Each case adds a new component to this object; any other enum value adds nothing,
            // leaving the button without motion.
            switch (animationType)
            {
                case UIAnimationType.ScaleAnimation:
                    ButtonScale buttonScale = base.gameObject.AddComponent<ButtonScale>();
                    // Every variant targets this object's own transform, so the whole button,
                    // children included, is animated.
                    buttonScale.tweenTarget = root;
                    buttonScale.hover = hover;
                    buttonScale.pressed = pressed;
                    buttonScale.duration = duration;
                    break;

                case UIAnimationType.RotateAnimation:
                    ButtonRotation buttonRotate = base.gameObject.AddComponent<ButtonRotation>();
                    buttonRotate.tweenTarget = root;
                    buttonRotate.hover = hover;
                    buttonRotate.pressed = pressed;
                    buttonRotate.duration = duration;
                    break;

                case UIAnimationType.OffsetAnimation:
                    ButtonOffset buttonOffset = base.gameObject.AddComponent<ButtonOffset>();
                    buttonOffset.tweenTarget = root;
                    buttonOffset.hover = hover;
                    buttonOffset.pressed = pressed;
                    buttonOffset.duration = duration;
                    break;

                default:
                    break;
            }
        }

        public void Start()
        {
            // When scaling, rotating, moving buttons, the depth of widget is changed and change back.
            foreach (UIWidget widget in widgetDepths.Keys)
            {
                widget.depth = widgetDepths[widget];
            }
        }

        /// <summary>
        /// Plays the tap sound.
        /// </summary>
        private void playSound()
        {
            // Returns silently when no provider was found in Awake.
            if (soundFxProvider == null)
            {
                return;
            }

            // Read on each click, so unlike the other settings this flag can be toggled at
            // runtime.
            if (PlayDefaultSound)
            {
                soundFxProvider.PlaySound(SoundIds.TAP_BUTTON_DEFAULT);
            }
        }
        #endregion

    }
}
