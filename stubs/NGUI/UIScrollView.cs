// Stand-in for the NGUI kit: UIScrollView keeps its settings and the drag callbacks the game
// hands it; moving it (SpringPanel, ResetPosition) shifts the panel's clip offset the other way so
// the content stays in place, as NGUI does. No touch drag happens here, so no momentum builds up.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.Center;
	public bool disableDragIfFits;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onMomentumMove;
	public OnDragNotification onStoppedMoving;

	private Vector3 mStartPosition;
	private bool mHasStart;

	public Vector3 currentMomentum
	{
		get { return Vector3.zero; }
	}

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	public void Awake()
	{
		KeepStart();
	}

	private void KeepStart()
	{
		if (mHasStart) return;
		mHasStart = true;
		mStartPosition = transform.localPosition;
	}

	/// <summary>
	/// Back to where the view started.
	/// </summary>
	public void ResetPosition()
	{
		KeepStart();
		MoveTo(mStartPosition);
	}

	/// <summary>
	/// There are no scroll bars to update: none is used.
	/// </summary>
	public void UpdateScrollbars(bool recalculateBounds)
	{
	}

	internal void MoveTo(Vector3 localPosition)
	{
		Vector3 delta = localPosition - transform.localPosition;
		transform.localPosition = localPosition;
		UIPanel p = panel;
		if (p != null) p.clipOffset -= (Vector2)delta;
	}
}
