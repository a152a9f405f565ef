/*
 * Connects an FpsCheck to the controller's event flow: HandleEvent maps each control event to a
 * start, stop, stop-and-collect, per-frame update or developer GUI call on it. When the check
 * reports a finished measurement, the median is stored in PlayerPrefs. Graphics quality then drops
 * to low if the median is under the configured limit, and an FPS analytics event goes out on the
 * front dispatcher.
 */
using Analytics;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using UnityEngine;

namespace Soldera.Map.FpsCheck
{
	/// <summary>
	/// Init fps check controler.
	/// Fps check will use <see cref="QualityManager"/> to decrease graphics quality settings if needed.
	/// </summary>
	public class CmdFpsCheck : BasicController
	{
		private FpsCheck fpsCheck;
		private IEventDispatcher _frontDispatcher;
		/// <summary>
		/// Reused for the analytics dispatch; the data-ready listener is removed on first use, so
		/// this path fills it at most once.
		/// </summary>
		private AnalyticsEvent _evtAnalytics = new AnalyticsEvent();
		private Rect devGuiRect = new Rect(120, 180, 620, 100);
		
		/// <summary>
		/// A null check leaves both fields unset and subscribes nothing, so HandleEvent ignores
		/// every event and Dispose skips the listener removal.
		/// </summary>
		public CmdFpsCheck (FpsCheck fpsCheck, IEventDispatcher frontDispatcher)
		{
			if (fpsCheck == null)
			{
				Debug.Log("Fps check is null: Cancelling ExtendedMedianFps check procedure");
				return;
			}
			this._frontDispatcher = frontDispatcher;
			this.fpsCheck = fpsCheck;
			fpsCheck.AddEventListener(FpsCheck.FpsCheckEvent.DATA_IS_READY, fpsDataReceived);
		}
		
		public override void HandleEvent (string eventType, IEventData data)
		{
			if (fpsCheck == null)
			{
				return;
			}
			switch (eventType)
			{
			case FpsCheck.FpsCheckEvent.CTR_EVT_START:
				start();
				break;
			case FpsCheck.FpsCheckEvent.CTR_EVT_STOP:
				stop();
				break;
			case FpsCheck.FpsCheckEvent.CTR_EVT_STOP_AND_COLLECT:
				stopAndCollect();
				break;
			case FpsCheck.FpsCheckEvent.CTR_EVT_UPDATE:
				update();
				break;
			case FpsCheck.FpsCheckEvent.CTR_EVT_DEV_GUI:
				devGui();
				break;
			}
		}

		private void start()
		{
			fpsCheck.Start();
		}

		private void stop()
		{
			fpsCheck.Stop();
		}

		private void stopAndCollect()
		{
			// Passing true makes the measurement report its median even when the minimum or total
			// duration has not been reached.
			fpsCheck.Stop(true);
		}

		private void update()
		{
			fpsCheck.Update();
		}

		private void devGui()
		{
			fpsCheck.DevOnGui(devGuiRect);
		}

		private void fpsDataReceived(IEventData evt)
		{
			FpsCheck.FpsCheckEvent fpsCheckEvent = (FpsCheck.FpsCheckEvent)evt;
			if (fpsCheckEvent == null)
			{
				return;
			}
			logFpsData(fpsCheckEvent);
			
			// Once this key exists, FpsCheck.Start no longer starts the main measurement in later
			// sessions.
			PlayerPrefs.SetInt(FpsCheck.ExtendedMedianFps, fpsCheckEvent.SessionMedianFps);
			fpsCheck.RemoveEventListener(FpsCheck.FpsCheckEvent.DATA_IS_READY, fpsDataReceived);
			if (fpsCheckEvent.SessionMedianFps < GameSettings.GameSettingsManager.FpsCheck_MedianCheckFpsLimit)
			{
				QualityManager.SetAutoQuality(QualityManager.Quality.Low, false);
			}
			
			AnalyticsEventDataSOLDERA logEventData = AnalyticsEventDataSOLDERA.Create(Com.NordeVo.Calls.Dto.AnalyticsEventType.FPS);
			logEventData.AddParameter(AnalyticsEventParamNameSOLDERA.MedianFPS.ToString(), fpsCheckEvent.SessionMedianFps);
			// Read after the quality step above.
			logEventData.AddParameter(AnalyticsEventParamNameSOLDERA.IsLowQuality.ToString(), QualityManager.IsLowQuality());
			
			_evtAnalytics.SenderType = AnalyticsSenderType.SOLDERA;
			_evtAnalytics.EventData = logEventData;
			_frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);
		}
		
		private void logFpsData(FpsCheck.FpsCheckEvent fpsCheckEvent)
		{
			UnityEngine.Debug.Log("FpsDataReceived ------------------");
			UnityEngine.Debug.Log("Time: " + fpsCheckEvent.SessionTime);
			UnityEngine.Debug.Log("Frames: " + fpsCheckEvent.SessionFrames);
			UnityEngine.Debug.Log("Average FPS: " + fpsCheckEvent.SessionAverageFps);
			UnityEngine.Debug.Log("Median FPS: " + fpsCheckEvent.SessionMedianFps);
		}
		
		public override void Dispose()
		{
			if (fpsCheck != null)
			{
				fpsCheck.RemoveEventListener(FpsCheck.FpsCheckEvent.DATA_IS_READY, fpsDataReceived);
			}
			
			this._frontDispatcher = null;
			
			base.Dispose();
		}
	}
}
