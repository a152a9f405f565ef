/*
 * Floats a text label upward, fades it out, then destroys the object. Awake finds the label and
 * the child tweens and hooks OnComplete to the end of the alpha tween. Fly sets the text and
 * starts both tweens.
 */
using UnityEngine;

public class UIFlyingText : MonoBehaviour
{
	private Transform root;
	private UILabel label;
	private UIWidget labelWidget;
	private TweenAlpha tweenAlpha;
	private TweenPosition tweenPosition; 

	private EventDelegate onComplete;

	//----------------------------------------------
	// Unity API
	//----------------------------------------------
	
	/// <summary>
	/// MonoBehavior Awake()
	/// </summary>
	public void Awake()
	{
		root = this.gameObject.transform;

		label = root.GetComponentInChildren<UILabel>();
		labelWidget = label.GetComponent<UIWidget>();
		
		onComplete = new EventDelegate(OnComplete);

		tweenPosition = root.GetComponentInChildren<TweenPosition>();
		tweenPosition.enabled = false;
		tweenPosition.StopAllCoroutines();

		tweenAlpha = root.GetComponentInChildren<TweenAlpha>();
		tweenAlpha.enabled = false;
		tweenAlpha.StopAllCoroutines();
		tweenAlpha.AddOnFinished(onComplete);
	}

	/// <summary>
	/// MonoBehavior Start()
	/// </summary>
	public void Start()
	{
	}

	public void Fly(string text)
	{
		// The shorter overloads default to white text, font size 17, a 50 unit rise and 1 second.
		Fly(text, Color.white);
	}

	public void Fly(string text, Color color)
	{
		Fly(text, color, 17);
	}

	public void Fly(string text, Color color, int fontSize)
	{
		Fly(text, color, fontSize, 50, 1);
	}
	
	public void Fly(string text, Color color, int fontSize, float distance, float duration)
	{
		label.text = text;
		label.color = color;
		label.fontSize = fontSize;

		Vector3 fromPosition = Vector3.zero;
		Vector3 toPosition = Vector3.zero;
		toPosition.y = distance;

		tweenPosition.from = fromPosition;
		tweenPosition.to = toPosition;
		tweenPosition.duration = duration;

		tweenAlpha.from = 1;
		tweenAlpha.to = 0;
		// The fade waits three quarters of the duration and fills the last quarter, so it ends
		// with the move. With duration 1, it starts at 0.75 s and ends at 1 s.
		tweenAlpha.delay = duration * 0.75f;
		tweenAlpha.duration = duration * 0.25f;

		tweenPosition.PlayForward();
		tweenAlpha.PlayForward();
	}

	public int GetDepth()
	{
		return labelWidget.depth;
	}

	public void SetDepth(int depth)
	{
		labelWidget.depth = depth;
	}

	/// <summary>
	/// MonoBehavior Update()
	/// </summary>
	public void Update()
	{
	}

	public void OnComplete()
	{
		DestroyObject(this.gameObject);
	}

	//----------------------------------------------
	// Listeners
	//----------------------------------------------
	public void OnDestroy()
	{
		// Detaches the completion handler registered in Awake.
		tweenAlpha.RemoveOnFinished(onComplete);
	}
}
