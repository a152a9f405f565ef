/*
 * Singleton Unity component that holds a titled, rolling list of debug strings. Instance reuses a
 * component found in the scene, or adds one to MapManagerProvider.MapManagers, and OnDestroy
 * clears the static so the next access creates a new one. AddValue keeps the list at most
 * MaxValues long (clamped to 0–7) by dropping the oldest entry. AddValueDestructive replaces the
 * whole list with one value.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLDERA.Map.Utils;
using SOLDERA.Map.Managers;

namespace SOLDERA.Map.Debuging
{
	public class MapDebugLayer : MonoBehaviour
	{
		#region Singleton
		MapDebugLayer()
		{
			
		}
		
		/// <summary>
		/// Cleared in OnDestroy, so a destroyed layer is never handed out again.
		/// </summary>
		static MapDebugLayer instance = null;
		
		public static MapDebugLayer Instance
		{
			get	
			{
				if (instance == null)
				{
					instance = (MapDebugLayer)FindObjectOfType(typeof(MapDebugLayer));
					if (instance == null)
					{
						GameObject MapManagers = MapManagerProvider.MapManagers;
						instance = MapManagers.AddComponent<MapDebugLayer>();
					}
				} 
				return instance;
			}
		}
		void OnDestroy()
		{
			instance = null;
		}
		
		// Destroy or reset singleton when application quit
		void OnApplicationQuit() 
		{
			// Destroying the game object on quit runs OnDestroy, which resets the static instance.
			Destroy(gameObject);
		}
		
		#endregion
		
		GUIStyle textStyle;
		
		int maxValues = 5;
		public int MaxValues
		{
			get { return maxValues; }
			set 
			{
				// Clamps to the range 0–7. For example, 9 is stored as 7 and -2 as 0.
				if(value>7){
					maxValues = 7;
				}else if(value < 0){
					maxValues = 0;
				}else{
					maxValues = value;
				}
			}
		}
		
		List<string> valuesList = new List<string>();
		
		public string ValueTitle { get; set; }
		
		public void AddValue(string value)
		{
			if (value != null) 
			{
				// Below the cap, the value is stored with a trailing space. At the cap, the oldest
				// entry is removed and the value is stored as it is. If the cap is lowered below
				// the current count, each later add removes one and adds one, so the count does
				// not shrink.
				if(valuesList.Count < maxValues)
				{
					valuesList.Add(value + " ");
				} 
				else
				{
					valuesList.RemoveAt(0);
					valuesList.Add(value);
				}
			}
		}

		public void AddValueDestructive(string value)
		{
			if (value != null)
			{
				valuesList.Clear();
				valuesList.Add(value);
			}
		}


		void Awake()
		{
		}
		
		void Update()
		{
		}
		
		
	}
}
