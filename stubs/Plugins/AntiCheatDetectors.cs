// Stand-in for CodeStage Anti-Cheat Toolkit's detectors: they keep the callback and never detect anything.
using System;

namespace CodeStage.AntiCheat.Detectors
{
	public class SpeedHackDetector
	{
		public static SpeedHackDetector Instance { get; private set; }

		public float interval;
		public int coolDown;
		public int maxFalsePositives;

		private Action _onDetected;

		public static void StartDetection(Action callback) {
			if (Instance == null) {
				Instance = new SpeedHackDetector();
			}
			Instance._onDetected = callback;
		}

		public static void Dispose() {
			Instance = null;
		}
	}

	public static class ObscuredCheatingDetector
	{
		private static Action _onDetected;

		public static void StartDetection(Action callback) {
			_onDetected = callback;
		}

		public static void Dispose() {
			_onDetected = null;
		}
	}
}
