/*
 * Vehicle categories; NONE is the zero value.
 */
namespace HQ
{
	public enum VehicleCategType
	{
		NONE,
		FIGHT,
		RESOURCE,
		UTILITY
	}
}
