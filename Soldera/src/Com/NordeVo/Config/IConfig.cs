namespace Com.NordeVo.Config
{
	/// <summary>
	/// The application config actor (Conf).
	/// </summary>
	public interface IConfig
	{
	}
}
