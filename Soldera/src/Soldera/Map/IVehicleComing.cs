/*
 * Map data for a vehicle, with its from and to tile coordinates.
 */
using Utils = SOLDERA.Map.Utils;
using HQ;

namespace SOLDERA.Map
{
	public interface IVehicleComing : IMapData
	{
		Utils.ITileCoordQr CoordFrom { get; }
		Utils.ITileCoordQr CoordTo { get; }
		IVehicleOwned Vehicle { get; }
	}
}
