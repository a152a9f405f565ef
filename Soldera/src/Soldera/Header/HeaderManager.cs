using UnityEngine;
using System.Collections;
using Shop;

namespace SOLDERA.Header {
	/// <summary>
	/// This is a C# class because we don't need
	/// it to inherit from any Unity stuff, that means
	/// we don't have to wait for a GameObject to be
	/// initiallized before we can use these instance
	/// methods.
	/// </summary>
	public class HeaderManager {
		private ArrayList listeners = null;
		
		public HeaderManager() {
			if (listeners == null) {
				listeners = new ArrayList();
			}
		}
		
		static HeaderManager instance = null;
		/// <summary>
		/// Returns null once the application is quitting, so callers must check the result. Every
		/// call also reloads the prefab if it was lost.
		/// </summary>
		static public HeaderManager GetInstance() {
			if (isApplicationQuit == true) {
				return null;
			}
			if (instance == null) {
				instance = new HeaderManager();
			}
			instance.LoadPrefab();
			return instance;
		}
		
		/// <summary>
		/// Listeners are cleared before the reference is dropped, so a later GetInstance starts
		/// with an empty list.
		/// </summary>
		static public void ReleaseInstance() {
			if (instance != null) {
				instance.RemoveAllListeners();
			}
			instance = null;
		}
		
		static public bool IsInstance() {
			return (instance != null);
		}
		
		// we have to do this to prevent creating a
		// new instance of the HeaderManager when
		// the game is quitting!
		static private bool isApplicationQuit = false;
		/// <summary>
		/// The flag is static, so it blocks GetInstance even after ReleaseInstance.
		/// </summary>
		public void OnApplicationQuit() {
			isApplicationQuit = true;
		}
		
		// keep a reference so we can get access to
		// things like the camera, scale, etc...
		private HeaderUI headerUI;
		private GameObject headerUIPrefab;
		private void LoadPrefab() {
			// Instantiates again if either the component or the object has been destroyed, so the
			// header comes back after a scene change.
			if (headerUI == null || headerUIPrefab == null) {
				headerUIPrefab = Object.Instantiate(Resources.Load("Prefabs/Header/HeaderUI")) as GameObject;
				// Forced to unit scale after instantiation.
				headerUIPrefab.transform.localScale = Vector3.one; 
				headerUI = headerUIPrefab.GetComponent<HeaderUI>();
				headerUI.Load();
				
				// the header camera starts disabled
				GetCamera().enabled = false;
			}
		}
		
		public UIRoot GetRoot() {
			return headerUI.GetRoot();
		}
		
		public Camera GetCamera() {
			return headerUI.GetCamera();
		}
		
		public void RestoreCameraDepth() {
			if (headerUI != null) {
				headerUI.RestoreDefaultCameraDepth();
			}
		}

		/// <summary>
		/// brings the header camera to the front so that
		/// the header renders on top of other cameras
		/// </summary>
		public void BringCameraForward() {
			// Throws if headerUI is null; only a missing camera is guarded.
			if (headerUI.GetCamera() == null) {
				return;
			}
			// Depth 9 draws the header after any camera with lower depth. RestoreCameraDepth
			// undoes this.
			headerUI.GetCamera().depth = 9;
		}
		
		/// <summary>
		/// disables/enables the header camera as well
		/// as every box collider under the header UI
		/// </summary>
		/// <param name='enable'>
		/// Enable.
		/// </param>
		public void Enable(bool enable) {
			// Runs before the headerUI check, so it throws if headerUI is missing.
			GetCamera().enabled = enable;
			if (headerUI != null) {
				// Passing true also includes colliders on inactive children, so they stay in step
				// when reactivated.
				BoxCollider[] components = headerUI.transform.GetComponentsInChildren<BoxCollider>(true);
				foreach (BoxCollider c in components) {
					c.enabled = enable;
				}
			}
		}
		public void Show() {
			Enable(true);
		}
		public void Hide() {
			Enable(false);
		}
		
		public UIWidget GetXPIcon() {
			return headerUI.GetXPIcon();
		}
		public UIWidget GetInfluencePointsIcon() {
			return headerUI.GetInfluencePointsIcon();
		}
		public UIWidget GetCurrencyIcon(CurrencyType currencyType) {
			return headerUI.GetCurrencyIcon(currencyType);
		}
		
		public void BumpXPIcon() {
			headerUI.BumpXPIcon();
		}
		public void BumpInfluencePointsIcon() {
			headerUI.BumpInfluencePointsIcon();
		}
		public void BumpCurrencyIcon(CurrencyType currencyType) {
			headerUI.BumpCurrency(currencyType);
		}
		
		/// <summary>
		/// Returns the live list, so changes made through it affect the manager.
		/// </summary>
		public ArrayList GetListeners() {
			return listeners;
		}
		public void AddListener(HeaderListener listener) {
			// Duplicates are not checked, so the same listener can be added twice.
			listeners.Add(listener);
		}
		public void RemoveHeaderListener(HeaderListener listener) {
			listeners.Remove(listener);
		}
		public void RemoveAllListeners() {
			listeners.Clear();
		}
		
	}
}
