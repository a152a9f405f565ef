/*
 * Callback that receives a launched fight and how the launch ended.
 */
namespace Fight
{
	
	public interface ILaunchFightListener
	{
		void OnLaunchFightResult(IFight fight, LaunchFightResult result);
	}
}
