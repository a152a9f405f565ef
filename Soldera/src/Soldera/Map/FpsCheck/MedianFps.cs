using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using UnityEngine;
using Soldera.Map.FpsCheck;

namespace Soldera.Map.FpsCheck
{
	internal class MedianFps: EventDispatcher
	{
		private const string PP_Namespace = "FpsCheck_";
		private const string PP_FrameCount = "FpsCheck_FrameCount";
		private const string PP_ElapsedTime = "FpsCheck_ElapsedTime";
		private const string PP_Count_FPS = "FpsCheck_Count_FPS_";

		/// <summary>
		/// array of the histo fps
		/// </summary>
		private int[] fpsArray = new int[31];
		
		/// <summary>
		/// The counter of measured fps
		/// </summary>
		public int FpsCounter { get; private set; }
		
		/// <summary>
		/// Measuring fps or not
		/// </summary>
		public bool IsRunning { get; private set; }
		private float startTime;					// start measure time ( start start chrono )
		private float lastTime;						// last measure time ( last each frame time )
		private float endTime;						// end measuring time wish chrono
		private float elapsedTime;					// elapsedTime is irself
		
		private int maxFpsInHisto;					// highest count in a single histo bin
		
		private float duration;						//  duration - the total time for measuring sequence
		private float minTime;						// the minimal measuring  time 
		
		public MedianFps()
		{
		}

		/// <summary>
		/// Throw the measured fps intoHisto
		/// </summary>
		public void AddFps(int frameFps)
		{
			// Only one sample per frame is taken. Indexing requires frameFps in 0..30, or it
			// throws IndexOutOfRange.
			if (!this.IsRunning || this.lastTime == Time.time)
			{
				return;
			}
			this.fpsArray[frameFps]++;
			if (this.fpsArray[frameFps] > this.maxFpsInHisto)
			{
				this.maxFpsInHisto = this.fpsArray[frameFps];
			}
			this.FpsCounter++;
			this.lastTime = Time.time;
			// Reaching endTime forces the result even if the accumulated time is below duration.
			if (Time.time >= this.endTime)
			{
				this.Stop(true);
			}
		}

		/// <summary>
		/// Start measuring
		/// </summary>
		public void Start(float duration, float minTime, bool requiresDataLoading = false)
		{
			if (this.IsRunning)
			{
				return;
			}
			this.IsRunning = true;

			this.duration = duration;
			this.minTime = minTime;
			
			// Reset sets startTime to now, so endTime must be computed after it. Loading prefs
			// afterwards restores the earlier counts over the cleared ones.
			this.Reset();
			
			this.endTime = this.startTime + duration;
			
			if (requiresDataLoading)
			{
				this.LoadPlayerPrefs();
			}
		}

		/// <summary>
		/// Stop measuring
		/// </summary>
		public void Stop(bool forceDataIsReady = false)
		{
			if (!this.IsRunning)
			{
				return;
			}
			this.IsRunning = false;
			
			// Measured up to the last sample, not to now. lastTime is 0 if no sample came, making
			// the value negative.
			float newElapsedTime = this.lastTime - this.startTime;
			// A session shorter than minTime is discarded unless forced, and nothing is saved.
			if (newElapsedTime < this.minTime && !forceDataIsReady)
			{
				//When minTime is not reached, don't gather data and reset the measure
				this.Reset();
				return;
			}
			this.elapsedTime += newElapsedTime;
			// Time accumulates across sessions through prefs until it reaches duration. Example:
			// sessions of 120 s, 100 s and 90 s reach 300 s on the third.
			if (this.elapsedTime >= this.duration || forceDataIsReady)
			{
				int medianFps = this.GetCurrentMedianFps();
				this.DispatchEvent(FpsCheck.FpsCheckEvent.DATA_IS_READY, new FpsCheck.FpsCheckEvent(this.elapsedTime, this.FpsCounter, medianFps));
				this.Reset();
				this.ClearPlayerPrefs();
			}
			else
			{
				//Duration not reached, we save in prefs and continue in next session
				this.SavePlayerPrefs();
			}
		}

		/// <summary>
		/// Gets the median fps.
		/// </summary>
		public int GetCurrentMedianFps()
		{
			int medianFps = 0;
			int medianCounter = 0;
			// Returns the first bin where the running count reaches half the samples. Example: 10
			// samples with bins 12:3 and 20:7 gives 20. With no samples it returns 0.
			int halfFpsCounter = this.FpsCounter / 2;
			for (int i = 0; i < this.fpsArray.Length; i++)
			{
				medianCounter += this.fpsArray[i];
				
				if (medianCounter >= halfFpsCounter)
				{
					medianFps = i;
					break;
				}
			}
				
			return medianFps;
		}

		/// <summary>
		/// reset histo and other 
		/// </summary>
		public void Reset()
		{
			this.startTime = Time.time;
			this.lastTime = 0;
			this.elapsedTime = 0;
			this.FpsCounter = 0;
			this.maxFpsInHisto = 0;
			for (int i = 0; i < this.fpsArray.Length; i++)
			{
				this.fpsArray[i] = 0;
			}
		}

		#region Player prefs
		
		/// <summary>
		/// Load Fps check and mean fps from prefs
		/// </summary>
		public void LoadPlayerPrefs()
		{						
			if (PlayerPrefs.HasKey(PP_FrameCount))
			{
				// If any key is missing, all stored fps data is cleared rather than loaded in
				// part. Fields read before the gap keep their loaded values.
				this.FpsCounter = PlayerPrefs.GetInt(PP_FrameCount);
			}
			else
			{
				this.ClearPlayerPrefs();
				return;
			}

			if (PlayerPrefs.HasKey(PP_ElapsedTime))
			{
				this.elapsedTime = PlayerPrefs.GetFloat(PP_ElapsedTime);
			}
			else
			{
				this.ClearPlayerPrefs();
				return;
			}

			for (int i = 0; i < this.fpsArray.Length; i++)
			{
				if (PlayerPrefs.HasKey(PP_Count_FPS + i))
				{
					this.fpsArray[i] = PlayerPrefs.GetInt(PP_Count_FPS + i);
				}
				else
				{
					this.ClearPlayerPrefs();
					return;
				}
			}

			Debug.Log("Loaded fps prefs: frames: " + this.FpsCounter + " / time: " + this.elapsedTime);
		}
	
		/// <summary>
		/// Save Fps check and mean fps in prefs
		/// </summary>
		public void SavePlayerPrefs()
		{
			PlayerPrefs.SetInt(PP_FrameCount, this.FpsCounter);
			PlayerPrefs.SetFloat(PP_ElapsedTime, this.elapsedTime);

			for (int i = 0; i < this.fpsArray.Length; i++)
			{
				PlayerPrefs.SetInt(PP_Count_FPS + i, this.fpsArray[i]);
			}
		}
		
		/// <summary>
		/// clear playerprefs fps check
		/// </summary>
		public void ClearPlayerPrefs()
		{
			if (PlayerPrefs.HasKey(PP_FrameCount))
			{
				PlayerPrefs.DeleteKey(PP_FrameCount);
			}
			
			if (PlayerPrefs.HasKey(PP_ElapsedTime))
			{
				PlayerPrefs.DeleteKey(PP_ElapsedTime);
			}

			for (int i = 0; i < this.fpsArray.Length; i++)
			{
				if (PlayerPrefs.HasKey(PP_Count_FPS + i))
				{
					PlayerPrefs.DeleteKey(PP_Count_FPS + i);
				}
			}
		}
		
		#endregion
	}
}
