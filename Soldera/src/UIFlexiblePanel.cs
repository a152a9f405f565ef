/*
 * Collapses and expands a panel by animating its widget height between the height it had at Awake
 * and collapsedHeight, while turning the Toggle child between 0 and 90 degrees. The tweens are
 * built on first use, with forward meaning collapse and reverse meaning expand. isAnimating blocks
 * further requests until the instant path or OnFinishTween clears it. While animating, Update
 * keeps any UIAlignContent and UIScrollViewContainer on the parent in step, and the Did callbacks
 * fire when the change completes.
 */
using UnityEngine;
using SOLDERA.Utility;
using SOLDERA.Sound;

public class UIFlexiblePanel : MonoBehaviour
{
	private Transform root;

	/// <summary>
	/// Inspector setting for the initial state, which Reset applies again; isCollapsed tracks the
	/// current state.
	/// </summary>
	public bool collapsed;
	private bool isCollapsed;
	private int expandedHeight;
	private	UIWidget widget;
	private bool isAnimating;
	
	private Transform toggle;
	private Transform header;
	private Transform border;

	private TweenHeight tweenHeight;
	private TweenRotation tweenRotate;

	private UIAlignContent alignContent;

	public UIScrollViewContainer scrollViewContainer;
	
	public delegate void CollapseCallback(UIFlexiblePanel panel);
	public delegate void ExpandCallback(UIFlexiblePanel panel);
	
	public CollapseCallback OnWillCollapse;
	public CollapseCallback OnDidCollapse;
	public ExpandCallback OnWillExpand;
	public ExpandCallback OnDidExpand;

	public bool canCollapse = true;
	public int collapsedHeight = 40;
	public float animationDuration = 0.5f;

	//----------------------------------------------
	// Unity API
	//----------------------------------------------
	
	/// <summary>
	/// MonoBehavior Awake()
	/// </summary>
	public void Awake()
	{
		root = this.gameObject.transform;
		widget = root.GetComponent<UIWidget>();
		// Captured once, so the widget's height at Awake serves as the expanded height from then
		// on.
		expandedHeight = widget.height;
		isCollapsed = collapsed;
		header = NGUIUtility.GetInstance().Find(root, "Header");
		NGUITools.BringForward(header.gameObject);
		border = NGUIUtility.GetInstance().Find(root, "Border");
		NGUITools.BringForward(border.gameObject);
		toggle = NGUIUtility.GetInstance().Find(root, "Toggle");
		NGUITools.BringForward(toggle.gameObject);

		if (root.parent != null)
		{
			alignContent = root.parent.GetComponent<UIAlignContent>();
			scrollViewContainer = root.parent.GetComponent<UIScrollViewContainer>();
		}

		// Header, Border and Toggle must be found first, because both paths build the tweens,
		// which use the toggle.
		if (isCollapsed)
		{
			Collapse(false);
		}
		else
		{			
			Expand(false);
		}
	}
	
	/// <summary>
	/// MonoBehavior Start()
	/// </summary>
	public void Start()
	{
		// The parent components are looked up again in Start and whenever the parent changes. A
		// panel moved under another container therefore aligns that container.
		if (root.parent != null)
		{
			alignContent = root.parent.GetComponent<UIAlignContent>();
			scrollViewContainer = root.parent.GetComponent<UIScrollViewContainer>();
		}
	}
	
	public void OnTransformParentChanged()
	{
		if (root.parent != null)
		{
			alignContent = root.parent.GetComponent<UIAlignContent>();
			scrollViewContainer = root.parent.GetComponent<UIScrollViewContainer>();
		}
	}

	/// <summary>
	/// MonoBehavior Update()
	/// </summary>
	public void Update()
	{
		if (isAnimating && alignContent != null)
		{
			alignContent.Align();
		}

		if (isAnimating && scrollViewContainer != null)
		{
			scrollViewContainer.Check();
		}
	}

	/// <summary>
	/// Runs once; later calls return early while the tweens exist. Only the height tween reports
	/// completion, so it alone drives OnFinishTween.
	/// </summary>
	private void OnCreateTween()
	{
		if (tweenHeight != null)
		{
			return;
		}
		
		tweenHeight = this.gameObject.AddComponent<TweenHeight>();
		tweenHeight.from = expandedHeight;
		tweenHeight.to = collapsedHeight;
		tweenHeight.duration = animationDuration;
		tweenHeight.SetOnFinished(OnFinishTween);
		tweenHeight.StopAllCoroutines();
		tweenHeight.ResetToBeginning();
		tweenHeight.enabled = false;

		tweenRotate = toggle.gameObject.AddComponent<TweenRotation>();
		tweenRotate.from = Vector3.zero;
		Vector3 rotate = Vector3.zero;
		rotate.z = 90;
		tweenRotate.to = rotate;
		tweenRotate.duration = animationDuration;
		tweenRotate.StopAllCoroutines();
		tweenRotate.ResetToBeginning();
		tweenRotate.enabled = false;
	}

