using UnityEngine;

/// <summary>
/// Provides the children of a scroll view container.
/// </summary>
public interface UIScrollViewContainerChildProvider
{
	/// <summary>
	/// The ID identifies a child across scrolling, so one data item must always get the same ID.
	/// </summary>
	long GetChildID(object data, int index);
	/// <summary>
	/// Used to lay out a child before it becomes visible.
	/// </summary>
	SOLDERA.Primitive.Size GetChildSize(object data, int index);
	int GetChildOffset(object data, int index);
	Transform GetChildTransform(object data, int index);
	/// <summary>
	/// OnChildAppear and OnChildDisappear come in pairs for the same index as children scroll in
	/// and out.
	/// </summary>
	void OnChildAppear(SOLDERA.Map.UIScrollViewContainerChild child, int index);
	void OnChildDisappear(SOLDERA.Map.UIScrollViewContainerChild child, int index);
}
