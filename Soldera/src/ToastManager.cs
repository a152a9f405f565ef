/*
 * Keeps one shared list of toasts and stacks them on screen. CreateToast spawns the toast prefab
 * from Resources, shows it and then lays out every listed toast again. AddToast and RemoveToast
 * keep the list free of duplicates.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToastManager {

	private float offset = 2f;

	private float startPosDisplay = -100f;

	private List<Toast> toasts = new List<Toast>();

	private static ToastManager instance = null;

	public static ToastManager GetInstance() {
		if (instance == null) {
			instance = new ToastManager();
		}
		return instance;
	}

	public static void ReleaseInstance() {
		instance = null;
	}

	public List<Toast> GetToasts() {
		return toasts;
	}

	public void AddToast(Toast toast) {
		if (!GetToasts().Contains(toast)) {
			GetToasts().Add(toast);
		}
	}

	public void RemoveToast(Toast toast) {
		if (GetToasts().Contains(toast)) {
			GetToasts().Remove(toast);
		}
	}

	public void RemoveAllToasts() {
		GetToasts().Clear();
	}

	/// <summary>
	/// Each toast is removed before it is disposed, so every pass shrinks the list and the loop
	/// ends.
	/// </summary>
	public void CloseAllToasts() {
		while (GetToasts().Count > 0) {
			Toast toast = GetToasts()[0];
			RemoveToast(toast);
			toast.Dispose();
		}
	}

	// PRIVATE METHODS

	private void OnRearrangeToasts() {
		Vector3 _currentPos = Vector3.zero;
		_currentPos.y = startPosDisplay;
		for (int i = GetToasts().Count - 1; i >= 0; i--) {
			Toast toast = GetToasts()[i];
			// Every toast except the first one placed also adds half its own height. Example: with
			// the last toast 30 high, it sits at -100 and y becomes -83; the 20-high toast before
			// it is then placed at -73.
			if (i != GetToasts().Count - 1) {
				_currentPos.y += toast.GetSize().height / 2;
			}
			toast.SetPosition(_currentPos);
			_currentPos.y += toast.GetSize().height / 2 + offset;
		}
	}

	// PUBLIC METHODS

	public void CreateToast(string message) {
		CreateToast(message, Color.red);
	}

	public void CreateToast(string message, Color color) {
		CreateToast(message, color, false);
	}

	public void CreateToast(string message, Color color, bool background) {
		GameObject toastPrefab = Object.Instantiate(Resources.Load("Prefabs/UI/Toast")) as GameObject;
		Toast toast = toastPrefab.GetComponent<Toast>();
		toast.Show(message, color, background);

		OnRearrangeToasts();
	}
}
