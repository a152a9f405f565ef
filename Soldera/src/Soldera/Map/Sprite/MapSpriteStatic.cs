/*
 * Holds named callbacks for the NGUI widget attached to a MapSprite. Each callback has named
 * argument slots, filled with setCallbackArg and passed as a dictionary when call invokes it with
 * the parent sprite and widget. Adding a duplicate name is ignored. remove, setCallbackArg and
 * call do nothing for unknown names.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SOLDERA.Map.Sprite
{
	public class MapSpriteNGUI : MonoBehaviour
	{
		public MapSprite parent;
		public UIWidget nguiComponent;
		private Dictionary<string, MapSpriteNGUI_FunctionData> list = new Dictionary<string, MapSpriteNGUI_FunctionData>();

		public MapSpriteNGUI_FunctionData this[string name]
		{
			// Unlike the other members, this indexer throws KeyNotFoundException for an unknown
			// name.
			get{return list[name];}
		}

		public void addCallback(string name, MapSpriteNGUI_Function callback, params string[] argumentNames)
		{
			if(!list.ContainsKey(name))
			{
				list.Add(name, new MapSpriteNGUI_FunctionData(callback, argumentNames));
			}
		}

		public void removeCallback(string name)
		{
			if(list.ContainsKey(name))
			{
				list.Remove(name);
			}
		}

		public void clear()
		{
			list.Clear();
		}

		public void setCallbackArg(string callbackName, string argumentName, object argumentValue)
		{
			if(list.ContainsKey(callbackName) && list[callbackName].containsKey(argumentName))
			{
				// Only slots declared when the callback was added are written; new argument names
				// are ignored.
				list[callbackName][argumentName] = argumentValue;
			}
		}

		public void call(string name)
		{
			if(list.ContainsKey(name) && list[name].callback != null)
			{
				list[name].callback(parent, nguiComponent, list[name].parameters);
			}
		}
	}

	// convenient class because of the Dictionnary<> collection, but it's really a struct
	public class MapSpriteNGUI_FunctionData
	{
		/// <summary>
		/// Every slot starts as null. A repeated argument name makes Dictionary.Add throw
		/// ArgumentException.
		/// </summary>
		public MapSpriteNGUI_FunctionData(MapSpriteNGUI_Function callback, params string[] argumentNames)
		{
			this.callback = callback;
			for(int i = 0; i < argumentNames.Length; ++i)
			{
				parameters.Add(argumentNames[i], null);
			}
		}

		public MapSpriteNGUI_Function callback
		{get; private set;}

		private Dictionary<string, object> _parameters = new Dictionary<string, object>();
		public Dictionary<string, object> parameters
		{
			get{return _parameters;}
		}

		public object this[string name]
		{
			get{return _parameters[name];}
			set{_parameters[name] = value;}
		}

		public bool containsKey(string name)
		{
			return _parameters.ContainsKey(name);
		}
	}
} // SOLDERA.Map.Sprite
