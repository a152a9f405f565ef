using UnityEngine;
using SOLDERA.Utility;
using SOLDERA.UI;
using SOLDERA.Sound;
using Com.NordeVo.Core;

/// <summary>
/// Tutorial hint bubble shown as a single shared instance; created through CreateContextualHints
/// and destroyed through the static Hide, which also clears the instance so the next create builds
/// a fresh one.
/// </summary>
public class UIContextualHintHeader : MonoBehaviour {

	//
	// Fields of View and Control
	//

	// Tree View Components
	private Transform root;
	private Transform containerTransform;
	private Transform bubbleTransform;
	private Transform messageTransform;
	private UILabel messageLabel;
	private Transform pointerTransform;
	private UIWidget pointerWidget;
	private UISprite bubbleSprite;
	private UISprite pointerSprite;
	private Transform backgroundTransform;

	// Layout and Position
	private UIWidget bubbleWidget;

	// Properties
	private Vector3 levelPointerPosition = new Vector3(25, 56, 0);
	private Vector3 defaultPosition = Vector3.zero;
	private Color showBackgroundColor = new Color(0f, 0f, 0f, 0.3f);
	private Color hideBackgroundColor = new Color(0f, 0f, 0f, 0.01f);
	/// <summary>
	/// Anchor offsets read from the prefab in Awake, so Show can undo the changes Update makes to
	/// the bubble and pointer anchors.
	/// </summary>
	private int initialBottomAnchorBubble = -1;
	private int initialLeftAnchorPointer = -1;
	private int initialRightAnchorPointer = -1;

	// Callbacks
	public Callback OnNext;

	private Alignment alignment;
	/// <summary>
	/// Counts the frames Update has spent sizing the bubble; Show resets it to zero and Update
	/// works only while it is below 2.
	/// </summary>
	private int needResizeStep = 0;

	private ZombieAttacks.IZombieAttackProvider __zombieAttackProvider;

	//
	// Construction Related
	//

	private UIContextualHintHeader() {
	}

	public enum Alignment {
		None, Level, IP, Zones, ZNA, PassIcon
	};
	public delegate void Callback(UIContextualHintHeader contextualHints);

	private static UIContextualHintHeader instance = null;
	/// <summary>
	/// Reports None when no header exists, so callers need no null check on the instance.
	/// </summary>
	public static Alignment CurrentAlignment {
		get {
			if(instance != null)
				return instance.alignment;
			
			return Alignment.None;
		}
	}

	/// <summary>
	/// Loads the prefab only when no instance exists; later calls return the same object until Hide
	/// clears it.
	/// </summary>
	public static UIContextualHintHeader CreateContextualHints() {
		if(instance == null) {
			GameObject prefab = (GameObject) Instantiate(Resources.Load("Prefabs/UI/ContextualHintHeaderUI"));
			instance = prefab.GetComponent<UIContextualHintHeader>();
		}
		
		return instance;
	}

	public static UIContextualHintHeader Instance {
		get {
			return instance;
		}
	}

	void OnApplicationQuit() {
		Destroy(gameObject);
	}

