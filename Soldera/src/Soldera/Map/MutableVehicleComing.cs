namespace SOLDERA.Map
{
    using global::HQ;
    using SOLDERA.Map.Utils;
    using Shop;

    /// <summary>
    /// Data structure representing a vehicle coming.<para/>
    /// Ne pas utilisé sur des listes.
    /// </summary>
    public class MutableVehicleComing : IMapData, IVehicleComing
    {
        /// <summary>
        /// Only the vehicle is set by the constructor. The coordinates and travel price stay null
        /// until assigned.
        /// </summary>
        private VehicleOwned  _vehicle;
        private ITileCoordQr  _coordFrom;
        private ITileCoordQr  _coordTo;
        private Transaction   _travelPrice;

        public MutableVehicleComing(VehicleOwned vehicle)
        {
            _vehicle = vehicle;
        }

        /// <summary>
        /// The vehicle.
        /// </summary>
        public IVehicleOwned    Vehicle
        {
            // Returns the same reference as MutableVehicle, so setting MutableVehicle changes what
            // Vehicle returns.
            get
            {
                return _vehicle;
            }
        }

        /// <summary>
        /// The vehicle.
        /// </summary>
        public VehicleOwned MutableVehicle
        {
            get
            {
                return _vehicle;
            }

            set
            {
                _vehicle = value;
            }
        }
        /// <summary>
        /// The coord from.
        /// </summary>
        public ITileCoordQr  CoordFrom
        {
            get
            {
                return _coordFrom;
            }

            // No check ties CoordFrom to CoordTo; either may be null or equal to the other.
            set
            {
                _coordFrom = value;
            }
        }

        /// <summary>
        /// The coord to.
        /// </summary>
        public ITileCoordQr  CoordTo
        {
            get
            {
                return _coordTo;
            }

            set
            {
                _coordTo = value;
            }
        }

        /// <summary>
        /// The travel price.
        /// </summary>
        public Transaction   TravelPrice
        {
            get
            {
                return _travelPrice;
            }

            set
            {
                _travelPrice = value;
            }
        }
    }
}
