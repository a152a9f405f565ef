using System;


/// <summary>
/// IDate manager interface.
/// </summary>
public interface IDateManager : IDateProvider
{
	/// <summary>
	/// Anchors the safe clock to an externally supplied timestamp.
	/// </summary>
	void SetReferenceTimestamp(long i_timestamp);

    TimeSpan UTCToLocalOffset { get; set; }

    void Desynchronize();

    bool HasSetInitRvLocation { get; }

/**
 * \brief Force synchronization whether we are waiting for it or not
 *
 * @return true when synchro done, false if needs cheater check or synchro has failed
 */
	bool SynchronizeNow();
}
