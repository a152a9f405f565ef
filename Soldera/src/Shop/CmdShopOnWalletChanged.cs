namespace Shop
{
	using Com.NordeVo.Core.Controller;
	using Com.NordeVo.Core.Event;

	/// <summary>
	/// Event dispatched when the wallet changed
	/// </summary>
	public class CmdShopOnWalletChanged : BasicController
	{
		/// <summary>
		/// Front dispatcher
		/// </summary>
		private IEventDispatcher _frontDispatcher;

		public CmdShopOnWalletChanged(IEventDispatcher frontDispatcher)
		{
			this._frontDispatcher = frontDispatcher;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			// Any wallet change, whatever its data, triggers a recheck of upgradable types.
			_frontDispatcher.DispatchEvent("EVT_CTR_CHECK_UPGRADABLE_TYPES");
		}

		/// <see cref="Com.NordeVo.Core.Event.IEventHandler.Dispose"/>
		public override void Dispose()
		{
			this._frontDispatcher = null;
			base.Dispose();
		}
	}
}
