/*
 * A tutorial hint popup under the NGUI root, made of a bubble with a word-wrapped black message,
 * an optional right or bottom pointer, a loader and a delayed continue button, plus an animated
 * intro label and a background that can advance to the next step. CreateContextualHints
 * instantiates the prefab, and Awake finds children by name, parks the container near the top-left
 * corner and leaves the root inactive. Every public Show overload fills in defaults and funnels
 * into the private eight-parameter Show, which activates the root and lays out the bubble. When a
 * button is requested, ShowButton runs later through Invoke and fires OnShowNext. Update polls
 * mouse clicks on the active background to run the callback stored by SetContinueCallback, and
 * copies interpolator values onto the intro label.
 */
using UnityEngine;
using System;
using SOLDERA.Utility;
using SOLDERA.UI;
using SOLDERA.Primitive;
using SOLDERA.Map.Sprite;
using SOLDERA.Sound;

public class UIContextualHints : MonoBehaviour {

	//
	// Fields of View and Control
	//
	// Tree View Components
	private Transform root;
	private Transform containerTransform;
	private Transform hostTransform;
	private Transform bubbleTransform;
	private UIWidget bubbleWidget;
	private Transform messageTransform;
	private UILabel messageLabel;
	private UIButton buttonTransform;
	private Transform loaderTransform;
	private Transform rightPointerTransform;
	private UIWidget rightPointerWidget;
	private Transform bottomPointerTransform;
	private Transform backgroundTransform;
	public  UILabel Intro03_Label;

	// Layout and Position
	private float bubbleDefaultBottomAnchor;
	/// <summary>
	/// Delay in seconds before the continue button appears, used by every overload that takes no
	/// delayButton.
	/// </summary>
	private float HINTS_BUTTON_DELAY = 0.5f;
	/// <summary>
	/// Margin kept from the screen edges, used for the default position, the width limit and the
	/// bottom clamp in Show.
	/// </summary>
	private float HINTS_OFFSET = 25;

	// Properties
	private Vector3 rightBubblePosition = new Vector3(85, 25, 0);
	/// <summary>
	/// Preset local bubble positions for Right and Bottom alignment; ShowButton reapplies them
	/// after its own bubble move.
	/// </summary>
	private Vector3 bottomBubblePosition = new Vector3(-64, -84, 0);
	private Vector3 defaultPosition = Vector3.zero;

	// Callbacks
	public Callback OnNext;
	public Callback OnShowNext;

	// Dirty Hacks
	public	const float		IntroAnimationTime = 0.25f;
	private	Vector3_Interpolator IntroScale;  						// Animate from the current value towards the target value.
	private	ColorInterpolator IntroColor; 
	/// <summary>
	/// The intro label starts ten times enlarged and fully transparent; showing it animates down to
	/// scale one and opaque white.
	/// </summary>
	private	readonly Vector3 IntroInitialScale = Vector3.one * 10;
	private	readonly Color IntroInitialColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	/// <summary>
	/// Set by allowBackgroundClick and ShowButton, cleared in Hide; Update only runs
	/// nextStepCallback while this is true.
	/// </summary>
	private bool canClickBackground;
	/// <summary>
	/// The latest callback given to SetContinueCallback, run on a background click;
	/// RemoveContinueCallback leaves this field unchanged.
	/// </summary>
	private EventDelegate nextStepCallback;

	//
	// Construction Related
	//

	public bool enabled {
		// Reads and writes the root game object's active state, not this component's enabled flag,
		// so setting false hides the whole hint.
		get {
			return root.gameObject.activeSelf;
		}
		set {
			root.gameObject.SetActive(value);
		}
	}

	public enum Alignment {
		None, Right, Bottom, CENTER
	};
	public delegate void Callback(UIContextualHints contextualHints);

	/// <summary>
	/// Every call creates a new prefab copy; no instance is tracked here, so the caller keeps the
	/// reference and calls Hide to destroy it.
	/// </summary>
	public static UIContextualHints CreateContextualHints() {
		// Instantiate
		GameObject prefab = (GameObject) Instantiate(Resources.Load("Prefabs/UI/Tutorial/ContextualHintsUI"));
		UIContextualHints contextualHints = prefab.GetComponent<UIContextualHints>();

		return contextualHints;
	}

