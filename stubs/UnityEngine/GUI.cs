// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI used by debug overlays. OnGUI is never
// sent here (nothing is drawn), so these only give back their inputs; there is no clipboard for TextEditor.Copy.

namespace UnityEngine
{
	public class GUIContent
	{
		public GUIContent(string text) { }
	}

	public class GUIStyle
	{
	}

	public sealed class GUILayoutOption
	{
	}

	public class GUI
	{
		public static void Label(Rect position, string text) { }

		public static void Box(Rect position, string text) { }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }

		public static void BeginGroup(Rect position) { }

		public static void EndGroup() { }
	}

	public class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }

		public static void EndArea() { }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }

		public static void EndScrollView() { }

		public static void Label(string text, params GUILayoutOption[] options) { }

		public static bool Button(string text, params GUILayoutOption[] options) { return false; }

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }

		public static void Space(float pixels) { }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
	}

	public class TextEditor
	{
		public GUIContent content { get; set; }

		public void SelectAll() { }

		public void Copy() { }
	}
}
