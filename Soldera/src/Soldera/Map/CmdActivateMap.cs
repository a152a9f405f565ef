/*
 * Reference-counts requests to turn the map off: the first requestor asking for deactivation turns
 * it off, and the map comes back only when the last remaining requestor asks for activation.
 * Requestors are dictionary keys, so repeated deactivation from one requestor counts once.
 * Activation from a requestor that never deactivated is ignored.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SOLDERA.Map
{
    internal class CmdActivateMap : Com.NordeVo.Core.Controller.BasicController
	{
		bool verbose = false;
		/// <summary>
		/// Keys are the requestors currently holding the map off; the value is always true, so only
		/// key presence matters.
		/// </summary>
		private Dictionary<object, bool> _requestors = new Dictionary<object, bool>();


		public CmdActivateMap()
		{

		}


		override public void HandleEvent(string eventType, Com.NordeVo.Core.Event.IEventData data)
		{
			if (data == null || !(data is MapActivationEvent))
			{
				return;
			}
		
			MapActivationEvent evt = (MapActivationEvent)data;

			bool activate = evt.ActivateMap;
			object requestor = evt.Requestor;

			if (activate)
			{
				if(verbose)
				{
					UnityEngine.Debug.Log("CmdActivateMap: request activation");
					UnityEngine.Debug.Log("CmdActivateMap: _requestors.ContainsKey(requestor): " + _requestors.ContainsKey(requestor));
					UnityEngine.Debug.Log("CmdActivateMap: _requestors.Count: " + _requestors.Count);
				}

				if (!_requestors.ContainsKey(requestor))
				{
					return;
				}
				
				_requestors.Remove(requestor);
				
				// Example: with A and B holding, A's activation leaves a count of 1 and returns;
				// B's then drops it to 0 and the map is reactivated.
				if (_requestors.Count > 0)
				{
					return;
				}

				SOLDERA.Map.Map.Instance.ActivateMap(true);
				if(verbose) UnityEngine.Debug.Log("CmdActivateMap: activate");
				
			}
			else
			{
				if (_requestors.ContainsKey(requestor))
				{
					return;
				}
				
				_requestors.Add(requestor, true);
				
				// Only the step from zero to one holder deactivates, so the snapshot flag of any
				// later requestor is ignored.
				if (_requestors.Count > 1)
				{
					return;
				}

				SOLDERA.Map.Map.Instance.DeactivateMap(evt.TakeSnapshot);
				if(verbose) UnityEngine.Debug.Log("CmdActivateMap: deactivate");
			}
		}


		override public void Dispose()
		{
			if (_requestors != null) 
			{
				_requestors.Clear ();
				_requestors = null;
			}

			base.Dispose ();
		}

	}
}
