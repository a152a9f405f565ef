using Com.NordeVo.Core.Event;

namespace Leaderboard.Grade
{
	/// <summary>
	/// Event names for grades. CTR names go to controllers, the others are dispatched by
	/// GradeManager to listeners.
	/// </summary>
	public class GradeEvent : IEventData
	{
		public const string EVT_CTR_SET_GRADE							= "EVT_CTR_SET_GRADE";
		public const string EVT_CTR_GRADE_CHANGED						= "EVT_CTR_GRADE_CHANGED";
		public const string EVT_GRADE_CHANGED							= "EVT_GRADE_CHANGED";
		public const string EVT_GRADE_DATA_REFRESHED					= "EVT_GRADE_DATA_REFRESHED";
		public const string EVT_GRADE_DATA_REFRESH_ERROR				= "EVT_GRADE_DATA_REFRESH_ERROR";
		public const string EVT_GRADE_CHANGE_PROMPTED					= "EVT_GRADE_CHANGE_PROMPTED";
	}
}
