using System;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;

namespace Shop
{
	public partial class CmdAnalyticsSenders
	{
		/// <summary>
		/// The new user funnel is the linear tutorial analytics steps, in the order of their
		/// numbers: every AnalyticsClientTutoLinEventType name carrying the funnel prefix.
		/// </summary>
		private void _initFunnelTypes()
		{
			if (_newUserFunnelTypes != null) {
				return;
			}

			_newUserFunnelTypes = new List<string>();
			foreach (string name in Enum.GetNames(typeof(AnalyticsClientTutoLinEventType))) {
				if (name.StartsWith(__NEW_USER_FUNNEL_EVENT_PREFIX, StringComparison.Ordinal)) {
					_newUserFunnelTypes.Add(name);
				}
			}
		}
	}
}
