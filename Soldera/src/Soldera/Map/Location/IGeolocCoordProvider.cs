/*
 * Read-only longitude and latitude as doubles.
 */
namespace SOLDERA.Map.Location
{
	public interface IGeolocCoordProvider
	{
		double Longitude { get; }
		double Latitude { get; }

	}
}
