/*
 * Pools and wraps faction search results. FactionSearchResultPool hands out and takes back
 * FactionSearchResult instances, and each instance mirrors a FactionDataSearchResult and its
 * country through getters that return defaults when no data is attached. UpdateWithData attaches
 * data and raises an update event, or releases the wrapper to the pool when given null. Reset,
 * which Dispose also runs, announces disposal and returns the data to FactionDataSearchResultPool.
 */
using Com.NordeVo.Core.Event;

namespace Faction
{
	public static class FactionSearchResultPool
	{
		private static Soldera.Utils.ManagedPool<FactionSearchResult> _pool = new Soldera.Utils.ManagedPool<FactionSearchResult>(-1);

		/// <summary>
		/// Takes an instance from the shared pool, and the caller must attach data with
		/// UpdateWithData.
		/// </summary>
		public static FactionSearchResult GetPooledFaction() { return _pool.GetItem(); }

		public static void ReleasePooledFaction(FactionSearchResult faction)
		{
			// A null argument is ignored, so callers can pass the result of a failed lookup.
			if (faction == null) return;
			
			_pool.ResetItem(faction);
		}
	}
	
	public class FactionSearchResult : EventDispatcher, IFactionSearchResult, Soldera.Utils.IPoolable
	{
		private FactionDataSearchResult _data;
		
		private Country _country;
		
//		===========================================================================================
		
		public FactionSearchResult UpdateWithData(FactionDataSearchResult data, Country country)
		{
			// A null record releases this wrapper and returns null, so callers should not use the
			// instance afterwards.
			if (data == null)
			{
				FactionSearchResultPool.ReleasePooledFaction(this);
				return null;
			}
			_data = data;
			
			_country = country;
			
//			dispatch update event
			DispatchEvent("EVT_FACTION_ON_UPDATE");
			
			return this;
		}

//		===========================================================================================

		public FactionDataSearchResult Data
		{
			get { return _data; }
		}
		
//		===========================================================================================
		
		public int BlazonId
		{
			get { return (_data == null) ? (-1) : _data.BlazonId; }
		}
		
		public string FactionTag
		{
			get { return (_data == null) ? null : _data.FactionTag; }
		}
		
		public int PrestigePoints
		{
			get { return (_data == null) ? 0 : _data.PrestigePoints; }
		}
		
		public string OriginCode
		{
			get { return (_data == null) ? null : _data.OriginCode; }
		}

		public int MembersCount
		{
			get { return (_data == null) ? 0 : _data.MembersCount; }
		}
		
		public FactionRecruitmentType RecruitmentType
		{
			// With no data, the result is the enum member whose value is 0.
			get { return (FactionRecruitmentType) ((_data == null) ? 0 : (int) _data.RecruitmentType); }
		}
		
		public int MaxMembersCount
		{
			get { return (_data == null) ? 0 : _data.MaxMembersCount; }
		}
	
		public string FactionName
		{
			get { return (_data == null) ? null : _data.FactionName; }
		}
		
		public bool DoIBelongToThisFaction
		{
			get { return (_data == null) ? false : _data.DoIBelongToThisFaction; }
		}
	
		public bool DoMyTerritoriesMatchThisFaction
		{
			get { return (_data == null) ? false : _data.DoMyTerritoriesMatchThisFaction; }
		}

		public Country FactionCountry
		{
			get { return _country; }
		}
		
//		===========================================================================================
		
		public void Reset()
		{
			// Listeners hear both will-dispose events before they are removed, and a disposed
			// instance skips this step.
			if (! _disposed)
			{
				DispatchEvent("EVT_WILL_DISPOSE");
				DispatchEvent("EVT_FACTION_WILL_DISPOSE");
				
				RemoveAllListeners();
			}
			
			_country = null;

			if (_data != null)
			{
				// The search record goes back to its own pool and the field is nulled, so a second
				// Reset does not release it twice.
				FactionDataSearchResultPool.ReleasePooledFaction(_data);
				_data = null;
			}
		}
		
//		===========================================================================================
		
		public override void Dispose()
		{
			// Reset runs before base.Dispose, so the events and the data release happen ahead of
			// the base teardown.
			Reset();
			
			base.Dispose();
		}
	}
}
