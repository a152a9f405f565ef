/*
 * Runs a scripted dialog as a queue of entries. A flow fills the queue before StartDialogs; after
 * that, DialogStarted blocks further entries. goToNextBreak dequeues and handles entries in order,
 * asking the subclass first and then the base types, until it reaches a continue entry. Pressing
 * continue resumes the loop. An entry with a delay runs later on a FloatInterpolator timer kept in
 * delayers, without holding up the entries behind it. When the queue runs dry, processEnd cancels
 * pending timers, dismisses the bubbles, hides the button and stops, and listeners are removed
 * once no entries or timers remain.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLDERA.UI;
using SOLDERA.Map.Sprite;
using Com.NordeVo.Localization;
using Com.NordeVo.Core.Event;
using System;

namespace Soldera.CommRoom
{	
	public abstract class CommRoomDialogManager : EventDispatcher
	{
		public const string EVENT_DIALOG_STARTED			= "COMM_ROOM_DIALOG_MANAGER_EVENT_DIALOG_STARTED";

		public delegate void DialogManagerCallback();

		protected delegate void DialogProcessingFunction (DialogData current);
		
		// Dialog Data
		
		protected const string DIALOG_DATA_TYPE_EVENT  						= "DIALOG_DATA_TYPE_EVENT";
		protected const string DIALOG_DATA_TYPE_CALLBACK					= "DIALOG_DATA_TYPE_CALLBACK";
		protected const string DIALOG_DATA_TYPE_CONTINUE					= "DIALOG_DATA_TYPE_CONTINUE";
		protected const string DIALOG_DATA_TYPE_CHANGE_CAMERA				= "DIALOG_DATA_TYPE_CHANGE_CAMERA";
		protected const string DIALOG_DATA_TYPE_CHANGE_SCREEN_TEXTURE		= "DIALOG_DATA_TYPE_CHANGE_SCREEN_TEXTURE";
		protected const string DIALOG_DATA_TYPE_CHANGE_ANIMATED_SCREEN_TEXTURE = "DIALOG_DATA_TYPE_CHANGE_ANIMATED_SCREEN_TEXTURE";
		protected const string DIALOG_DATA_TYPE_CHANGE_CONTINUE_LABEL		= "DIALOG_DATA_TYPE_CHANGE_CONTINUE_LABEL";

		protected PhylactereUI_Manager phylactereManager;
		
		protected abstract void start ();
		protected abstract void stop ();
		protected abstract void initDialogFlow(CommRoomDialogFlow dialogFlow);
		protected abstract bool processDialogData (DialogData current);
		
		/// <summary>
		/// Entries are only added while DialogStarted is false and only removed by goToNextBreak or
		/// by a clear.
		/// </summary>
		protected Queue<DialogData> dialogData = new Queue<DialogData>();
		/// <summary>
		/// Timers for delayed entries that are still pending. While any timer is pending,
		/// StopDialogs keeps the listeners so the delayed events still reach them.
		/// </summary>
		private List<FloatInterpolator> delayers = new List<FloatInterpolator>();

		public CommRoomDialogManager (PhylactereUI_Manager phylactereManager, ILocalizer localiser)
		{
			this.phylactereManager = phylactereManager;
			
			// If the localizer has no entry, the labels fall back to the given defaults.
			DEFAULT_CONTINUE_LABEL    = localiser.GetLocalizedText("BUTTON_CONTINUE", "CONTINUE");
			FINISH_LABEL              = localiser.GetLocalizedText("BUTTON_FINISH", "FINISH");
		}

		private CommRoomDialogManager () {}
		
		public bool HasDialog
		{
			get {
				return dialogData.Count > 0;
			}
		}
		
		public bool DialogStarted
		{
			get;
			protected set;
		}

		public string DEFAULT_CONTINUE_LABEL {
			get;
			protected set;
		}

		public string FINISH_LABEL {
			get;
			protected set;
		}
		
		/// <summary>
		/// The order matters: the queue and listeners are cleared, then the flow registers
		/// listeners and queues entries, then StartDialogs runs entries up to the first break.
		/// initDialogFlow comes last, so if no continue break stops the loop, the dialog has
		/// already ended by the time it runs. A null flow, or a call while a dialog runs, does
		/// nothing.
		/// </summary>
		public void SetDialogFlow (CommRoomDialogFlow dialogFlow)
		{
			if(DialogStarted || dialogFlow == null) return;
			
			dialogData.Clear();
			RemoveAllListeners();

			dialogFlow.SetDialog();
			StartDialogs();

			initDialogFlow(dialogFlow);
		}

		public void SetEvent (string eventType, IEventData eventData = null)
		{
			if(DialogStarted) return;
			
			dialogData.Enqueue(new DialogData(DIALOG_DATA_TYPE_EVENT, eventType, eventData));
		}

		/// <summary>
		/// A float literal as the second argument selects this overload; a call with only the event
		/// type uses the other one with null data.
		/// </summary>
		public void SetEvent (string eventType, float delay)
		{
			if(DialogStarted) return;
			
			DialogData data = new DialogData(DIALOG_DATA_TYPE_EVENT, eventType, DialogTransition.None);
			data.delay = delay;
			
			dialogData.Enqueue(data);
		}

		public void SetCallback(DialogManagerCallback callback, float delay = 0) {
			if(DialogStarted) return;

			DialogData data = new DialogData(DIALOG_DATA_TYPE_CALLBACK, callback);
			data.delay = delay;
			
			dialogData.Enqueue(data);
		}

		public void SetScreenTexture(string textureName, float delay = 0)
		{
			if(DialogStarted) return;
			
			DialogData data = new DialogData(DIALOG_DATA_TYPE_CHANGE_SCREEN_TEXTURE, textureName, DialogTransition.None);
			data.delay = delay;
			
			dialogData.Enqueue(data);
		}

		public void SetScreenTextureTransition(string textureName, float delay = 0)
		{
			if(DialogStarted) return;
			
			DialogData data = new DialogData(DIALOG_DATA_TYPE_CHANGE_SCREEN_TEXTURE, textureName, DialogTransition.Appear);
			data.delay = delay;
			
			dialogData.Enqueue(data);
		}

		public void SetAnimatedScreenTexture(IntroAnimatedTexture.Scene scene, float delay = 0)
		{
			if(DialogStarted) return;
			
			DialogData data = new DialogData(DIALOG_DATA_TYPE_CHANGE_ANIMATED_SCREEN_TEXTURE, String.Empty, new AnimatedScreenData(scene, false));
			data.delay = delay;
			
			dialogData.Enqueue(data);
		}
		
		public void SetAnimatedScreenTextureTransition(IntroAnimatedTexture.Scene scene, float delay = 0)
		{
			if(DialogStarted) return;
			
			DialogData data = new DialogData(DIALOG_DATA_TYPE_CHANGE_ANIMATED_SCREEN_TEXTURE, String.Empty, new AnimatedScreenData(scene, true));
			data.delay = delay;
			
			dialogData.Enqueue(data);
		}

		public void SetCamera(string cameraName)
		{
			if(DialogStarted) return;
			
			dialogData.Enqueue(new DialogData(DIALOG_DATA_TYPE_CHANGE_CAMERA, cameraName, DialogTransition.None));
		}

		/// <summary>
		/// A continue entry is a break: goToNextBreak stops at it and resumes when Continue is
		/// called.
		/// </summary>
		public void SetContinue (float delay = 0)
		{
			if(DialogStarted) return;
			
			DialogData data = new DialogData(DIALOG_DATA_TYPE_CONTINUE, String.Empty, DialogTransition.None);
			data.delay = delay;
			
			dialogData.Enqueue(data);
		}
		
		public void ChangeContinueLabel (string text)
		{
			if(DialogStarted) return;
			
			dialogData.Enqueue(new DialogData(DIALOG_DATA_TYPE_CHANGE_CONTINUE_LABEL, text, DialogTransition.None));
		}

		/// <summary>
		/// DialogStarted is set first, so any enqueue call made while entries are processed is
		/// ignored.
		/// </summary>
		public void StartDialogs()
		{
			DialogStarted = true;
			phylactereManager.SetContinueText(DEFAULT_CONTINUE_LABEL);
			phylactereManager.SetContinueCallback(new EventDelegate(Continue));
			start();
			DispatchEvent(EVENT_DIALOG_STARTED);
			goToNextBreak();
		}

		public void StopDialogs()
		{
			DialogStarted = false;
			// If timers are still pending, the listeners stay, and the last timer to finish
			// removes them.
			if(delayers.Count == 0) {
				RemoveAllListeners();
			}
			stop();
			dialogData.Clear();
		}

		public void EndProcess()
		{
			processEnd();
		}
		
		public void Continue() {
			goToNextBreak();
		}

		public void HideContinueButton() {
			phylactereManager.ShowContinueButton(false);
		}

		public int Count {
			get { return dialogData.Count; }
		}
		
		/// <summary>
		/// For example, with a queue of event A, host text, continue and event B: A is dispatched,
		/// the text is shown, the button appears and the loop returns. On the press, B is
		/// dispatched, the queue is empty, and processEnd runs. Null entries are skipped.
		/// </summary>
		private void goToNextBreak()
		{
			while(HasDialog) {
				DialogData current = dialogData.Dequeue();
				if(current == null) {
					continue;
				}
				if(processDialogData(current))
				{
					// Child class flow.
				}
				else if(current.type == DIALOG_DATA_TYPE_EVENT) {
					processDelayed(processEvent, current);
				}
				else if(current.type == DIALOG_DATA_TYPE_CALLBACK) {
					processDelayed(processCallback, current);
				}
				else if(current.type == DIALOG_DATA_TYPE_CHANGE_CAMERA) {
					processDelayed(processChangeCamera, current);
				}
				else if(current.type == DIALOG_DATA_TYPE_CHANGE_SCREEN_TEXTURE) {
					processDelayed(processSetScreenTexture, current);
				}
				else if(current.type == DIALOG_DATA_TYPE_CHANGE_ANIMATED_SCREEN_TEXTURE) {
					processDelayed(processSetAnimatedScreenTexture, current);
				}
				else if(current.type == DIALOG_DATA_TYPE_CHANGE_CONTINUE_LABEL) {
					processDelayed(processChangeContinueLabel, current);
				}
				else if(current.type == DIALOG_DATA_TYPE_CONTINUE) {
					// A delayed continue hides the button until its timer ends, so the player
					// cannot press through the delay.
					if(current.delay > 0)  {
						phylactereManager.ShowContinueButton(false);
					}
					processDelayed(processContinue, current);
					return;
				}
				else {
					// An entry of a type no handler knows stops the loop without ending the
					// dialog, and that entry has already been dequeued.
					return;
				}
			}
			
			processEnd();
		}

		protected void processDelayed(DialogProcessingFunction processFunction, DialogData current)
		{
			if(processFunction == null) return;
			// With a zero delay the step runs at once. Otherwise a 0-to-0 interpolation over the
			// delay acts as a timer. Each delay counts from the moment its entry is dequeued, so
			// entries delayed by 1 and by 3 fire at 1 and 3 seconds, not at 1 and 4.
			if(current.delay == 0) {
				processFunction.Invoke(current);
			} else {
				FloatInterpolator delayer = new FloatInterpolator(0);
				delayers.Add(delayer);
				delayer.setTarget(0, current.delay);
				
				delayer.interpolationEndedCallback = delegate() {
					processFunction.Invoke(current);
					delayers.Remove(delayer);
					// After StopDialogs has kept the listeners for pending timers, the last timer
					// to finish removes them once the queue is empty too.
					if(dialogData.Count == 0 && delayers.Count == 0) {
						RemoveAllListeners();
					}
				};
			}
		}
		
		/// <summary>
		/// Nulling the callbacks and unregistering the timers means cancelled steps never run, such
		/// as a delayed event still pending when the player presses continue.
		/// </summary>
		private void clearDelayed() {
			for(int i = 0; i < delayers.Count; i++) {
				delayers[i].interpolationEndedCallback = null;
				AnimatedInterpolatorManager.unregisterAnimatedInterpolator(delayers[i]);
			}
			delayers.Clear();
			if(dialogData.Count == 0) {
				RemoveAllListeners();
			}
		}

		private void processEvent(DialogData current)
		{
			// For event entries, the text field holds the event type to dispatch.
			DispatchEvent(current.text);
		}

		private void processCallback(DialogData current)
		{
			if(current.callback != null) {
				current.callback();
			}
		}

		private void processChangeCamera (DialogData current)
		{
			DispatchEvent(CommRoomDialogEvent.EVT_COMM_ROOM_DIALOG_CHANGE_CAMERA, new CommRoomDialogEvent(current.text));
		}

		private void processSetScreenTexture (DialogData current)
		{
			DispatchEvent(CommRoomDialogEvent.EVT_COMM_ROOM_DIALOG_CHANGE_SCREEN_TEXTURE, new CommRoomDialogEvent(current.text, current.transition));
		}

		private void processSetAnimatedScreenTexture (DialogData current)
		{
			// The AnimatedScreenData stored in the entry is forwarded unchanged as the event
			// payload.
			DispatchEvent(CommRoomDialogEvent.EVT_COMM_ROOM_DIALOG_CHANGE_ANIMATED_SCREEN_TEXTURE, current.eventData);
		}

		private void processChangeContinueLabel (DialogData current)
		{
			phylactereManager.SetContinueText(current.text);
		}
		
		private void processContinue(DialogData current)
		{
			phylactereManager.ShowContinueButton(true);
		}

		/// <summary>
		/// Pending timers are cleared before StopDialogs, so StopDialogs finds no timers and
		/// removes all listeners.
		/// </summary>
		private void processEnd()
		{
			Debug.Log("Dialog ended");
			clearDelayed();
			phylactereManager.DismissAll();
			phylactereManager.ShowContinueButton(false);
			StopDialogs();
		}
		
		/// <summary>
		/// One queued entry. The type selects the handler, and the text holds a message, an event
		/// type, a camera or texture name, or a bubble key, depending on that type. The delay is in
		/// seconds, counted from the moment the entry is dequeued.
		/// </summary>
		protected class DialogData
		{
			
			public string type { get; private set; }
			public string text { get; private set; }
			public IEventData eventData { get; private set; }
			public DialogTransition transition { get; private set; }

			public DialogManagerCallback callback;
			public float delay;

			private DialogData () {}
			
			public DialogData (string type, string text, DialogTransition transition = DialogTransition.None)
			{
				this.type = type;
				this.text = text;
				this.transition = transition;
			}

			/// <summary>
			/// This constructor chains to the text constructor, so the transition is None.
			/// </summary>
			public DialogData (string type, string text, IEventData eventData) : this(type, text)
			{
				this.eventData = eventData;
			}

			public DialogData (string type, DialogManagerCallback callback) : this(type, String.Empty, DialogTransition.None)
			{
				this.callback = callback;
			}
			
		}

		/// <summary>
		/// Payload for animated screen changes, naming the scene and whether the change plays with
		/// a transition.
		/// </summary>
		public class AnimatedScreenData : IEventData {
			public IntroAnimatedTexture.Scene scene { get; private set; }
			public bool useTransition { get; private set; }

			public AnimatedScreenData (IntroAnimatedTexture.Scene scene, bool useTransition)
			{
				this.scene = scene;
				this.useTransition = useTransition;
			}
		}
	}
}
