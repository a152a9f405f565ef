// Stand-in for the NGUI kit: the NGUITools helpers the game calls, acting on the engine
// stand-in's objects.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Adds adjustment to the depth of the panels under go (returns 1) or, when it has none, of
	/// its widgets (returns 2); 0 when there is nothing to adjust.
	/// </summary>
	public static int AdjustDepth(GameObject go, int adjustment)
	{
		if (go == null) return 0;
		UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
		if (panels.Length > 0)
		{
			foreach (UIPanel panel in panels) panel.depth += adjustment;
			return 1;
		}
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		foreach (UIWidget widget in widgets) widget.depth += adjustment;
		return widgets.Length > 0 ? 2 : 0;
	}

	/// <summary>
	/// Puts go in front of everything else, then renumbers the depths densely in their order.
	/// </summary>
	public static void BringForward(GameObject go)
	{
		Normalize(AdjustDepth(go, 1000));
	}

	/// <summary>
	/// Puts go behind everything else, then renumbers the depths densely in their order.
	/// </summary>
	public static void PushBack(GameObject go)
	{
		Normalize(AdjustDepth(go, -1000));
	}

	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
		{
			SetLayer(child.gameObject, layer);
		}
	}

	private static void Normalize(int adjusted)
	{
		if (adjusted == 1) Renumber(Object.FindObjectsOfType<UIPanel>(), p => p.depth, (p, d) => p.depth = d);
		if (adjusted == 2) Renumber(Object.FindObjectsOfType<UIWidget>(), w => w.depth, (w, d) => w.depth = d);
	}

	private static void Renumber<T>(T[] items, System.Func<T, int> get, System.Action<T, int> set)
	{
		System.Array.Sort(items, (a, b) => get(a).CompareTo(get(b)));
		int depth = -1, last = 0;
		foreach (T item in items)
		{
			int old = get(item);
			if (depth < 0 || old != last) depth++;
			last = old;
			set(item, depth);
		}
	}
}
