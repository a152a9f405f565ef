/*
 * Shows a single shared popup bubble of stacked buttons next to a point on screen and reports
 * which button was touched. Callers get the instance from CreateContextualBubble, add buttons,
 * optionally set state, then call a Show overload. AddButton sets a flag that makes the next
 * Update resize the container and buttons through Adjust, and each button also calls Adjust and
 * IncNumberButtonsReady when it starts. Show converts a world position to NGUI space and either
 * clamps the bubble inside the screen or, in PLAYERS_ON_MAP mode, flips it to the left of targets
 * right of screen centre. Hide and Clear destroy the buttons and reset state, pointer and
 * container so the instance can be reused.
 */
using UnityEngine;
using SOLDERA.Utility;
using SOLDERA.Primitive;

namespace SOLDERA.UI
{
	public class UIContextualBubble : MonoBehaviour
	{
		/// <summary>
		/// Used as the gap between buttons, the padding around the container, the margin to the
		/// screen edge and the align offset; the align offset is copied only in Awake.
		/// </summary>
		public int OFFSET = 18;
		/// <summary>
		/// Minimum content width; a wider label widens every button together.
		/// </summary>
		public int BUTTON_WIDTH_MIN = 110;
		public int BUTTON_OFFSET_RIGHT = 16;
		public int BUTTON_OFFSET_TOP = 16;
		public int BUTTON_OFFSET_BOTTOM = 18;
		public int BUTTON_OFFSET_LEFT = 16;
		
		/// <summary>
		/// PLAYERS_ON_MAP hides the background and changes positioning in Show. Clear resets the
		/// state to NONE, so it must be set again after each Hide.
		/// </summary>
		public enum eState
		{
			NONE,
			PLAYERS_ON_MAP
		}
		public eState state;
		
		/// <summary>
		/// Horizontal part of the last offset passed to the three-argument Show, doubled to move a
		/// flipped bubble to the other side of its target. Calling Show(Vector3) on its own reuses
		/// whatever value is left here.
		/// </summary>
		private float offsetX;
		private GameObject background;
		private Transform root;
        private Transform pointerTransform;
        private UIWidget pointerWidget;
        private UISprite pointerSprite;
        private Transform containerTransform;
        private UIWidget containerWidget;
        private Transform buttonsTransform;
        private UIWidget buttonsWidget;
        private UIAlignContent buttonsAlignContent;
		
		/// <summary>
		/// True while a PLAYERS_ON_MAP bubble is shown; Show in the other state and
		/// HideAllContextualBubbles set it false.
		/// </summary>
		public bool hadSelectedPlayer;
		
		/// <summary>
		/// Set only in CreateContextualBubble and cleared in OnDestroy, so a destroyed bubble is
		/// rebuilt from the prefab on the next request.
		/// </summary>
		private static UIContextualBubble instance = null;
		public static UIContextualBubble Instance {
			get {
				return instance;
			}
		}
		
		/// <summary>
		/// Pointer and container positions from the prefab, restored by Clear so each Show starts
		/// from the same layout.
		/// </summary>
		private Vector3 initialPosPointer = Vector3.zero;
		private Vector3 initialPosContainer = Vector3.zero;
		
		public static UIContextualBubble CreateContextualBubble()
		{
			if (instance == null)
			{
				// Instantiates the prefab only while no instance exists; the component must sit on
				// the prefab's root object.
				GameObject obj = Instantiate(Resources.Load("Prefabs/UI/ContextualBubbleUI")) as GameObject;
				instance = obj.GetComponent<UIContextualBubble>();
			}
			
			return instance;
		}
		
		public static void HideAllContextualBubbles()
		{
			if (instance != null)
			{
				// The flag is cleared here because Hide itself does not touch it.
				instance.hadSelectedPlayer = false;
				instance.Hide();
			}
		}

        #region MonoBehaviour

