// Stand-in for the Unity engine (UnityEngine): input and device sensors. There is no screen, keyboard,
// touch panel or location sensor here: nothing is pressed or touched but the keys the host lets go of
// (PlayerLoop.ReleaseKey), location is off, and the on-screen keyboard never closes by itself.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Space = 32,
		B = 98,
		C = 99,
		K = 107,
		T = 116,
		X = 120,
		Escape = 27,
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
	}

	// No touch panel: Input gives no Touch.
	public struct Touch
	{
		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
		public float deltaTime { get; }
		public TouchPhase phase { get; }
		public int tapCount { get; }
	}

	public class Gyroscope
	{
		public bool enabled { get; set; }
	}

	public enum LocationServiceStatus
	{
		Stopped = 0,
		Initializing = 1,
		Running = 2,
		Failed = 3,
	}

	// No location sensor: not enabled by the user, and a start fails.
	public class LocationService
	{
		LocationServiceStatus m_Status = LocationServiceStatus.Stopped;

		public bool isEnabledByUser { get { return false; } }

		public LocationServiceStatus status { get { return m_Status; } }

		public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { m_Status = LocationServiceStatus.Failed; }

		public void Stop() { m_Status = LocationServiceStatus.Stopped; }
	}

	public static class Input
	{
		static readonly Gyroscope s_Gyro = new Gyroscope();
		static readonly LocationService s_Location = new LocationService();

		public static Gyroscope gyro { get { return s_Gyro; } }
		public static LocationService location { get { return s_Location; } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static float GetAxis(string axisName) { return 0f; }

		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }

		// The keys let go of this frame; the frame's end clears them.
		internal static readonly List<KeyCode> s_KeysUp = new List<KeyCode>();

		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
	}

	public enum TouchScreenKeyboardType
	{
		Default = 0,
	}

	// The on-screen keyboard: it keeps the text it was opened with; no one types or closes it here.
	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard s_Open;

		readonly string m_Text;

		TouchScreenKeyboard(string text) { m_Text = text; }

		public static bool hideInput { get; set; }

		public static bool visible { get { return s_Open != null; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			s_Open = new TouchScreenKeyboard(text ?? "");
			return s_Open;
		}

		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default); }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline) { return Open(text, keyboardType); }

		public string text { get { return m_Text; } }

		public bool done { get { return false; } }
	}
}
