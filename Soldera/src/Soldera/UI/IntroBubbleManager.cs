/*
 * Shows intro text in a contextual-hints panel instead of registered bubbles. The panel is created
 * on first use, with the background shown and the host hidden, and dropped on dismissal so the
 * next use builds a fresh one. RefreshText ignores the phylactere id and the bump and disappear
 * flags, and reapplies the stored continue callback to each new panel.
 */
using UnityEngine;

namespace SOLDERA.UI
{
    public class IntroBubbleManager : PhylactereUI_Manager
    {
        /// <summary>
        /// When true, RefreshText places the panel at CustomPosition using the overload that takes
        /// a position; otherwise it uses the bottom-aligned overload without one.
        /// </summary>
        public bool UseCustomPosition = false;
        public Vector3 CustomPosition = Vector3.zero;

        private EventDelegate continueCallback;

        public IntroBubbleManager()
        {
        }

        /// <summary>
        /// Lazily creates and configures the panel; any access, including from SetContinueCallback
        /// or ShowIntro03_Label, creates one if none exists.
        /// </summary>
        UIContextualHints contextualHints
        {
            get
            {
                if (_contextualHints == null)
                {
                    _contextualHints = UIContextualHints.CreateContextualHints();
                    _contextualHints.HideBackground(false);
                    _contextualHints.HideHost();
                }
                return _contextualHints;       
            }
        }

        private UIContextualHints _contextualHints;
        public override void RefreshText(string phylactereId, string i_text, bool bump = true, bool disappear = true)
        {
            // Dismissing first hides and discards any current panel, so the contextualHints access
            // below always builds a new one.
            Dismiss("Host");
            if (UseCustomPosition)
            {
                contextualHints.ShowWithButton(CustomPosition, UIContextualHints.Alignment.Bottom, i_text, 1.0f, false);
            }
            else
            {
                contextualHints.ShowWithButton(UIContextualHints.Alignment.Bottom, i_text, 0.5f, false);
            }
            // The callback must be reapplied because the panel was just recreated and does not
            // carry it over.
            contextualHints.SetContinueCallback(continueCallback);
        }

        public void ShowIntro03_Label(bool mode, string text)
        {
            contextualHints.ShowIntro03_Label(mode, text);
            contextualHints.enabled = true;
            contextualHints.HideHost();
            contextualHints.HideBubble();
        }

        /// <summary>
        /// The id is ignored; any dismissal hides the single panel, and nulling it forces
        /// recreation on next use.
        /// </summary>
        public override void Dismiss(string phylactereId)
        {        
            if (_contextualHints == null)
            {
                return;
            }
            
            _contextualHints.Hide();
            _contextualHints = null;
        }

        /// <summary>
        /// Behaves the same as Dismiss because there is only one panel.
        /// </summary>
        public override void DismissAll()
        {
            if (_contextualHints == null)
            {
                return;
            }
            
            _contextualHints.Hide();
            _contextualHints = null;
        }

        /// <summary>
        /// The callback is stored so that panels recreated by RefreshText receive it too.
        /// </summary>
        public override void SetContinueCallback(EventDelegate continueCallback)
        {
            this.continueCallback = continueCallback;
            contextualHints.SetContinueCallback(continueCallback);
        }

        /// <summary>
        /// No-op; the panel shows no separate continue text.
        /// </summary>
        public override void SetContinueText(string text)
        {

        }

        /// <summary>
        /// No-op; the panel's button is configured through ShowWithButton instead.
        /// </summary>
        public override void ShowContinueButton(bool mode)
        {
    
        }
    }
}
