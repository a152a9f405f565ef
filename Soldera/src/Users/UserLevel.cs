/*
 * Holds a level index and XP progress within that level, deriving the display name and progress
 * ratios from the stored values.
 */
using UnityEngine;
using System;

namespace Users
{
	internal class UserLevel : IDisposable, IUserLevel
	{
		public bool CanLevelUp = true;

		/**
		 * Private
		 */
		private int levelIndex;
		private int runningXp;
		private int totalXp;

		/**
		 * Public
		 */
		public UserLevel(int i_levelIndex, int i_runningXp, int i_totalXp)
		{
			levelIndex = i_levelIndex;
			runningXp = i_runningXp;
			totalXp = i_totalXp;
		}

		public int LevelIndex
		{
			get { return levelIndex; }
			set { levelIndex = value; }
		}

		public string LevelName
		{
			// Index 0 is shown as "1".
			get { return (levelIndex + 1).ToString(); }
		}

		public int RunningXp
		{
			get { return runningXp; }
			set { runningXp = value; }
		}

		public int TotalXp
		{
			get { return totalXp; }
			set { totalXp = value; }
		}

		public int MissingXp
		{
			// Example: total 100 and running 30 give 70.
			get { return totalXp - runningXp; }
		}

		public float RunningXpRatio
		{
			get 
			{ 
				// A zero total yields 0 instead of dividing by zero. The clamp makes running XP
				// above the total read as 1.
				return totalXp == 0 ? 0f : Mathf.Clamp01 ((float)runningXp/(float)totalXp); 
			}
		}

		public float MissingXpRatio
		{
			get { return 1f - RunningXpRatio; }
		}

		public void Dispose () {/* Do nothing */}
	}
}
