/*
 * Represents one button inside the contextual bubble. It holds a title, a colour choice mapped to
 * sprite names and an integer tag, and it forwards touches to OnTouchButton. On start, and
 * whenever it is re-enabled, it looks up the bubble above it and asks for a relayout; Start also
 * reports readiness through IncNumberButtonsReady.
 */
using UnityEngine;

namespace SOLDERA.UI
{
	public class UIContextualBubbleButton : MonoBehaviour
	{
		public enum Color
		{
			Default,
			Green,
			Red,
			Violet,
			Blue,
			Orange
		}
		
		private Transform root;
		private UIButton button;
		private UILabel buttonTitle;	
		private UIContextualBubble contextualBubble;
		private Color color;
		private int valueTag;
		
		public delegate void Callback(UIContextualBubbleButton button);
		public Callback OnTouchButton;
		
		#region MonoBehaviour
		
		public void Awake()
		{
			root = gameObject.transform;
			
			button = root.GetComponent<UIButton>();
			buttonTitle = root.GetComponentInChildren<UILabel>();
		}
		
		public void Start()
		{
			if (contextualBubble == null)
			{
				// Awake and OnEnable run inside Instantiate, before AddButton reparents the
				// object, so the parent lookup is repeated here.
				contextualBubble = root.GetComponentInParent<UIContextualBubble>();
			}
			
			if (contextualBubble != null)
			{
				contextualBubble.Adjust();
			}
			
			if (contextualBubble != null)
			{
				// Reported once per button, after the relayout.
				contextualBubble.IncNumberButtonsReady();
			}
		}

        public void OnEnable()
        {
            if (contextualBubble == null)
            {
                contextualBubble = root.GetComponentInParent<UIContextualBubble>();
            }

            if (contextualBubble != null)
            {
                contextualBubble.Adjust();
            }
        }

        #endregion

        #region Main Function
        
        public string GetTitle()
		{
			return buttonTitle.text;
		}
		
		
		public void SetTitle(string title)
		{
			// A null title leaves the label text unchanged.
			if (title == null)
			{
				return;
			}
			
			buttonTitle.text = title;
		}
		
		public Color GetColor()
		{
			return color;
		}
		
		public void SetColor(Color color)
		{
			this.color = color;
			
			// Default, and any value that matches no check, uses the default thin sprite; each
			// check below overrides it for its own colour.
			string resourceColor = "button_default_thin";
			
			if (color == Color.Green)
			{
				resourceColor = "button_green_thin";
			}
			if (color == Color.Red)
			{
				resourceColor = "button_red_thin";
			}
			if (color == Color.Violet)
			{
				resourceColor = "button_violet";
			}
			if (color == Color.Blue)
			{
				resourceColor = "button_blue";
			}
			if (color == Color.Orange)
			{
				resourceColor = "button_orange_small";
			}
			
			// Only the normal and hover sprites are set here.
			button.normalSprite = resourceColor;
			button.hoverSprite = resourceColor;
		}
		
		public int GetTag()
		{
			return valueTag;
		}
		
		public void SetTag(int tag)
		{
			valueTag = tag;
		}
		
		public void OnTouch(Transform transform)
		{
			if (OnTouchButton != null)
			{
				// The bubble assigns this callback in AddButton; with no callback the touch is
				// ignored.
				OnTouchButton(this);
			}
		}

        #endregion

        #region Disposable
        
        public void OnDestroy()
		{
			OnTouchButton = null;
		}

        #endregion
    }
}
