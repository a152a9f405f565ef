/*
 * Holds a fixed version string and build number behind one lazily created shared instance;
 * ReleaseInstance drops it, so the next GetInstance call builds a fresh one.
 */
using UnityEngine;

public class ApplicationUtility
{
	private int build = 1;
	private string version = "1.0.0";

	private static ApplicationUtility instance = null;

	public ApplicationUtility()
	{
	}
	
	public static ApplicationUtility	GetInstance()
	{
		if (instance == null)
		{
			instance = new ApplicationUtility();
		}
		
		return instance;
	}
	
	public static void ReleaseInstance()
	{
		instance = null;
	}

	public string GetVersion()
	{
		return this.version;
	}
	
	public int GetBuild()
	{
		return this.build;
	}
}
