namespace Com.NordeVo.Config
{
	/// <summary>
	/// This interface defines how client can communicate with a local paths config provider.
	/// </summary>
	public interface ILocalPathsConfig
    {
		/// <summary>
		/// Gets the File path of this application.
		/// </summary>
		///  For example in OSX, the filepath is : /Users/xxx/AppData/xxx.app/Data/
		string BundleDataPath { get; }
        
        /// <summary>
        /// Gets the data path.
        /// For example in OSX, the filepath is : /Users/xxx/Library/Application Support/com.SOLDERA.AliensVsZombies/
        /// </summary>
        string DevicePersistentDataPath { get; }
    }
}
