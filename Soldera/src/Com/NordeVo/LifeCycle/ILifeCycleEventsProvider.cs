namespace Com.NordeVo.LifeCycle
{
	/// <summary>
	/// This interface defines a client life cycle aware object registration/unregistration mechanism.
	/// </summary>
	public interface ILifeCycleEventsProvider
	{
		/// <summary>
		/// Registers a lifecyle aware object to the provider.
		/// </summary>
		/// <param name="awareObj">Aware object to add.</param>
		bool RegisterLifeCycleAware( ILifeCycleAware awareObj);

		/// <summary>
		/// Unregisters a lifecyle aware object from the provider.
		/// </summary>
		/// <param name="awareObj">Aware object to unregister.</param>
		bool UnregisterLifeCycleAware( ILifeCycleAware awareObj);
	}
}
