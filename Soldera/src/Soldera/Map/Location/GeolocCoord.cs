using System;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Protobuf;
using UnityEngine;

namespace SOLDERA.Map.Location {
	
	/// <summary>
	/// A pool of reusable geographic coordinates.
	/// </summary>
	public static class GeolocCoordProviderPool
	{
		/// <summary>
		/// Shared pool of coordinates, reused instead of allocated for each update.
		/// </summary>
		private static Soldera.Utils.ManagedPool<GeolocCoord> _pool = new Soldera.Utils.ManagedPool<GeolocCoord>();

		public static GeolocCoord GetPooledGeolocCoordProvider() {
			return _pool.GetItem();
		}
		
		/// <summary>
		/// Null is ignored, so callers may pass the result of a failed update.
		/// </summary>
		public static void ReleasePooledGeolocCoordProvider(GeolocCoord provider) {
			if(provider == null) return;
			_pool.ResetItem(provider);
		}
	}

	/// <summary>
	/// A reference of a geographic coordinate in the real world that delegates his contents to a dto object.
	/// </summary>
	public class GeolocCoord : IDisposable, Soldera.Utils.IPoolable, IGeolocCoordProvider
	{
		
		private double _longitude;
		private double _latitude;
		
		private GeoCoord _dto;

		// Pooled obj must implement an empty constructor
		public GeolocCoord() {}
		
		
		/// <summary>
		/// Builds a new GeolocCoord with the given dto contents. No precopy of dto data.
		/// </summary>
		/// <param name="dto">Dto object from which to build the new provider.</param>
		public static GeolocCoord FromDto(GeoCoord dto)
		{
			if(dto == null) return null;
			return new GeolocCoord().UpdateWithDto(dto);
		}
		
		#region IGeolocCoordProvider implementation
		
		public double Longitude
		{
			get {
				return _longitude;
			}
		}
		
		public double Latitude
		{
			get {
				return _latitude;
			}
		}
		
		public GeolocCoord UpdateWithDto(GeoCoord dto)
		{
      if (dto == null) {
				// Sends this instance back to the pool; callers must stop using it once null is
				// returned.
				GeolocCoordProviderPool.ReleasePooledGeolocCoordProvider(this);
        return null;
      }
			
			this._longitude = dto.longitude;
			this._latitude = dto.latitude;
			
			return this;
		}
		
		/// <summary>
		/// Reuses one cached dto, so a later call overwrites values returned earlier.
		/// </summary>
		public GeoCoord ToDto()
		{
			if(_dto == null) _dto = new GeoCoord();
			
			_dto.latitude = _latitude;
			_dto.longitude = _longitude;
			
			return _dto;
		}
		
		#endregion
		
		#region IPoolable implementation
		
		/// <summary>
		/// Only the cached dto is cleared; the coordinates keep their last values until the next
		/// update.
		/// </summary>
		public void Reset ()
		{
			this._dto = null;
		}
		
		#endregion
		
		#region IDisposable implementation
		
		public void Dispose ()
		{
			this._dto = null;
		}
		
		#endregion
	}
}