	public void Awake() {
		// Tree Views
		root = this.gameObject.transform;
		NGUIUtility.GetInstance().RelateParentChild(
			NGUIUtility.GetInstance().GetRoot().transform,
			root
		);
		root.transform.localPosition = Vector3.zero;
		root.transform.localScale = Vector3.one;
		
		// Initialization
		backgroundTransform = root.FindChild("Background");
		containerTransform = root.FindChild("Container");
		hostTransform = containerTransform.FindChild("Host");
		bubbleTransform = containerTransform.FindChild("Bubble");
	
		bubbleWidget = bubbleTransform.GetComponent<UIWidget>();
		// Saved so ShowButton can restore the prefab's anchor after Show moved it to the message
		// height.
		bubbleDefaultBottomAnchor = bubbleWidget.bottomAnchor.absolute;
		
		messageTransform = bubbleTransform.FindChild("Message");
		messageLabel = messageTransform.GetComponent<UILabel>();
		buttonTransform = bubbleTransform.FindChild("Button").GetComponent<UIButton>();
		loaderTransform = bubbleTransform.FindChild("Loader");

		rightPointerTransform = bubbleTransform.FindChild("RightPointer");
		rightPointerWidget = rightPointerTransform.GetComponent<UIWidget>();
		bottomPointerTransform = bubbleTransform.FindChild("BottomPointer");
		
		// Layout and Position
		UIWidget containerWidget = containerTransform.GetComponent<UIWidget>();
		defaultPosition = Vector3.zero;
		// Integer half widths: with a left boundary of -480 and container width 200, x is -480 +
		// 100 + 25 = -355.
		defaultPosition.x = NGUIUtility.GetInstance().GetScreenBoundary().left + containerWidget.width / 2 + this.HINTS_OFFSET;
		defaultPosition.y = NGUIUtility.GetInstance().GetScreenBoundary().top - containerWidget.height / 2 - this.HINTS_OFFSET;
		containerTransform.localPosition = defaultPosition;
		// Ten above the next popup depth, so this panel draws over popups that exist at creation.
		root.GetComponent<UIPanel>().depth = PopupManager.GetInstance().GetNextPopupDepth() + 10;
		root.gameObject.SetActive(false);

		// Refresh UI Screen size on Awake (initialization)
		NGUIUtility.GetInstance().RefreshScreenSize();

		// Intro
		Intro03_Label.transform.localScale = IntroInitialScale;
		Intro03_Label.color   = IntroInitialColor;
		Intro03_Label.enabled = false;
		// Interpolators start at the hidden scale and color, so the hide call below plays no
		// visible change.
		IntroScale = new Vector3_Interpolator (IntroInitialScale);
		IntroColor = new ColorInterpolator (IntroInitialColor);
		ShowIntro03_Label(false, string.Empty);
	}

	/// <summary>
	/// True enables the label with the text, clears the end callback, plays a sound and animates in
	/// over 0.25 s, opening background clicks after 0.5 s; false animates out and disables the
	/// label when the scale animation ends.
	/// </summary>
	public void ShowIntro03_Label(bool mode, string text) {
		if(Intro03_Label != null) {
			if(mode) {
				Intro03_Label.enabled = mode;
				Intro03_Label.text = text;
				IntroScale.interpolationEndedCallback = null;

				// Sound Fx
				SoundFxManager.Instance.PlaySound (SoundIds.OPEN_COM_ROOM);

			} else {
				IntroScale.interpolationEndedCallback = () => {
					if(Intro03_Label != null) {
						Intro03_Label.enabled = false;
					}
				};  
			}

			// The interpolators only produce values; Update copies them to the label each frame
			// while they animate.
			IntroScale.setTarget(mode ? Vector3.one : IntroInitialScale, IntroAnimationTime, AnimatedInterpolationMode.Linear);
			IntroColor.setTarget(mode ? Color.white : IntroInitialColor, IntroAnimationTime, AnimatedInterpolationMode.Linear);

			// Invoke calls by method name, so renaming allowBackgroundClick would silently stop
			// it.
			if(mode)
				Invoke("allowBackgroundClick", 0.5f);
		}
	}

