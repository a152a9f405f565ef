/*
 * Keeps the game's Low or High quality in static state saved to PlayerPrefs, where a manual choice
 * overrides an automatic one. Setting either value saves it, dispatches QualityChanged with the
 * effective quality to listeners, then shows or hides the map frame-buffer quad and switches the
 * map to match. Loading happens lazily on the first IsLowQuality call, which also registers a
 * console command and subscribes to a low-framerate alert that forces automatic Low once.
 */
using System;
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Soldera.Console;
using SOLDERA.Map;

public class QualityManager
{
	private const string QM_Namespace = "QualityManager_";
	private const string QM_ManualSettings = "QualityManager_ManualSettings";
	private const string QM_ManualQuality = "QualityManager_ManualQuality";
	private const string QM_AutoQuality = "QualityManager_AutoQuality";

	public enum Quality
	{
		Low,
		High
	}

	public static bool ShowGUI = true;

	private static bool isReady = false;
	/// <summary>
	/// Stored as ints for PlayerPrefs; the properties below read any value above 0 as true or High,
	/// matching Quality.Low = 0 and High = 1.
	/// </summary>
	private static int manualSettings = 0;
	private static int manualQuality = (int)Quality.High;
	private static int autoQuality = (int)Quality.High;
	private static bool ManualSettings {
		get { return (manualSettings > 0 ? true : false); }
	}
	private static Quality ManualQuality {
		get { return (manualQuality > 0 ? Quality.High : Quality.Low); }
	}
	private static Quality AutoQuality {
		get { return (autoQuality > 0 ? Quality.High : Quality.Low); }
	}
	
	/// <summary>
	/// Once manual settings are on, the manual value wins over the automatic one.
	/// </summary>
	static Quality currentQuality {
		get { return (ManualSettings ? ManualQuality : AutoQuality); }
	}

	static EventDispatcher dispatcher = new EventDispatcher ();
	
	class SolderaConsoleCommandFrameBuffer : SolderaConsoleCommand
	{
		public SolderaConsoleCommandFrameBuffer () : base ( "Quality", "Display the DEV quality buttons" )
		{
		}
		
		/// <summary>
		/// Only reports that the command is deactivated.
		/// </summary>
		public override void command (String[] args)
		{
			SolderaConsole.write("Quality command is deactivated");
		}
	}

	private static Soldera.Map.FpsCheck.IFpsCheck fpsCheck = null;
	private static string switchToLowQualityString = null;

	public class QualityManagerEvent : IEventData
	{
		public QualityManagerEvent ( Quality quality )
		{
			this.quality = quality;
		}

		public const string QualityChanged = "QualityChanged";
		
		public Quality quality { get; private set; }
	}

	public static void UpdateFrameBufferComponent ()
	{
		if (QualityManager.IsLowQuality ()) {
			activateFrameBufferComponent ();
		} else {
			deactivateFrameBufferComponent ();
		}
	}

	/// <summary>
	/// Missing prefs default to no manual setting and High for both values; the low-FPS listener is
	/// added only when an FPS checker is found.
	/// </summary>
	private static void init ()
	{
		SolderaConsole.registerConsoleCommand (new SolderaConsoleCommandFrameBuffer ());
		
		manualSettings = PlayerPrefs.HasKey (QM_ManualSettings) ? PlayerPrefs.GetInt (QM_ManualSettings) : 0;
		manualQuality = PlayerPrefs.HasKey (QM_ManualQuality) ? PlayerPrefs.GetInt (QM_ManualQuality) : (int)Quality.High;
		autoQuality = PlayerPrefs.HasKey (QM_AutoQuality) ? PlayerPrefs.GetInt (QM_AutoQuality) : (int)Quality.High;

		fpsCheck = Plugin.Instance.GetGameActor<Soldera.Map.FpsCheck.IFpsCheck>();

		if (fpsCheck != null) {
			fpsCheck.AddEventListener("LOW_FRAMERATE_ALERT", lowFpsAlert);
		}

		switchToLowQualityString = Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>().GetLocalizedText ("SWITCH_TO_LOW_QUALITY", "Switching to low quality");
	}
	
