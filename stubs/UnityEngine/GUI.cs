// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI used by debug overlays. OnGUI is never
// sent here (nothing is drawn), so these only give back their inputs; TextEditor.Copy keeps the copied text.
using System;

namespace UnityEngine
{
	public class GUIContent
	{
		internal readonly string m_Text;

		public GUIContent(string text) { m_Text = text; }
	}

	public class GUIStyle
	{
	}

	public sealed class GUILayoutOption
	{
		internal readonly float m_Width;

		internal GUILayoutOption(float width) { m_Width = width; }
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

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(width); }
	}

	public class TextEditor
	{
		internal static string s_Clipboard = "";

		public GUIContent content { get; set; } = new GUIContent("");

		public void SelectAll() { }

		public void Copy() { s_Clipboard = content == null ? "" : content.m_Text; }
	}
}