	void allowBackgroundClick(){
		this.canClickBackground = true;
	}

	public Vector3 GetDefaultPosition() {
		return defaultPosition;
	}

	public Vector3 GetPosition() {
		return containerTransform.localPosition;
	}

	public void SetPosition(Vector3 position) {
		containerTransform.localPosition = position;
	}

	public UIButton GetButton() {
		return buttonTransform;
	}

	//
	// Show/Hide Operations
	//

	// Just create contextual hints with the most common parameters
	public void Show(Alignment alignment, string message) {
		// These overloads show no loader and no button; the pointer is on unless showPointer says
		// otherwise.
		Show(GetDefaultPosition(), alignment, message, false, false, true);
	}

	public void Show(Vector3 position, Alignment alignment, string message) {
		Show(position, alignment, message, false, false, true);
	}

	public void Show(Alignment alignment, string message, bool showPointer) {
		Show(GetDefaultPosition(), alignment, message, false, false, showPointer);
	}

	public void Show(Vector3 position, Alignment alignment, string message, bool showPointer) {
		Show(position, alignment, message, false, false, showPointer);
	}

	public void ShowWithLoader(Alignment alignment, string message, bool showPointer) {
		ShowWithLoader(GetDefaultPosition(), alignment, message, showPointer);
	}

	public void ShowWithLoader(Vector3 position, Alignment alignment, string message, bool showPointer) {
		Show(position, alignment, message, true, false, showPointer);
	}

	public void ShowWithButton(Alignment alignment, string message, bool showPointer) {
		ShowWithButton(alignment, message, HINTS_BUTTON_DELAY, showPointer);
	}

	public void ShowWithButton(Alignment alignment, string message, float delayButton, bool showPointer) {
		Show(GetDefaultPosition(), alignment, message, false, true, delayButton, showPointer);
	}

	public void ShowWithButton(Vector3 position, Alignment alignment, string message, bool showPointer) {
		ShowWithButton(position, alignment, message, HINTS_BUTTON_DELAY, showPointer);
	}

	public void ShowWithButton(Vector3 position, Alignment alignment, string message, float delayButton, bool showPointer) {
		Show(position, alignment, message, false, true, delayButton, showPointer);
	}

	public void Show(Alignment alignment, string message, int maxWidth) {
		Show(GetDefaultPosition(), alignment, message, maxWidth);
	}

	public void Show(Vector3 position, Alignment alignment, string message, int maxWidth) {
		// No button is shown here, so the passed delay has no effect.
		Show(position, alignment, message, false, false, HINTS_BUTTON_DELAY, maxWidth, true);
	}

	public void ShowWithButton(Alignment alignment, string message, bool showButton, float delayButton, int maxWidth) {
		ShowWithButton(GetDefaultPosition(), alignment, message, showButton, delayButton, maxWidth);
	}

	public void ShowWithButton(Vector3 position, Alignment alignment, string message, bool showButton, float delayButton, int maxWidth) {
		Show(position, alignment, message, false, showButton, delayButton, maxWidth, true);
	}

	// Real methods with all the params
	private void Show(Vector3 position, Alignment alignment, string message, bool showLoader, bool showButton, bool showPointer) {
		Show(position, alignment, message, showLoader, showButton, HINTS_BUTTON_DELAY, showPointer);
	}

	private void Show(Vector3 position, Alignment alignment, string message, bool showLoader, bool showButton, float delayButton, bool showPointer) {
		// maxWidth starts at the screen width and is narrowed in the main Show by the space left
		// right of the container.
		Show(position, alignment, message, showLoader, showButton, delayButton, (int) NGUIUtility.GetInstance().GetScreenSize().width, showPointer);
	}

