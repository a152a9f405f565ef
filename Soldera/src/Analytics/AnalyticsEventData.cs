/*
 * Mutable analytics event made of an action name plus named parameter values, with factory methods
 * that build one from an optional action and parameter map.
 */
using System.Collections;
using System.Collections.Generic;

namespace Analytics
{
	public class AnalyticsEventData : IAnalyticsEventData
	{
		public AnalyticsEventData ()
		{
			_parameters = new Dictionary<string, object>();
		}

		public string Action
		{
			get
			{
				return _action;
			}

			set
			{
				_action = value;
			}
		}

		public Dictionary<string, object> Parameters
		{
			get
			{
				return _parameters;
			}

			set
			{
				_parameters = value;
			}
		}

		public bool ContainsParameter( string name )
		{
			return _parameters.ContainsKey( name );
		}

		/// <summary>
		/// Null names are skipped; Dictionary.Add throws on a name already present, so an existing
		/// parameter cannot be overwritten this way.
		/// </summary>
		public void AddParameter(string name, object value)
		{
			if(name == null)
			{
				return;
			}
			
			_parameters.Add(name, value);
		}

		/// <summary>
		/// Returns null both for a missing name and for a parameter stored as null.
		/// </summary>
		public object GetParameterValue(string name)
		{
			if(!_parameters.ContainsKey(name))
			{
				return null;
			}
			
			return _parameters[name];
		}

		public static AnalyticsEventData Create()
		{
			return Create(null, null);
		}

		public static AnalyticsEventData Create(string action)
		{
			return Create(action, null);
		}

		/// <summary>
		/// Parameters are added one by one into the new instance's own dictionary, so later changes
		/// to the source map do not reach it.
		/// </summary>
		public static AnalyticsEventData Create(string action, IDictionary<string, object> parameters)
		{
			AnalyticsEventData evt = new AnalyticsEventData();
			
			if(action != null)
			{
				evt.Action = action;
			}
			
			if(parameters != null)
			{
				foreach(string key in parameters.Keys)
				{
					evt.AddParameter(key, parameters[key]);
				}
			}
			
			return evt;
		}
		private string _action;
		private Dictionary<string, object> _parameters;
	}
}
