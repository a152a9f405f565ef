/// <summary>
/// Applied with a success result, and notified once its view appears.
/// </summary>
public interface IApplicable
{
	bool Apply();

	void NotifyViewDidAppear();
}
