/*
 * Tracks the bubble panels that are open, in the order they were added, and works out NGUI panel
 * depths so a new bubble sits above the last bubble but below any open popup. It also queues a
 * bubble so that it shows only after the visible bubbles have hidden. The shared instance is
 * created lazily and adds itself to its own listener list, so its appear and disappear callbacks
 * clear or show the pending bubble when they are invoked. Each Create method loads a prefab from
 * Resources, passes it the territory, calls Load and then Neutralize, and hands it to PushToQueue.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.NordeVo.Core;
using SOLDERA;
using SOLDERA.Map;

namespace SOLDERA.UI {
public class BubbleManager : IBubbleListener {

	/* fields */

	private static BubbleManager instance = null;

	/// <summary>
	/// Kept in insertion order; the last entry is treated as the topmost bubble when depths are
	/// computed.
	/// </summary>
	private List<Bubble> bubbles = new List<Bubble>();

	private List<IBubbleListener> listeners = new List<IBubbleListener>();

	/// <summary>
	/// Bubble waiting to be shown once a hidden bubble finishes disappearing. The appear callbacks,
	/// RemoveAllBubbles and HideAllBubbles clear it.
	/// </summary>
	private Bubble nextBubble = null;

	/* constructors */

	public BubbleManager () {
		// Self-registration lets OnDidDisappearBubble show the queued bubble. The list does not
		// check for duplicates, so adding this again would register it twice.
		this.AddListener(this);
	}

	/* singleton */

	public static BubbleManager GetInstance () {
		// Created on first request; later calls return the same object until ReleaseInstance.
		if (BubbleManager.instance == null) {
			BubbleManager.instance = new BubbleManager();
		}
		return BubbleManager.instance;
	}
	
	/// <summary>
	/// Only drops the reference, so the next GetInstance builds a fresh manager with empty lists.
	/// </summary>
	public static void ReleaseInstance() {
		if (BubbleManager.instance != null) {
			BubbleManager.instance = null;
		}
	}

	/* accessors */

	public List<Bubble> GetBubbles () {
		return this.bubbles;
	}

	public Bubble GetBubble (Type type) {
		foreach (Bubble bubble in this.GetBubbles()) {
			// Comparing FullName matches only the exact runtime type, not subclasses, and returns
			// the first match in list order.
			if (bubble.GetType().FullName == type.FullName) {
				return bubble;
			}
		}
		return null;
	}

	/* methods */

	public void AddBubble (Bubble bubble) {
		// Adding the same bubble twice has no effect.
		if (!this.GetBubbles().Contains(bubble)) {
			this.GetBubbles().Add(bubble);
		}
	}

	public void RemoveBubble (Bubble bubble) {
		if (this.GetBubbles().Contains(bubble)) {
			this.GetBubbles().Remove(bubble);
		}
	}

	public void RemoveAllBubbles () {
		this.nextBubble = null;
		this.GetBubbles().Clear();
	}

	/// <summary>
	/// Returns the highest depth among the last bubble's own panel and its child panels. For
	/// example, a root at 10 with children at 12 and 11 gives 12. With no bubbles it returns
	/// DEPTH_BUBBLE.
	/// </summary>
	public int GetLastBubbleDepth () {
		if (this.GetBubbles().Count != 0) {
			Bubble bubble = this.GetBubbles()[this.GetBubbles().Count - 1];
			int depth = bubble.GetComponent<UIPanel>().depth;
			UIPanel[] panels = bubble.GetComponentsInChildren<UIPanel>();
			foreach (UIPanel panel in panels) {
				if (panel.depth > depth) {
					depth = panel.depth;
				}
			}
			return depth;
		}
		return ZZConstants.DEPTH_BUBBLE;
	}

	/// <summary>
	/// Open popups take priority: a last popup at depth 50 gives 49, which keeps the bubble beneath
	/// it. Otherwise the top bubble's highest depth plus one is used, so 12 gives 13.
	/// </summary>
	public int GetNextBubbleDepth () {
		if (PopupManager.GetInstance().GetPopups().Count != 0) {
			return PopupManager.GetInstance().GetLastPopupDepth() - 1;
		}
		else if (this.GetBubbles().Count != 0) {
			Bubble bubble = this.GetBubbles()[this.GetBubbles().Count - 1];
			int depth = bubble.GetComponent<UIPanel>().depth;
			UIPanel[] panels = bubble.GetComponentsInChildren<UIPanel>();
			foreach (UIPanel panel in panels) {
				if (panel.depth > depth) {
					depth = panel.depth;
				}
			}
			return depth + 1;
		}
		return ZZConstants.DEPTH_BUBBLE;
	}

	public void OnWillAppearBubble (Bubble bubble) {
		this.nextBubble = null;
	}

	public void OnDidAppearBubble (Bubble bubble) {
		this.nextBubble = null;
	}

	public void OnWillDisappearBubble (Bubble bubble) {
	}

	/// <summary>
	/// Shows the queued bubble but does not clear it; the appear callbacks clear nextBubble.
	/// </summary>
	public void OnDidDisappearBubble (Bubble bubble) {
		if (this.nextBubble != null) {
			this.nextBubble.Show();
		}
	}

	public void HideAllBubbles () {
		// Cleared first so that the disappear callbacks from these hides do not show a queued
		// bubble.
		this.nextBubble = null;
		foreach (Bubble bubble in this.GetBubbles()) {
			bubble.Hide();
		}
	}

	public void CloseAllBubbles () {
		// RemoveBubble shrinks the list on each pass, which is what ends the loop.
		while (this.GetBubbles().Count > 0) {
			Bubble bubble = this.GetBubbles()[0];
			this.RemoveBubble(bubble);
			bubble.Dispose();
		}
	}

	/// <summary>
	/// Other bubbles that have appeared are hidden, and the new bubble waits in nextBubble. Bubbles
	/// that have not appeared and are not already being destroyed are disposed. If nothing was
	/// visible, the new bubble shows at once.
	/// </summary>
	public void PushToQueue (Bubble bubble) {
		bool appeared = true;
		List<Bubble> toClose = new List<Bubble>();

		foreach (Bubble b in this.GetBubbles()) {
			if (b != bubble) {
				if (b.IsAppeared()) {
					b.Hide();
					appeared = false;
				}
				else if (!b.IsDestroying()) {
					toClose.Add(b);
				}
			}
		}

		// Disposal happens after the scan, so bubbles are not disposed while the bubbles list is
		// being enumerated.
		while (toClose.Count != 0) {
			Bubble b = toClose[0];
			toClose.Remove(b);
			b.Dispose();
		}

		if (appeared) {
			bubble.Show();
		}
		else {
			this.nextBubble = bubble;
		}
	}

	/* instancing */

	public BubbleScoutSend CreateBubbleScoutSend (ITerritory territory) {
		// SetData must come before Load, because Load reads the territory back through GetData.
		GameObject gameObject = GameObject.Instantiate(Resources.Load("Prefabs/UI/Bubble/BubbleScoutSend")) as GameObject;
		BubbleScoutSend component = gameObject.GetComponent<BubbleScoutSend>();
		component.SetData(territory);
		component.Load();
		component.Neutralize();
		this.PushToQueue(component);
		return component;
	}

	public BubbleScoutReady CreateBubbleScoutReady (ITerritory territory) {
		GameObject gameObject = GameObject.Instantiate(Resources.Load("Prefabs/UI/Bubble/BubbleScoutReady")) as GameObject;
		BubbleScoutReady component = gameObject.GetComponent<BubbleScoutReady>();
		component.SetData(territory);
		component.Load();
		component.Neutralize();
		this.PushToQueue(component);
		return component;
	}

	public BubbleTroopsSend CreateBubbleTroopsSend (ITerritory territory) {
		GameObject gameObject = GameObject.Instantiate(Resources.Load("Prefabs/UI/Bubble/BubbleTroopsSend")) as GameObject;
		BubbleTroopsSend component = gameObject.GetComponent<BubbleTroopsSend>();
		component.SetData(territory);
		component.Load();
		component.Neutralize();
		this.PushToQueue(component);
		return component;
	}

	public BubbleTroopsAttack CreateBubbleTroopsAttack (ITerritory territory) {
		GameObject gameObject = GameObject.Instantiate(Resources.Load("Prefabs/UI/Bubble/BubbleTroopsAttack")) as GameObject;
		BubbleTroopsAttack component = gameObject.GetComponent<BubbleTroopsAttack>();
		component.SetData(territory);
		component.Load();
		component.Neutralize();
		this.PushToQueue(component);
		return component;
	}

	public BubbleBuildingBuild CreateBubbleBuildingBuild (ITerritory territory) {
		GameObject gameObject = GameObject.Instantiate(Resources.Load("Prefabs/UI/Bubble/BubbleBuildingBuild")) as GameObject;
		BubbleBuildingBuild component = gameObject.GetComponent<BubbleBuildingBuild>();
		component.SetData(territory);
		component.Load();
		component.Neutralize();
		this.PushToQueue(component);
		return component;
	}

	/* listeners */

	public List<IBubbleListener> GetListeners () {
		return this.listeners;
	}

	public void AddListener (IBubbleListener listener) {
		// No duplicate check is made; RemoveListener removes one occurrence per call.
		this.listeners.Add(listener);
	}

	public void RemoveListener (IBubbleListener listener) {
		this.listeners.Remove(listener);
	}

	public void RemoveAllListeners () {
		this.listeners.Clear();
	}
}

}