        public void Awake()
		{
			root = gameObject.transform;

			// Reparents the bubble to the NGUI root, then resets local position and scale so the
			// parent change does not offset or scale it.
			NGUIUtility.GetInstance().RelateParentChild(NGUIUtility.GetInstance().GetRoot().transform, root);
			root.transform.localPosition = Vector3.zero;
			root.transform.localScale = Vector3.one;

			background = root.FindChild("Background").gameObject;
			pointerTransform = root.FindChild("Pointer");
			pointerSprite = pointerTransform.FindChild("Sprite").GetComponent<UISprite>();
			pointerWidget = pointerTransform.GetComponent<UIWidget>();
			containerTransform = pointerTransform.FindChild("Container");
			containerWidget = containerTransform.GetComponent<UIWidget>();
			buttonsTransform = containerTransform.FindChild("Buttons");
			buttonsWidget = buttonsTransform.GetComponent<UIWidget>();
			buttonsAlignContent = buttonsTransform.GetComponent<UIAlignContent>();
			
			buttonsAlignContent.offset = OFFSET;

			initialPosContainer = containerTransform.localPosition;
			initialPosPointer = pointerTransform.localPosition;
			
			// Starts hidden; Update, including the Escape check, does not run again until Show
			// activates the object.
			root.gameObject.SetActive(false);
		}

		public virtual object GetData()
		{
			return data;
		}

		public virtual void SetData(object data)
		{
			this.data = data;
		}
		
		public void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// Escape hides the bubble and skips any pending Adjust for this frame.
				HideAllContextualBubbles();
				return;
			}
			
