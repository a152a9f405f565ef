/*
 * A lazily created shared instance with no state of its own; ReleaseInstance drops it, so
 * GetInstance creates a new one.
 */
using UnityEngine;

public class DeviceUtility
{
	//Singleton
	//
	public DeviceUtility() {}
	
	private static DeviceUtility instance = null;
	
	public static DeviceUtility GetInstance()
	{
		if (instance == null) {
			instance = new DeviceUtility();
		}
		
		return instance;
	}

	public static void ReleaseInstance()
	{
				instance = null;
	}
}
