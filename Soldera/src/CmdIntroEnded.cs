/*
 * When the intro ends, reads the median frame rate from the FpsCheck given at construction and
 * switches quality to low if it is below the configured limit.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using GameSettings;
using Soldera.Map.FpsCheck;
using UnityEngine;
internal class CmdIntroEnded : BasicController
{
	private bool forceSetToLowQuality = false;
	private FpsCheck fpsCheck;
	
	public CmdIntroEnded(FpsCheck fpsCheck)
	{
		if(fpsCheck == null) return;

		this.fpsCheck = fpsCheck;
	}
	
	public override void HandleEvent (string eventType, IEventData data)
	{
		// Without an FpsCheck the handler does nothing. For example, a median of 20 against a
		// limit of 25 triggers the low-quality switch.
		if(fpsCheck == null) return;
		int medianFps = fpsCheck.GetCurrentMedianFps();

		// Apply low quality setting automatically if needed
		if(medianFps < GameSettingsManager.FpsCheck_MedianCheckFpsLimit || forceSetToLowQuality){
			Debug.Log("Median fps was "+medianFps+", under the "+GameSettingsManager.FpsCheck_MedianCheckFpsLimit+" limit => Switching to low quality");
			QualityManager.SetAutoQuality(QualityManager.Quality.Low, false);
		}
	} 
	public override void Dispose ()
	{
		base.Dispose ();
	}
}
