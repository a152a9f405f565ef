// Stand-in for CodeStage Anti-Cheat Toolkit's detectors: they never detect anything, so the callback given is never called.
using System;

namespace CodeStage.AntiCheat.Detectors
{
	public class SpeedHackDetector
	{
		public static SpeedHackDetector Instance { get; private set; }

		public float interval;
		public int coolDown;
		public int maxFalsePositives;

		public static void StartDetection(Action callback) {
			if (Instance == null) {
				Instance = new SpeedHackDetector();
			}
		}

		public static void Dispose() {
			Instance = null;
		}
	}

	public static class ObscuredCheatingDetector
	{
		public static void StartDetection(Action callback) {
		}

		public static void Dispose() {
		}
	}
}
