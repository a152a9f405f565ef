// Stand-in for the NGUI kit: EventDelegate, the callback that button clicks, tween ends and the
// game's own continue callbacks go through.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	private Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	/// <summary>
	/// Runs the callback; false when there is none or its component was destroyed.
	/// </summary>
	public bool Execute()
	{
		if (mCallback == null) return false;
		UnityEngine.Object target = mCallback.Target as UnityEngine.Object;
		if (mCallback.Target is UnityEngine.Object && target == null) return false;
		mCallback();
		return true;
	}

	/// <summary>
	/// Runs every delegate of a list (a click is Execute(button.onClick)). A copy is walked, so a
	/// callback may add to or remove from the list.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null) del.Execute();
		}
	}

	// Two delegates wrapping the same callback are equal, so List.Remove finds a fresh wrapper.
	public override bool Equals(object obj)
	{
		EventDelegate other = obj as EventDelegate;
		if (other != null) return object.Equals(mCallback, other.mCallback);
		return false;
	}

	public override int GetHashCode()
	{
		return mCallback == null ? 0 : mCallback.GetHashCode();
	}
}