	public void Reset()
	{
		// Restores the toggle's normal sprite and stops both tweens at their start. It then
		// applies the collapsed setting without animation.
		toggle.GetComponent<UIButton>().normalSprite = "button_panel_flexible";
		if (tweenHeight != null)
		{
			tweenHeight.StopAllCoroutines();
			tweenHeight.ResetToBeginning();
			tweenHeight.enabled = false;
		}

		if (tweenRotate != null)
		{
			tweenRotate.StopAllCoroutines();
			tweenRotate.ResetToBeginning();
			tweenRotate.enabled = false;
		}
		
		isAnimating = false;
		isCollapsed = collapsed;
		if (isCollapsed)
		{
			Collapse(false);
		}
		else
		{			
			Expand(false);
		}
	}

	public bool IsCollapsed()
    {
		return isCollapsed;
	}
	
	public void Collapse()
	{
		Collapse(true);
	}
	
	public void Collapse(bool animate)
	{
		// canCollapse blocks only collapsing; Expand ignores it.
		if (isAnimating || !canCollapse)
		{
			return;
		}
		
		OnCreateTween();
		
		isAnimating = true;
		if (OnWillCollapse != null)
		{
			OnWillCollapse(this);
		}
		
		if (animate)
		{
			tweenHeight.enabled = true;
			// PlayForward runs only when the tween is not already set forward; otherwise the tween
			// is only enabled.
			if (tweenHeight.direction != AnimationOrTween.Direction.Forward)
			{
				tweenHeight.PlayForward();
			}
			
			tweenRotate.enabled = true;
			if (tweenRotate.direction != AnimationOrTween.Direction.Forward)
			{
				tweenRotate.PlayForward();
			}
		}
		else
		{
			// The instant path sets the final rotation and height directly, clears isAnimating,
			// and notifies and realigns right away without using the tweens.
			Vector3 localRotate = Vector3.zero;
			localRotate.z = 90;
			toggle.localEulerAngles = localRotate;
			widget.height = collapsedHeight;
			isCollapsed = true;
			isAnimating = false;

			if (OnDidCollapse != null)
			{
				OnDidCollapse(this);
			}

			if (alignContent != null)
			{
				alignContent.Align();
			}

			if (scrollViewContainer != null)
			{
				scrollViewContainer.Check();
			}
		}
	}

	public void Expand()
	{
		Expand(true);
	}
	
	public void Expand(bool animate)
	{
		if (isAnimating)
		{
			return;
		}
		
		OnCreateTween();
		
		isAnimating = true;
		if (OnWillExpand != null)
		{
			OnWillExpand(this);
		}
		
		if (animate)
		{
			tweenHeight.enabled = true;
			if (tweenHeight.direction != AnimationOrTween.Direction.Reverse)
			{
				tweenHeight.PlayReverse();
			}
			
			tweenRotate.enabled = true;
			if (tweenRotate.direction != AnimationOrTween.Direction.Reverse)
			{
				tweenRotate.PlayReverse();
			}
		}
		else
		{
			Vector3 localRotate = Vector3.zero;
			localRotate.z = 0;
			toggle.localEulerAngles = localRotate;
			widget.height = expandedHeight;
			isCollapsed = false;
			isAnimating = false;

			if (OnDidExpand != null)
			{
				OnDidExpand(this);
			}

			if (alignContent != null)
			{
				alignContent.Align();
			}

			if (scrollViewContainer != null)
			{
				scrollViewContainer.Check();
			}
		}
	}

	public void OnFinishTween()
	{
		isAnimating = false;

		// Flips the state rather than setting it, so each finished tween must match exactly one
		// Collapse or Expand. The tween direction picks which Did callback runs.
		isCollapsed = !isCollapsed;

		if (tweenHeight.direction == AnimationOrTween.Direction.Reverse && OnDidExpand != null)
		{
			OnDidExpand(this);
		}
		else if (tweenHeight.direction == AnimationOrTween.Direction.Forward && OnDidCollapse != null)
		{
			OnDidCollapse(this);
		}
		
		if (alignContent != null)
		{
			alignContent.Align();
		}

		if (scrollViewContainer != null)
		{
			scrollViewContainer.Check();
		}
	}

	public void OnTouchToggleButton(Transform transform)
	{
		// The toggle button asks for the opposite state. A request made mid-animation is ignored,
		// but the tap sound still plays.
		if (IsCollapsed())
		{
			Expand();
		}
		else
		{
			Collapse();
		}

		SoundFxManager.Instance.PlaySound(SoundIds.TAP_BUTTON_DEFAULT);
	}
	
	//----------------------------------------------
	// Listeners
	//----------------------------------------------
	public void OnDestroy()
	{
	}
}