			// Deferring the layout to Update lets several AddButton calls share one Adjust pass.
			if (isShouldAdjust)
			{
				Adjust();
				
				isShouldAdjust = false;
			}
		}

        #endregion

        #region Main Function
        public Vector3 GetPosition()
		{
			return pointerTransform.localPosition;
		}
		public void SetPosition(Vector3 position)
		{
			pointerTransform.localPosition = position;
		}
		
		public UIContextualBubbleButton AddButton(string title)
		{
			return AddButton (title, 0);
		}
		
		public UIContextualBubbleButton AddButton(string title, int tag)
		{
			// Buttons default to green and tag 0.
			return AddButton(title, UIContextualBubbleButton.Color.Green, tag);
		}
		
		public UIContextualBubbleButton AddButton(string title, UIContextualBubbleButton.Color color)
		{
			return AddButton (title, color, 0);
		}
		
		public UIContextualBubbleButton AddButton(string title, UIContextualBubbleButton.Color color, int tag)
		{
			// Each call creates a new button under Buttons; the order of calls becomes the sibling
			// index reported to OnButton.
			GameObject obj = Instantiate(Resources.Load("Prefabs/UI/ContextualBubbleButtonUI")) as GameObject;
			obj.transform.parent = buttonsTransform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			
			UIContextualBubbleButton button = obj.GetComponent<UIContextualBubbleButton>();
			button.SetTitle(title);
			button.SetColor(color);
			button.SetTag(tag);
			// Overwrites any callback already on the button so its touches reach this bubble.
			button.OnTouchButton = OnTouchContextualBubbleButton;

			isShouldAdjust = true;
			
			return button;
		}

        /// <summary>
        /// Update the size of bubbles to the content.
        /// </summary>
		public void Adjust() 
		{
            // With the default offsets and two labels of 80x20 and 150x24, the button sizes are
            // 112x54 and 182x58. The content is then 182 wide and 54+18+58 = 130 high, and the
            // container becomes 218x166.
            Size contentSize = Size.Zero();
            contentSize.width = BUTTON_WIDTH_MIN;

            // Find the content size.
			for (int i = 0; i < buttonsTransform.childCount; i++)
			{
				Transform transform = buttonsTransform.GetChild(i);
				// Every child of Buttons is expected to hold a UILabel, because its size is read
				// without a null check.
				UILabel label = transform.GetComponentInChildren<UILabel>();
                
                Size size = Size.Zero();
                size.width = BUTTON_OFFSET_LEFT + label.width + BUTTON_OFFSET_RIGHT;
                size.height = BUTTON_OFFSET_TOP + label.height + BUTTON_OFFSET_BOTTOM;

                if (size.width > contentSize.width)
                {
                    contentSize.width = size.width;
                }

                contentSize.height += size.height;

                // The OFFSET gap goes only between buttons, not after the last one.
                if (i < buttonsTransform.childCount - 1)
                {
                    contentSize.height += OFFSET;
                }
			}
			
			// set size
			containerWidget.width = (int)contentSize.width + OFFSET * 2;
			// Adds OFFSET of padding on each side of the content.
			containerWidget.height = (int)contentSize.height + OFFSET * 2;

            // Set the size of all the buttons.
			for (int i = 0; i < buttonsTransform.childCount; i++)
			{
                Transform transform = buttonsTransform.GetChild(i);
                UIWidget widget = transform.GetComponent<UIWidget>();

                UILabel label = transform.GetComponentInChildren<UILabel>();

                // All buttons share the widest width, while each keeps its own height from its
                // label.
                widget.width = (int)contentSize.width;
                widget.height = BUTTON_OFFSET_TOP + label.height + BUTTON_OFFSET_BOTTOM;
                
                Vector3 localPosition = label.transform.localPosition;
                
                // Shifts the label by the difference of the opposite paddings, which with the
                // defaults is 0 horizontally and 2 upward.
                localPosition.x = BUTTON_OFFSET_LEFT - BUTTON_OFFSET_RIGHT;
                localPosition.y = BUTTON_OFFSET_BOTTOM - BUTTON_OFFSET_TOP;

                label.transform.localPosition = localPosition;
			}
			
			// align buttons
			buttonsAlignContent.Align();
		}
		
		public void Show(Transform transform)
		{
			this.Show(transform, Vector3.zero);
		}
		
		public void Show(Transform transform, Vector3 offset)
		{
			this.Show(transform, offset, NGUIUtility.GetInstance().GetCamera());
		}
		
		public void Show(Transform transform, Vector3 offset, Camera camera)
		{
			// Converts the target's world position to NGUI coordinates with the given camera; the
			// shorter overloads use a zero offset and the NGUI utility camera.
			UnityEngine.Vector3 position = NGUIUtility.GetInstance().GetWorldToNGUIPoint (transform.position, camera);
			position.x += offset.x;
			position.y += offset.y;
			position.z += offset.z;

			// Only x is kept for the flip in PLAYERS_ON_MAP mode.
			offsetX = offset.x;

			this.Show (position);
		}
		
		public void Show(UnityEngine.Vector3 position)
		{
			root.gameObject.SetActive(true);
			
			pointerTransform.localPosition = position;
			
			SOLDERA.Primitive.Boundary screenBoundary = NGUIUtility.GetInstance().GetScreenBoundary();
			
			Vector3 localPosition = pointerTransform.localPosition;

			bool isPointerLeft = false;
			
			// Player mode does no screen clamping, only a side flip.
			if (state == eState.PLAYERS_ON_MAP)
			{	
				hadSelectedPlayer = true;
				
				background.SetActive(false);
				
				// For example, with offsetX 50 and a target right of centre, the pointer moves 100
				// left and its sprite is mirrored.
				if (localPosition.x > screenBoundary.GetCenter().x)
				{
					localPosition.x -= offsetX * 2;
					pointerSprite.flip = UIBasicSprite.Flip.Horizontally;
					isPointerLeft = true;
				}
			}
			else 
			{
				hadSelectedPlayer = false;
				
				background.SetActive(true);
				
				// Clamps x so the pointer, the container and an OFFSET margin fit between the
				// screen edges; if both checks would fail, the left edge wins.
				if (localPosition.x < screenBoundary.left + OFFSET)
				{
					localPosition.x = screenBoundary.left + OFFSET;
				}
				else if (localPosition.x + pointerWidget.width + containerWidget.width + OFFSET > screenBoundary.right)
				{
					localPosition.x = screenBoundary.right - (pointerWidget.width + containerWidget.width + OFFSET);
				}
				
				// Keeps y at least half the pointer height plus two OFFSETs from the top and
				// bottom; a pointer 40 high gives a 56-unit margin, using integer division.
				if (localPosition.y > screenBoundary.top - (pointerWidget.height / 2) - (OFFSET * 2))
				{
					localPosition.y = screenBoundary.top - (pointerWidget.height / 2) - (OFFSET * 2);
				}
				else if (localPosition.y < screenBoundary.bottom + (pointerWidget.height / 2) + (OFFSET * 2))
				{
					localPosition.y = screenBoundary.bottom + (pointerWidget.height / 2) + (OFFSET * 2);
				}	
			}
			
			pointerTransform.localPosition = localPosition;

			// The container's top and bottom are estimated from the pointer's clamped y and
			// integer half of the container height.
			float topPosition = pointerTransform.localPosition.y + containerWidget.height / 2;
			float bottomPosition = pointerTransform.localPosition.y - containerWidget.height / 2;

			Vector3 localPositionContainer = containerTransform.localPosition;
				
			if (state == eState.PLAYERS_ON_MAP)
			{
				// The container drops by half its height minus the pointer height, and when
				// flipped it also moves left by its width, the pointer width and 1.5 times the
				// sprite's x.
				localPositionContainer.y -= containerWidget.height / 2 - pointerWidget.height;
				
				if (isPointerLeft)
				{	
					localPositionContainer.x -= containerWidget.width + pointerWidget.width + pointerSprite.transform.localPosition.x * 1.5f;
				}
			}
			else 
			{
				// Only the container slides vertically by the overflow, so the pointer stays at
				// its clamped place.
				if (topPosition > screenBoundary.top - OFFSET)
				{
					float height = topPosition - (screenBoundary.top - OFFSET);
					localPositionContainer.y -= height;
				}
				else if (bottomPosition < screenBoundary.bottom + OFFSET)
				{
					float height = (screenBoundary.bottom + OFFSET) - bottomPosition;
					localPositionContainer.y += height;
				}
			}
			
			containerTransform.localPosition = localPositionContainer;

			// Raises the bubble's widget depths so it draws in front of other NGUI widgets.
			NGUITools.BringForward(root.gameObject);
		}
		
		public void Hide()
		{
			// Clear destroys the buttons and resets the layout before the object is deactivated.
			Clear();
			
			root.gameObject.SetActive(false);
		}
		
		public void OnTouchBackground(Transform transform)
		{
			if (OnBackground != null)
			{
				// The callback runs before Hide, so it can still read the buttons and data.
				OnBackground(this);
			}
			
			Hide();
		}
		
		public void OnTouchContextualBubbleButton(UIContextualBubbleButton button)
		{
			// A touch does not hide the bubble. The index is the button's sibling index, which is
			// its order of addition.
			if (OnButton != null && button != null)
			{
				OnButton(this, button, button.transform.GetSiblingIndex());
			}
		}
		
		public delegate void CallbackBackground(UIContextualBubble bubble);
		public delegate void CallbackButton(UIContextualBubble bubble, UIContextualBubbleButton button, int index);
		public CallbackButton OnButton;
		public CallbackBackground OnBackground;
		
		private object data;
		/// <summary>
		/// Counts IncNumberButtonsReady calls made from the buttons' Start.
		/// </summary>
		private int numberButtonsReady;
		
		private bool isShouldAdjust;

		public void IncNumberButtonsReady()
		{
			numberButtonsReady++;
			
			// Once the count reaches the current child count, the Buttons widget is widened to the
			// container width and shifted right by half the growth; going from 200 to 218 moves it
			// 9 units.
			if (numberButtonsReady >= buttonsTransform.childCount)
			{
				int preWidth = buttonsWidget.width;
				
				buttonsWidget.width = containerWidget.width;
				
				buttonsTransform.localPosition = new Vector3(buttonsTransform.localPosition.x + (buttonsWidget.width - preWidth) / 2, buttonsTransform.localPosition.y, buttonsTransform.localPosition.z);
			}
		}
		
		public void Clear()
		{
			while (buttonsTransform.childCount > 0)
			{
				Transform transform = buttonsTransform.GetChild (0);
				// Destroy only takes effect at the end of the frame, so the child is moved out
				// first; otherwise childCount would never drop and the loop would not end.
				transform.parent = NGUIUtility.GetInstance().GetTemporary ();
				Destroy(transform.gameObject);
			}
			
			// Resets the mode, background and sprite flip to the non-player defaults.
			state = eState.NONE;
			
			background.SetActive(true);
			
			pointerSprite.flip = UIBasicSprite.Flip.Nothing;
			
			containerTransform.localPosition = initialPosContainer;
			pointerTransform.localPosition = initialPosPointer;
		}
		
		public void Dispose()
		{
			// Unity's overloaded equality makes this != null false for an already destroyed
			// component.
			if (this != null && gameObject != null)
			{
				Destroy (gameObject);
			}
		}

        #endregion

        #region Disposable

		public void OnDestroy()
		{
			// Only while the singleton is set does this clear the buttons, the callbacks and the
			// static reference, letting CreateContextualBubble build a new bubble.
			if (instance != null)
			{
				Clear();
				
				OnButton = null;
				OnBackground = null;
				
				instance = null;
			}
		}
		
		private void OnApplicationQuit()
		{
			Dispose();
		}

        #endregion
	}
}