	/// <summary>
	/// Alignment None returns before anything is activated or laid out.
	/// </summary>
	private void Show(Vector3 position, Alignment alignment, string message, bool showLoader, bool showButton, float delayButton, int maxWidth, bool showPointer) {
		// No Contextual Hint at all
		if(alignment == Alignment.None)
			return;

		// Tree Views
		root.gameObject.SetActive(true);
		// Button and both pointers are hidden first so state from an earlier Show does not carry
		// over.
		buttonTransform.gameObject.SetActive(false);
		rightPointerTransform.gameObject.SetActive(false);
		bottomPointerTransform.gameObject.SetActive(false);

		// Layout and Position
		containerTransform.localPosition = position;
		Boundary screenBoundary = NGUIUtility.GetInstance().GetScreenBoundary();
		Boundary hintsBoundary = NGUIUtility.GetInstance().GetWidgetBoundary(
			containerTransform,
			NGUIUtility.GetInstance().GetRoot().transform
		);

		// With screen right 480, hint right -155, Right pointer width 30 and anchors of -10 and
		// 10, the result is 635 - 75 = 560, which then caps a 960 maxWidth.
		float remainingWidth = screenBoundary.right - hintsBoundary.right
			- (HINTS_OFFSET
			   + (alignment == Alignment.Right
			      ? rightPointerWidget.width
			      : 0)
			   + Mathf.Abs(bubbleWidget.leftAnchor.absolute)
			   + Mathf.Abs(bubbleWidget.rightAnchor.absolute));

		if(remainingWidth < maxWidth) {
			maxWidth = (int) remainingWidth;
		}

		if(alignment == Alignment.Right) {
			bubbleTransform.localPosition = rightBubblePosition;
			rightPointerTransform.gameObject.SetActive(true);
		} else if(alignment == Alignment.Bottom) {
			bubbleTransform.localPosition = bottomBubblePosition;
			bottomPointerTransform.gameObject.SetActive(true);
		}

		// Words are added one at a time; when the label grows past maxWidth, that word starts a
		// new line. A single word wider than maxWidth raises maxWidth to that line's width, so
		// later words are measured against the wider limit.
		string[] tokens = message.Split(" ".ToCharArray());
		messageLabel.text = string.Empty;
		for (int i = 0; i < tokens.Length; i++) {
			string token = tokens[i];
			string tmpMessage = messageLabel.text; 
			string newMessage = tmpMessage + token + (i < tokens.Length - 1 ? " " : string.Empty);
			messageLabel.text = newMessage;
			if (messageLabel.width > maxWidth) {
				messageLabel.text = tmpMessage.Trim() + "\n" + token + (i < tokens.Length - 1 ? " " : string.Empty);
				
				if(messageLabel.width > maxWidth) {
					maxWidth = messageLabel.width;
				}
			}
		}
		// NGUI color tags make the message black; [-] ends the color.
		messageLabel.text = "[000000]" + messageLabel.text.Trim() + "[-]";

		loaderTransform.gameObject.SetActive(showLoader);

		// Runs after the alignment branch, so false overrides the pointer it activated.
		if(!showPointer) {
			rightPointerTransform.gameObject.SetActive(false);
			bottomPointerTransform.gameObject.SetActive(false);
		}

		// The hint is to thin and the button is outside the screen. Move hint up and then calculate to show button
		Boundary continueButtonBoundary = NGUIUtility.GetInstance().GetWidgetBoundary(buttonTransform.transform,
		                                                                              NGUIUtility.GetInstance().GetRoot().transform);
		// Example: screen bottom -320 plus 25 gives -295; a button bottom of -300 with height 40
		// gives -340, so the container moves up 45.
		if((continueButtonBoundary.bottom - continueButtonBoundary.GetSize().height) < (screenBoundary.bottom + HINTS_OFFSET)) {
			position.y += (screenBoundary.bottom + HINTS_OFFSET) - (continueButtonBoundary.bottom - continueButtonBoundary.GetSize().height);
			containerTransform.localPosition = position;
		}

		// When there is no Loader
		if(!showLoader) {
			// We need to move the Bubble's anchor to Message's height in order to animate it later
			bubbleWidget.bottomAnchor.absolute = (int) (messageTransform.localPosition.y);
		}

		// Finally we create the button with an animation
		if(showButton) {
			// Invoke by name: renaming ShowButton would silently stop the button from appearing.
			this.Invoke("ShowButton", delayButton);
		}
	}

	public void Start() {}

