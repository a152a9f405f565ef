/*
 * Starts the server-side game init through the user logic manager and completes with success or
 * failure once it reports back. NGUI inputs are re-enabled whichever way it ends. A false return
 * from InitGame is sent straight to the error path with no error object.
 */
using SOLDERA.Map.Utils;

using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Error;


namespace Users
{
	public class CmdInitServerGame: BasicCommandAsync
	{
		private IUserLogicManager _mUserLogic;
		
		public CmdInitServerGame(IUserLogicManager	mUserLogic)
			: base(3, 3f)
		{
			_mUserLogic=mUserLogic;
		}
		
		
		protected override void _process(string eventType, IEventData data)
		{
			// Listeners are registered before InitGame is called, so a result raised during that
			// call is still received.
			_mUserLogic.AddEventListener("EVT_USER_INITGAME_ON_ERROR", _onInitServerGameResult);
			_mUserLogic.AddEventListener("EVT_USER_INITGAME_ON_SUCCESS", _onInitServerGameResult);
			
			if(!_mUserLogic.InitGame())
			{
				_onInitServerGameResult("EVT_USER_INITGAME_ON_ERROR", null);
				return;
			}
		}
		
		private void _onInitServerGameResult(string eventType, IEventData data)
		{
			// Runs on both outcomes, so inputs are never left disabled after init ends.
			NGUIUtils.ActivateAllNguiInputs(true);
			_mUserLogic.RemoveEventListener("EVT_USER_INITGAME_ON_ERROR", _onInitServerGameResult);
			_mUserLogic.RemoveEventListener("EVT_USER_INITGAME_ON_SUCCESS", _onInitServerGameResult);
			
			if(eventType=="EVT_USER_INITGAME_ON_ERROR")
			{
				_setProcessFailure(data!=null && data is ErrorEvent ? (data as ErrorEvent).Error : null);
				return;
			}
			
			_setProcessSuccess(data);
		}
		
		#region dispose
		public override void Dispose()
		{
			if(_mUserLogic!=null)
			{
				_mUserLogic.RemoveEventListener("EVT_USER_INITGAME_ON_ERROR", _onInitServerGameResult);
				_mUserLogic.RemoveEventListener("EVT_USER_INITGAME_ON_SUCCESS", _onInitServerGameResult);
				_mUserLogic=null;
			}
			
			base.Dispose();
		}
		#endregion
	}
}
