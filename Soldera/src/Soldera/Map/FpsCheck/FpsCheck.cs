/*
 * Measures frame rate with two MedianFps histograms fed the same per-frame value by Update, which
 * the caller must invoke every frame. The main measurement spans a long configured session and may
 * be split across app sessions through PlayerPrefs. It forwards its result as DATA_IS_READY from
 * this object. The alert measurement repeats in one-second slices while quality is not low; each
 * slice median enters a sliding window, and LOW_FRAMERATE_ALERT is dispatched when enough of them
 * fall under the configured limit.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using System.Collections.Generic;
using UnityEngine;

namespace Soldera.Map.FpsCheck
{
	/// <summary>
	/// Fps check.
	/// </summary>
	public class FpsCheck: BasicModel, IFpsCheck, IEventDispatcher
	{
		/// <summary>
		/// The CTR_EVT names are the commands CmdFpsCheck routes to this class; DATA_IS_READY and
		/// LOW_FRAMERATE_ALERT are the notifications it dispatches.
		/// </summary>
		public class FpsCheckEvent: IEventData
		{
			public const string CTR_EVT_START = "CTR_EVT_START";
			public const string CTR_EVT_STOP = "CTR_EVT_STOP";
			public const string CTR_EVT_STOP_AND_COLLECT = "CTR_EVT_STOP_AND_COLLECT";
			public const string CTR_EVT_UPDATE = "CTR_EVT_UPDATE";
			public const string CTR_EVT_DEV_GUI = "CTR_EVT_DEV_GUI";
			
			public const string DATA_IS_READY = "DATA_IS_READY";
			public const string LOW_FRAMERATE_ALERT = "LOW_FRAMERATE_ALERT";

			public FpsCheckEvent(float sessionTime, int sessionFrames, int medianFps)
			{
				this.SessionTime = sessionTime;
				this.SessionFrames = sessionFrames;
				// Example: 9000 frames over 300 s give 30; a session time of 0 makes this float
				// division yield infinity or NaN.
				this.SessionAverageFps = (float)this.SessionFrames / this.SessionTime;
				this.SessionMedianFps = medianFps;
			}
			
			public float SessionTime { get; private set; }
			public int SessionFrames { get; private set; }
			public float SessionAverageFps { get; private set; }
			public int SessionMedianFps { get; private set; }
		}

		public const float DefaultSessionTime = 300f;
		public const float DefaultStartStopMinTime = 30f;
		public const float DefaultMedianCheckTime = 15f;
		public const int DefaultMedianCheckFpsLimit = 12;
		public const int DefaultMedianCheckCountLimit = 12;

		/// <summary>
		/// PlayerPrefs key holding the final session median; its presence blocks the main
		/// measurement in Start.
		/// </summary>
		public const string ExtendedMedianFps = "FpsCheck_ExtendedMedianFps";
		
		private bool requiresDataLoading = true;
		private MedianFps mainMedianFps = new MedianFps();
		private MedianFps alertMedianFps = new MedianFps();
		/// <summary>
		/// Sliding window of recent alert-slice medians, trimmed to the configured check time
		/// count.
		/// </summary>
		private Queue<MedianInfo> medianInfo = new Queue<MedianInfo>();
		
		public FpsCheck()
		{
		}

		public override void InitGameActor ()
		{
			base.InitGameActor();
			
			this._setReadyForGameInit();
			
			this.mainMedianFps.AddEventListener(FpsCheck.FpsCheckEvent.DATA_IS_READY, FpsDataReceived);
			if (!QualityManager.IsLowQuality())
			{
				this.alertMedianFps.AddEventListener(FpsCheck.FpsCheckEvent.DATA_IS_READY, AlertFpsDataReceived);
			}			
		}

		public void FromDto (FpsSettings fpsSettings)
		{
		}
		
		public void Start()
		{
			if (!PlayerPrefs.HasKey(ExtendedMedianFps))
			{
				// The main measurement runs only until a median has been saved. Prefs are loaded
				// on the first Start and again on the first Start after a Stop, since starting
				// clears the counts that a Stop saved.
				this.mainMedianFps.Start(GameSettings.GameSettingsManager.FpsCheck_SessionTime, GameSettings.GameSettingsManager.FpsCheck_StartStopMinTime, this.requiresDataLoading);
				this.requiresDataLoading = false;
			}
			// A duration and minimum of 1 make each alert slice end about one second after it
			// starts, reporting its median.
			if (!QualityManager.IsLowQuality())
			{
				this.alertMedianFps.Start(1, 1);
			}
		}
		
		public void Stop (bool forceDataIsReady = false)
		{
			this.mainMedianFps.Stop(forceDataIsReady);
			// Only the main measurement stops; the alert slices keep running, and the next Start
			// reloads saved progress.
			this.requiresDataLoading = true;
		}

		public void Update()
		{
			// 1/deltaTime is rounded, then clamped to 0..30, which keeps the value inside the
			// 31-entry histogram of MedianFps; e.g. a 0.025 s frame gives 40, stored as 30.
			int currentFps = (int)Mathf.Clamp(Mathf.Round(1f / Time.deltaTime), 0, DefaultStartStopMinTime);
			this.mainMedianFps.AddFps(currentFps);
			this.alertMedianFps.AddFps(currentFps);
		}

		public int GetCurrentMedianFps()
		{
			return this.mainMedianFps.GetCurrentMedianFps();
		}

		public override void Dispose ()
		{
			base.Dispose ();
			// Saving on dispose keeps a partial reading for the next session. It is skipped once
			// Stop has run, since Stop may already have reset the data.
			if (this.mainMedianFps.IsRunning)
			{
				this.mainMedianFps.SavePlayerPrefs();
			}
			this.mainMedianFps.RemoveEventListener(FpsCheck.FpsCheckEvent.DATA_IS_READY, FpsDataReceived);
			this.alertMedianFps.RemoveEventListener(FpsCheck.FpsCheckEvent.DATA_IS_READY, AlertFpsDataReceived);
		}

		private void FpsDataReceived(IEventData evt)
		{
			FpsCheck.FpsCheckEvent fpsCheckEvent = (FpsCheck.FpsCheckEvent)evt;
			if (fpsCheckEvent == null)
			{
				return;
			}
			// Re-dispatching from this object lets listeners subscribed to FpsCheck, such as
			// CmdFpsCheck, receive the main result.
			this.DispatchEvent(FpsCheck.FpsCheckEvent.DATA_IS_READY, fpsCheckEvent);
		}

		private void AlertFpsDataReceived(IEventData evt)
		{
			FpsCheck.FpsCheckEvent fpsCheckEvent = (FpsCheck.FpsCheckEvent)evt;
			if (fpsCheckEvent == null)
			{
				return;
			}
			this.medianInfo.Enqueue(new MedianInfo(fpsCheckEvent.SessionMedianFps));
			// Example: with a window of 15, the 16th median pushes out the oldest.
			if (this.medianInfo.Count > GameSettings.GameSettingsManager.FpsCheck_MedianCheckTime)
			{
				this.medianInfo.Dequeue();
			}
			int badMedianCount = 0;
			IEnumerator<MedianInfo> medianIterator = this.medianInfo.GetEnumerator();
			medianIterator.Reset();
			while (medianIterator.MoveNext())
			{
				if (medianIterator.Current.median < GameSettings.GameSettingsManager.FpsCheck_MedianCheckFpsLimit)
				{
					badMedianCount++;
				}
				// Checked inside the loop, so the alert fires as soon as the count reaches the
				// limit and the method returns without restarting the alert slice.
				if (badMedianCount == GameSettings.GameSettingsManager.FpsCheck_MedianCheckCountLimit)
				{
					this.DispatchEvent(FpsCheckEvent.LOW_FRAMERATE_ALERT);
					return;
				}
			}
			
			// Otherwise the next one-second slice starts; once quality is low the listener is
			// dropped and the alert checks end.
			if (!QualityManager.IsLowQuality())
			{
				this.alertMedianFps.Start(1, 1);
			}
			else
			{
				this.alertMedianFps.RemoveEventListener(FpsCheck.FpsCheckEvent.DATA_IS_READY, this.AlertFpsDataReceived);
			}
		}
		
		public void DevOnGui(Rect rect)
		{
		}
		
		#region MedianInfo
		
		private struct MedianInfo
		{
			public int median { get; private set; }
			public float timestamp { get; private set;}

			public MedianInfo(int median) : this()
			{
				this.median = median;
				this.timestamp = Time.time;
			}
		}
		#endregion
	}
}