	/// <summary>
	/// With the anchor at 40 and a default of 10, difference is 30: the anchor returns to 10, the
	/// height grows by 30 and the bubble moves down 30. If a pointer is active, its preset position
	/// then replaces that move.
	/// </summary>
	private void ShowButton() {
		// Animate the Bubble changing the Anchor
		float difference = bubbleWidget.bottomAnchor.absolute - bubbleDefaultBottomAnchor;
		bubbleWidget.bottomAnchor.absolute = (int) bubbleDefaultBottomAnchor;
		bubbleWidget.height += (int) difference;
		
		// Then change bubble's position to adjust to top anchor
		Vector3 bubblePosition = bubbleTransform.localPosition;
		bubblePosition.y -= (int) difference;
		bubbleTransform.localPosition = bubblePosition;

		if(rightPointerTransform.gameObject.activeSelf) {
			bubbleTransform.localPosition = rightBubblePosition;
		} else if(bottomPointerTransform.gameObject.activeSelf) {
			bubbleTransform.localPosition = bottomBubblePosition;
		}

		// Next, show button
		if(buttonTransform != null) {
			buttonTransform.gameObject.SetActive(true);
		}

		// Callback
		if (this.OnShowNext != null){
			OnShowNext(this);
		}
		this.canClickBackground = true;
	}

	public void ShowBackground() {
		backgroundTransform.gameObject.SetActive(true);
	}

	/// <summary>
	/// Only true deactivates the background; false leaves it as it is.
	/// </summary>
	public void HideBackground(bool enableInputs = false) {
		// ONLY WHEN THIS IS RETURNED FROM THE TUTORIAL
		if(enableInputs == true) {
			backgroundTransform.gameObject.SetActive(false);
		}
	}

	public void ShowHost() {
		hostTransform.gameObject.SetActive(true);
	}

	public void HideHost() {
		hostTransform.gameObject.SetActive(false);
	}

	public void HideBubble(){
		bubbleTransform.gameObject.SetActive(false);
	}

	/// <summary>
	/// Deactivating first hides the root at once, since the destroy takes effect later.
	/// </summary>
	public void Hide() {
		// For now I am not sure if this is needed, avoid blinking when moving popups, and disable it during deallocation
		root.gameObject.SetActive(false);
		DestroyObject(this.gameObject);

		canClickBackground = false;
	}

	/// <summary>
	/// Forwards to OnNext with this instance; nothing happens when no listener is set.
	/// </summary>
	public void OnTouchNext(Transform transform) {
		if(this.OnNext != null) {
			this.OnNext(this);
		}
	}

	public void  RemoveContinueCallback()
	{
		// Removes all the delegates from button.onclick list
		if(buttonTransform != null) {
			// The always-true predicate matches every delegate, emptying the click list.
			buttonTransform.onClick.RemoveAll((x) => true);
		}
	}

	public void SetContinueCallback(EventDelegate callback) {
		if(buttonTransform != null) {
			// Removing before adding keeps repeated calls with the same callback from registering
			// it twice.
			buttonTransform.onClick.Remove(callback);
			buttonTransform.onClick.Add(callback);
		}
		nextStepCallback = callback;
	}

	//
	// Unity Callbacks
	//

	public void Update() {
		// Touch Controls
		if(backgroundTransform.gameObject.activeSelf == true && nextStepCallback != null && this.canClickBackground == true &&
		   Input.GetMouseButtonDown(0) && nextStepCallback != null) {

			// A background click plays a tap sound and runs the same callback as the continue
			// button.
			SoundFxManager.Instance.PlaySound (SoundIds.TAP_BUTTON_DEFAULT);

			nextStepCallback.Execute();
		}

		// The interpolators advance on their own; these lines apply their current values to the
		// label.
		if (this.IntroScale.isAnimated)
			Intro03_Label.transform.localScale = this.IntroScale.value;

		if (this.IntroColor.isAnimated)
			Intro03_Label.color = this.IntroColor.value;
	}

	/// <summary>
	/// Clearing the callbacks drops this hint's references to its listeners when it is destroyed.
	/// </summary>
	public void OnDestroy() {
		OnNext = null;
		OnShowNext = null;
	}
}