	public void Awake() {
		// Events Connection
		__zombieAttackProvider = Plugin.Instance.GetGameActor<ZombieAttacks.IZombieAttackGlobalManager>();

		// Tree Views
		root = this.gameObject.transform;
		NGUIUtility.GetInstance().RelateParentChild(
			NGUIUtility.GetInstance().GetRoot().transform,
			root
		);
		root.transform.localPosition = Vector3.zero;
		root.transform.localScale = Vector3.one;
		
		containerTransform = root.FindChild("Container");
		bubbleTransform = containerTransform.FindChild("Bubble");
		backgroundTransform = bubbleTransform.FindChild("Background");
		messageTransform = bubbleTransform.FindChild("Message");
		pointerTransform = bubbleTransform.FindChild("Pointer");

		messageLabel = messageTransform.GetComponent<UILabel>();
		
		bubbleSprite = bubbleTransform.GetComponent<UISprite>();
		pointerSprite = pointerTransform.GetComponent<UISprite>();
		
		bubbleWidget = bubbleTransform.GetComponent<UIWidget>();
		pointerWidget = pointerTransform.GetComponent<UIWidget>();

		// Captured before anything touches the anchors, because Show and Update restore these
		// values on every display.
		initialBottomAnchorBubble = bubbleWidget.bottomAnchor.absolute;
		initialLeftAnchorPointer = pointerWidget.leftAnchor.absolute;
		initialRightAnchorPointer = pointerWidget.rightAnchor.absolute;
		
		// Layout and Position
		UIWidget containerWidget = containerTransform.GetComponent<UIWidget>();
		defaultPosition = Vector3.zero;
		// Puts the container's top-left corner 25 units in from the screen's top-left, e.g. left
		// -480 and width 300 give x = -480 + 150 + 25 = -305.
		defaultPosition.x = NGUIUtility.GetInstance().GetScreenBoundary().left + containerWidget.width / 2 + 25;
		defaultPosition.y = NGUIUtility.GetInstance().GetScreenBoundary().top - containerWidget.height / 2 - 25;
		containerTransform.localPosition = defaultPosition;
		// Keeps the hint 10 above the next popup depth, so it draws over any popup opened after
		// it.
		root.GetComponent<UIPanel>().depth = PopupManager.GetInstance().GetNextPopupDepth() + 10;
		root.gameObject.SetActive(false);

		// Refresh UI Screen size on Awake (initialization)
		NGUIUtility.GetInstance().RefreshScreenSize();

		// In warning mode the object destroys itself once its children are looked up, so the
		// reference CreateContextualHints returns stays usable until the destroy completes.
		if(__zombieAttackProvider.IsInWarningMode)
		{
			Destroy(gameObject);
			return;
		}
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

	//
	// Show/Hide Operations
	//
	
	public void Show(Vector3 position, Alignment alignment, string message, int maxWidth) {
		// No Contextual Hint at all
		if(alignment == Alignment.None)
			return;

		// For show correctly the fading animation and defensive code
		root.transform.localPosition = Vector3.zero;
		root.transform.localScale = Vector3.one;

		// Restore the Bubble's position
		bubbleWidget.bottomAnchor.absolute = initialBottomAnchorBubble;
		// Only these two alignments place the pointer at a fixed spot in Update; the others
		// rewrite the pointer anchors there, so they need no reset here.
		if(alignment == Alignment.Level || alignment == Alignment.PassIcon) {
			pointerWidget.leftAnchor.absolute = initialLeftAnchorPointer;
			pointerWidget.rightAnchor.absolute = initialRightAnchorPointer;
		}

		// Reopens the two-frame sizing pass in Update for the new message.
		needResizeStep = 0;

		// Tree Views
		root.gameObject.SetActive(true);

		// Layout and Position
		containerTransform.localPosition = position;

		// Message Bubble's label
		string[] tokens = message.Split(" ".ToCharArray());
		messageLabel.text = string.Empty;
		// Greedy wrap: each word is appended and the label is measured; a word that pushes the
		// width past maxWidth starts a new line instead. A single word wider than maxWidth still
		// stays on its own line.
		for (int i = 0; i < tokens.Length; i++) {
			string token = tokens[i];
			string tmpMessage = messageLabel.text; 
			string newMessage = tmpMessage + token + (i < tokens.Length - 1 ? " " : string.Empty);
			messageLabel.text = newMessage;
			if (messageLabel.width > maxWidth) {
				messageLabel.text = tmpMessage + "\n" + token + (i < tokens.Length - 1 ? " " : string.Empty);
			}
		}
		// Removes the trailing space added after each word and any space left before a line break.
		messageLabel.text = messageLabel.text.Trim();

		// Alignment
		this.alignment = alignment;


		// Hide everything to avoid blinking when calculating sizes
		bubbleSprite.enabled = false;
		// Kept hidden until Update has measured the label, so the bubble is not drawn at its old
		// size for a frame.
		pointerSprite.enabled = false;
		messageTransform.gameObject.SetActive(false);

		SoundFxManager.Instance.PlaySound(SoundIds.OPEN_PANEL_DEFAULT);
	}

	public void ShowBackground() {
		backgroundTransform.gameObject.SetActive(true);

		backgroundTransform.GetComponent<UISprite>().color = this.showBackgroundColor;
	}

	public void HideBackground(bool enableInputs = false) {
		// ONLY WHEN THIS IS RETURNED FROM THE TUTORIAL
		if(enableInputs == true) {
			backgroundTransform.gameObject.SetActive(false);
		} else {
			// Nearly transparent rather than inactive, so the background still takes touches while
			// the dimming is gone.
			backgroundTransform.GetComponent<UISprite>().color = this.hideBackgroundColor;
		}
	}

	/// <summary>
	/// Static so callers can close the header without keeping a reference; does nothing when no
	/// instance exists.
	/// </summary>
	public static void Hide() {
		if(instance != null) {
			instance.root.gameObject.SetActive(false);
			DestroyObject(instance.gameObject);
			instance = null;
		}
	}

	public void OnTouch() {
		Hide();
	}

	//
	// Unity Callbacks
	//
	
	public void Start() {
	}

	// Apparently we need to wait at least one additional frame before
	// using the widget.height property... That's why we perform this operation in Update()
	public void Update() {
		// Runs on two frames after each Show, since the label's size is not final on the first
		// frame.
		if(needResizeStep < 2) {
			needResizeStep++;

			// Necessary to calculate the UILabel's real values (bug workaround)
			bubbleSprite.enabled = true;
			pointerSprite.enabled = true;
			messageTransform.gameObject.SetActive(true);

			// Calculate the Current Height from the UILabel, and restore UIWidget's default anchoring
			// to animate from that coordinates instead of the previously modified position
			UIWidget messageWidget = messageTransform.GetComponent<UIWidget>();
			messageTransform.localPosition = new Vector3(
				messageTransform.localPosition.x,
				messageWidget.height / 2,
				messageTransform.localPosition.z
			);
			// Moves the bubble's bottom anchor for the measuring pass; it is set back to the
			// prefab value at the end of this block.
			bubbleWidget.bottomAnchor.absolute = -(messageWidget.height / 3) - 15;

			// Level and PassIcon put the bubble to the left of a fixed pointer position; PassIcon
			// drops it by one more pointer height.
			if(alignment == Alignment.Level) {
				bubbleTransform.localPosition = new Vector3(
					-pointerWidget.width,
					-(bubbleWidget.height / 2) - pointerWidget.height,
					bubbleTransform.localPosition.z
				);
				pointerTransform.localPosition = levelPointerPosition;
			} else if(alignment == Alignment.PassIcon) {
				bubbleTransform.localPosition = new Vector3(
					-pointerWidget.width,
					-(bubbleWidget.height / 2) - pointerWidget.height * 2,
					bubbleTransform.localPosition.z
				);
				pointerTransform.localPosition = levelPointerPosition;
			} else {
				bubbleTransform.localPosition = new Vector3(
					-bubbleWidget.width / 2,
					-(bubbleWidget.height / 2) - pointerWidget.height,
					bubbleTransform.localPosition.z
				);
				// Centres the pointer under the bubble, e.g. bubble width 200 and pointer width 30
				// give left 85 and right 115.
				pointerWidget.leftAnchor.absolute = bubbleWidget.width / 2 - pointerWidget.width / 2;
				pointerWidget.rightAnchor.absolute = pointerWidget.leftAnchor.absolute + pointerWidget.width;
			}

			// Restore the Bubble's position and Anchor (bubble is below the message label, 
			// and relative to the parent widget layout)
			bubbleWidget.bottomAnchor.absolute = initialBottomAnchorBubble;
		}
	}

	public void OnDestroy() {
	}
}