	public static void SetAutoQuality (Quality quality, bool forceAuto = false)
	{
		Debug.Log ("SetAutoQuality to: " + quality + " (" + ((int)quality) + ")");

		// forceAuto clears the manual flag so the new automatic value takes effect.
		if (forceAuto) {
			manualSettings = 0;
		}
		autoQuality = (int)quality;

		if (ManualSettings) {
			Debug.Log ("Quality is manually set: this change will not override the current quality settings");
		} else {
			ToastManager.GetInstance().CreateToast(switchToLowQualityString, Color.white);
			SolderaConsole.write (switchToLowQualityString);
		}
		// Saving before UpdateFrameBufferComponent matters because that call may run init for the
		// first time, which reloads all three values from PlayerPrefs.
		saveQualityPrefs ();
		// The event carries the effective quality, which stays the manual one while manual
		// settings are on.
		dispatcher.DispatchEvent (QualityManagerEvent.QualityChanged, new QualityManagerEvent (currentQuality));
		UpdateFrameBufferComponent ();
	}
	
	public static void SetManualQuality (Quality quality)
	{
		Debug.Log ("SetManualQuality to: " + quality + " (" + ((int)quality) + ")");
		manualSettings = 1;
		manualQuality = (int)quality;
		saveQualityPrefs ();
		dispatcher.DispatchEvent (QualityManagerEvent.QualityChanged, new QualityManagerEvent (currentQuality));
		UpdateFrameBufferComponent ();
	}

	public static void AddEventListener (string eventType, EventListenerWithData listener)
	{
		// Any earlier registration of this listener for the event type is removed before it is
		// added again.
		dispatcher.RemoveEventListener (eventType, listener);
		dispatcher.AddEventListener (eventType, listener);		
	}
	
	public static void RemoveEventListener (string eventType, EventListenerWithData listener)
	{
		dispatcher.RemoveEventListener (eventType, listener);
	}

	private static void saveQualityPrefs ()
	{
		PlayerPrefs.SetInt (QM_ManualSettings, manualSettings);
		PlayerPrefs.SetInt (QM_ManualQuality, manualQuality);
		PlayerPrefs.SetInt (QM_AutoQuality, autoQuality);
	}
	
	public static bool IsLowQuality ()
	{
		if (!isReady) {
			init ();
			isReady = true;
		}
		return (currentQuality == Quality.Low);
	}

	public static Transform FrameBufferQuadTransform {
		get;
		private set;
	}

	private static void activateFrameBufferComponent (bool showOptions = false, bool showFilters = false)
	{
		// Does nothing until the map is ready and the header buffer camera exists, so earlier
		// quality changes only alter state.
		if (!SOLDERA.Map.Map.IsReady || SOLDERA.Header.HeaderUI.CameraBuffer == null) {
			return;
		}
		// Found by name under the buffer camera and cached; Unity's null check makes it be found
		// again once destroyed.
		if (FrameBufferQuadTransform == null) {
			FrameBufferQuadTransform = SOLDERA.Header.HeaderUI.CameraBuffer.transform.Find ("MapFrameBufferQuad");
		}
		if (FrameBufferQuadTransform != null) {
			if (!FrameBufferQuadTransform.gameObject.activeSelf) {
				FrameBufferQuadTransform.gameObject.SetActive (true);
			}
			var frameBufferQuad = FrameBufferQuadTransform.gameObject.GetComponent<FrameBufferComponent>();
			if (frameBufferQuad != null) {
				// Both parameters default to false, so activation from UpdateFrameBufferComponent
				// hides the options and filter panels.
				frameBufferQuad.showOptions = showOptions;
				frameBufferQuad.showFilters = showFilters;
			}
		}
		SOLDERA.Map.Map.Instance.SetForLowQuality ();
	}
	
	private static void deactivateFrameBufferComponent ()
	{
		if (!SOLDERA.Map.Map.IsReady || SOLDERA.Header.HeaderUI.CameraBuffer == null) {
			return;
		}
		if (FrameBufferQuadTransform == null) {
			FrameBufferQuadTransform = SOLDERA.Header.HeaderUI.CameraBuffer.transform.Find ("MapFrameBufferQuad");
		}
		if (FrameBufferQuadTransform != null && FrameBufferQuadTransform.gameObject.activeSelf) {
			FrameBufferQuadTransform.gameObject.SetActive (false);
		}
		SOLDERA.Map.Map.Instance.SetForHighQuality ();
	}

	private static void lowFpsAlert() {
		Debug.Log ("LOW FPS ALERT");
		// Forces automatic Low and drops any manual choice, then unsubscribes so the alert acts
		// only once.
		SetAutoQuality (Quality.Low, true);
		if (fpsCheck != null) {
			fpsCheck.RemoveEventListener("LOW_FRAMERATE_ALERT", lowFpsAlert);
		}
	}
}
