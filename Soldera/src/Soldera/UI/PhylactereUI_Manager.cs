/*
 * Keeps named dialog bubbles in a dictionary. Each one is instantiated from a prefab, parented
 * under a given transform and placed at a local position. Subclasses register, move, resize and
 * unregister bubbles by id, while the public methods forward text refresh and dismissal to the
 * bubble with that id. Registering an id that is already taken logs a message and keeps the first
 * bubble.
 */
using System;
using System.Collections.Generic;
using SOLDERA.Map.Utils;
using UnityEngine;
using SOLDERA.Utility;

namespace SOLDERA.UI
{
	public abstract class PhylactereUI_Manager
	{
		protected Dictionary<string, PhylactereUI_DialogBase> phylacteres = new Dictionary<string, PhylactereUI_DialogBase>();
		
		protected PhylactereUI_Manager()
		{
		}

		protected void Register(string phylactereId, string phylacterePrefabName, Transform parent, Vector3 position)
		{
			if (phylacteres.ContainsKey(phylactereId))
			{
				Debug.Log("The requested phylactere ID is already in use: phylactere not added...");
				return;
			}

			// Each instance is named after its id, for example "Host [Phylactere]".
			phylacteres[phylactereId] = (PhylactereUI_DialogBase)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/UI/PhylactereUI_Dialog")).GetComponent<PhylactereUI_Dialog>();
			phylacteres[phylactereId].gameObject.name = phylactereId + " [Phylactere]";

			// The bubble is parented first and its local position set afterwards, so the position
			// is relative to the new parent.
			NGUIUtility.GetInstance().RelateParentChild(parent, phylacteres[phylactereId].transform);

			phylacteres[phylactereId].transform.localPosition = position;
		}

		protected void Move(string phylactereId, Vector3 position)
		{
			// An unknown id is ignored without a log message; ResizeWidth behaves the same.
			if (!phylacteres.ContainsKey(phylactereId))
				return;
			
			phylacteres[phylactereId].transform.localPosition = position;
		}

		protected void ResizeWidth(string phylactereId, int width)
		{
			if (!phylacteres.ContainsKey(phylactereId))
				return;

			phylacteres[phylactereId].phylactereLabel.width = width;
		}

		protected void Unregister(string phylactereId)
		{
			if (!phylacteres.ContainsKey(phylactereId))
				return ;
			
			// The entry is removed even when its object is already gone.
			if (phylacteres[phylactereId]!=null  &&  phylacteres[phylactereId].gameObject!=null)
				GameObject.Destroy(phylacteres[phylactereId].gameObject);
			
			phylacteres.Remove(phylactereId);
		}
		
		protected void UnregisterAll()
		{
			// Every bubble object is destroyed before the dictionary is cleared.
			Loop.forEach(phylacteres,
			             pair =>{ if (pair.Value!=null  &&  pair.Value.gameObject!=null)
								  GameObject.Destroy(pair.Value.gameObject);
							 }  );
			phylacteres.Clear();
		}
		
		public virtual void RefreshText(string phylactereId, string i_text, bool bump=true, bool disappear=true)
		{
			if (phylacteres[phylactereId] == null)
			{
				Debug.Log("RefreshText: Unregistered phylactere ID: " + phylactereId);
				return;
			}
			
			// The bump and disappear flags are passed through unchanged to the bubble.
			phylacteres[phylactereId].RefreshText(i_text, bump, disappear);
		}

		public virtual void Dismiss(string phylactereId)
		{
			if (phylacteres[phylactereId] != null)
			{
				phylacteres[phylactereId].Dismiss();
			}
		}

		public virtual void DismissAll()
		{
			// Each id goes through the virtual Dismiss, so a subclass override also applies here.
			Loop.forEach(phylacteres,
			             pair =>{ Dismiss(pair.Key);
							 }  );
		}

		/// <summary>
		/// Continue-button text, callback and visibility are left to each subclass.
		/// </summary>
		public abstract void ShowContinueButton(bool mode);
		public abstract void SetContinueText(string text);
		public abstract void SetContinueCallback(EventDelegate continueCallback);
	}
}
