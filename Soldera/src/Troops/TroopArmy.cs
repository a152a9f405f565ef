namespace Troops
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;

	//http://msdn.microsoft.com/en-us/library/ff926074.aspx
	using Fight;

	using Com.NordeVo.Calls;
	using Dto = Com.NordeVo.Calls.Dto;
	using Shop;
	using System;

	/// <summary>
	/// Troop army. Contains :<br />
	/// - various TroopUnit's (with their type, number, and level).
	/// </summary>
	public class TroopArmy : IDisposable, ITroopArmy
	{
		/// <summary>
		/// The Army units, as an array.
		/// </summary>
		private List<ITroopUnit> _aIUnits;
		/// <summary>
		/// The Army units, as a dictionary.
		/// </summary>
		private Dictionary<TroopType, ITroopUnit> _dIUnits;

		/// <summary>
		/// Initializes a new instance of the <see cref="Troops.TroopArmy"/> class.
		/// </summary>
		/// <param name="units">The units to insert in this army.</param>
		public TroopArmy(params TroopUnit[] units) : this()
		{
			for (int i=0; i<units.Length; i++)
			{
				// Same rule as the other constructors and Merge: duplicates of a type are skipped
				// silently, and the earlier unit stays.
				if (_dIUnits.ContainsKey(units[i].TroopType))
				{
					continue;
				}
				_aIUnits.Add(units[i]);
				_dIUnits.Add(units[i].TroopType, units[i]);
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Troops.TroopArmy"/> class.
		/// </summary>
		/// <param name="units">The units to insert in this army.</param>
		public TroopArmy(List<TroopUnit> units) : this()
		{
			for (int i=0; i<units.Count; i++)
			{
				if (_dIUnits.ContainsKey(units[i].TroopType))
				{
					continue;
				}
				_aIUnits.Add(units[i]);
				_dIUnits.Add(units[i].TroopType, units[i]);
			}
		}

		/// <summary>
		/// Unit Count.
		/// </summary>
		int _unitsCount = -1;

		/// <summary>
		/// Initializes a new instance of the <see cref="Troops.TroopArmy"/> class.
		/// </summary>
		private TroopArmy()
		{
			_aIUnits = new List<ITroopUnit>();
			_dIUnits = new Dictionary<TroopType, ITroopUnit>();
		}

		/// <summary>
		/// Parses a DTO into a troop army.
		/// </summary>
		/// <returns>The DTO to troop army.</returns>
		/// <param name="dto">DTO to use.</param>
		/// <param name="logicProvider">Item providing the coefficients for teh stats.</param>
		public static TroopArmy FromDto(Dto.TroopArmy dto, ITroopLogicProvider logicProvider)
		{
			if (dto == null)
			{
				return null;
			}
			TroopArmy res = new TroopArmy();
			// A null units list counts as zero, so a DTO with no units gives an empty army, not
			// null.
			int nbrUnits = dto.units == null ? 0 : dto.units.Count;
			int i;
			TroopUnit unit;
			Dto.TroopUnit dtoUnit;
			// Starts true only with a provider, so a null provider never reaches UseGlobalLevel
			// below.
			bool allUseGlobal = null != logicProvider;
			for (i=0 ; i<nbrUnits ; i++)
			{
				dtoUnit = dto.units[i];
				unit = new TroopUnit(TroopTypeUtility.FromDto(dtoUnit.type), dtoUnit.count, dtoUnit.level, logicProvider);
				// The first unit of a type wins. Later DTO entries of the same type are dropped,
				// not added together, so the list and dictionary keep one unit per type.
				if (res._dIUnits.ContainsKey(unit.TroopType))
				{
					continue;
				}
				res._aIUnits.Add(unit);
				res._dIUnits.Add(unit.TroopType, unit);
				if (!unit.IsUsingGlobalLevel) { allUseGlobal = false; }
			}
			// UseGlobalLevel runs only when a provider was given and every parsed unit reports
			// IsUsingGlobalLevel. An empty DTO leaves the flag true, so it still runs, over no
			// units.
			if (allUseGlobal) { res.UseGlobalLevel(logicProvider); }
			return res;
		}

		/// <summary>
		/// Converts this army to a DTO.
		/// </summary>
		/// <returns>A newly created DTO.</returns>
		/// <param name="forceZeroLevel">Whether to force the level to be 0.</param>
		public Dto.TroopArmy ToDto(bool forceZeroLevel)
		{
			Dto.TroopArmy dto = new Dto.TroopArmy();
			dto.units = new List<Dto.TroopUnit>();
			// An army with no units still yields a DTO with an empty, non-null units list.
			if (_aIUnits != null && _aIUnits.Count > 0)
			{
				int nbrUnits = _aIUnits.Count;
				for (int i=0 ; i<nbrUnits ; i++)
				{
					// Each unit is cast to TroopUnit. A unit of another ITroopUnit type here
					// throws InvalidCastException.
					dto.units.Add(((TroopUnit)_aIUnits[i]).ToDto(forceZeroLevel));
				}
			}
			return dto;
		}

		/// <summary>
		/// Uses the Global Level (of the game) for each unit.
		/// </summary>
		/// <param name="logicProvider">Provider providing the global level.</param>
		/// <param name="useIfProvider">Whether to actually use it if logicProvider is provided (BTW if there is a logicProvider, the value of this parameter is not used). If false, the logicLevel is forced to -1, overriding the setMinusOneIfDontUse value.</param>
		/// <param name="setMinusOneIfDontUse">Whether to set the unit's logic level to -1 if logicProvider is null : still skips if useIfProvider=false.</param>
		public void UseGlobalLevel(ITroopLogicProvider logicProvider, bool useIfProvider=true, bool setMinusOneIfDontUse=true)
		{
			int nbrUnits = _aIUnits.Count;
			for (int i=0 ; i<nbrUnits ; i++)
			{
				((TroopUnit)_aIUnits[i]).UseGlobalLevel(logicProvider, useIfProvider, setMinusOneIfDontUse);
			}
		}

		/// <summary>
		/// Merge this army with the given one.
		/// </summary>
		/// <param name="i_toMerge">The other army to merge. Can be null.</param>
		public TroopArmy Merge(TroopArmy i_toMerge)
		{
			if (i_toMerge == null)
			{
				// A null argument returns null, not this army, so chained calls must check the
				// result.
				return null;
			}
			for (int i = 0; i < i_toMerge._aIUnits.Count; i++)
			{
				// Types this army already holds keep their own unit, and counts are not summed.
				// Units from the other army are shared by reference, not copied.
				if (_dIUnits.ContainsKey (i_toMerge._aIUnits [i].TroopType))
				{
					continue;
				}
				_aIUnits.Add (i_toMerge._aIUnits [i]);
				_dIUnits.Add (i_toMerge._aIUnits [i].TroopType, i_toMerge._aIUnits [i]);
			}
			// Clears both caches so UnitsCount and GetUnitsAsList rebuild from the grown list. Any
			// other change to _aIUnits must reset them the same way, or callers see the old count
			// and list.
			_unitsCount = -1;
			_aIUnitsCopy = null;
			return this;
		}

		/// <summary>
		/// Gets the unit of the given type.
		/// </summary>
		/// <returns>The unit, null if an error occured or if the unit isn't there.</returns>
		/// <param name="troopType">The requested troop type.</param>
		public ITroopUnit GetUnit(TroopType troopType)
		{
			ITroopUnit res = null;
			_dIUnits.TryGetValue(troopType, out res);
			return res;
		}

		/// <summary>
		/// Gets the unit at the given index.
		/// </summary>
		/// <returns>The unit, null if an error occured or if the unit isn't there.</returns>
		/// <param name="index">The index considered.</param>
		public ITroopUnit GetUnitAt(int index)
		{
			// The bound uses the cached UnitsCount. It matches _aIUnits only while every change to
			// the list resets _unitsCount.
			if (_aIUnits == null || index < 0 || index >= UnitsCount)
			{
				return null;
			}
			return _aIUnits[index];
		}

		/// <summary>
		/// Gets all the units.
		/// </summary>
		/// <returns>The units enumerator.</returns>
		public IEnumerator<ITroopUnit> GetUnits()
		{
			if (_aIUnits == null)
			{
				return null;
			}
			return _aIUnits.GetEnumerator();
		}

		/// <summary>
		/// The cache for GetUnitsAsList.
		/// </summary>
		[NonSerialized]
		private List<ITroopUnit> _aIUnitsCopy; 

		/// <summary>
		/// Gets all the units as a list.
		/// </summary>
		/// <returns>All the units as a list.</returns>
		public List<ITroopUnit> GetUnitsAsList()
		{
			// Returns the cached list, and the same instance is handed to every caller until
			// AddUnit or Merge clears it. Changes a caller makes to it persist in the cache
			// without reaching the army.
			if (_aIUnitsCopy != null)
			{
				return _aIUnitsCopy;
			}
			if (_aIUnits == null)
			{
				return null;
			}
			// A separate list, so changes to it leave _aIUnits and _dIUnits unchanged.
			_aIUnitsCopy = new List<ITroopUnit>(_aIUnits);
			return _aIUnitsCopy;
		}

		/// <summary>
		/// Gets the units count.
		/// </summary>
		/// <value>The units count.</value>
		public int UnitsCount
		{
			get
			{
				// -1 marks the count as not computed. Since a real count is never negative, any
				// value of 0 or more is served from the cache.
				if (_unitsCount >= 0)
				{
					return _unitsCount;
				}
				if (_aIUnits != null)
				{
					_unitsCount = _aIUnits.Count;
				}
				return _unitsCount;
			}
		}

		/// <summary>
		/// Adds the given unit to the army. You can't add 2 units of the same type to an army.
		/// </summary>
		/// <param name="unit">Unit to add.</param>
		public void AddUnit(TroopUnit unit)
		{
			// TroopType.None is never stored, so GetUnit(None) finds no unit from this path.
			if (unit == null || unit.TroopType == TroopType.NONE)
			{
				return;
			}
			// Keeps the invariant of one unit per type. Without this check, Dictionary.Add would
			// throw on the duplicate key.
			if (GetUnit(unit.TroopType) != null)
			{
				Debug.LogError("Trying to add a new unit in a troop already containing this type of troop!");
				return;
			}
			_aIUnits.Add(unit);
			_dIUnits.Add(unit.TroopType, unit);
			_unitsCount = -1;
			_aIUnitsCopy = null;
		}

		/// <summary>
		/// Gets the total soldiers.
		/// </summary>
		/// <value>The total soldiers.</value>
		public int TotalSoldiers
		{
			get
			{
				int nbrUnits = _aIUnits.Count;
				int i;
				int res = 0;
				for (i=0 ; i<nbrUnits ; i++)
				{
					res += _aIUnits[i].SoldiersCount;
				}
				return res;
			}
		}

		/// <summary>
		/// Gets the total influence points of this army.
		/// </summary>
		/// <value>The total influence points.</value>
		public int TotalInfluencePoints
		{
			get
			{
				int nbrUnits = _aIUnits.Count;
				int i;
				int res = 0;
				for (i=0 ; i<nbrUnits ; i++)
				{
					res += _aIUnits[i].TotalInfluencePoints;
				}
				return res;
			}
		}

		/// <summary>
		/// Gets the total production of this army up to given hourly production.
		/// </summary>
		/// <value>The total production.</value>
		public Transaction TotalProduction
		{
			get
			{
				int nbrUnits = _aIUnits.Count;
				int i;
				// Starts from a clone so Add never works on the shared ZERO instance. Each Add
				// result replaces res.
				Transaction res = Transaction.ZERO.Clone();
				for (i=0 ; i<nbrUnits ; i++)
				{
					res = res.Add(_aIUnits[i].TotalProduction);
				}
				return res;
			}
		}
		
		/// <summary>
		/// Gets the total abilities of this army up to given level.
		/// </summary>
		/// <value>The total abilities.</value>
		public FightingAbilities TotalAbilities
		{
			get
			{
				int nbrUnits = _aIUnits.Count;
				int i;
				// Cloned for the same reason as the ZERO transaction, so the shared
				// FightingAbilities.ZERO stays unchanged.
				FightingAbilities res = FightingAbilities.ZERO.Clone();
				for (i=0 ; i<nbrUnits ; i++)
				{
					res = res.Add(_aIUnits[i].TotalAbilities);
				}
				return res;
			}
		}

		/// <summary> 
		/// Gets the total price of this army up to given level. Includes only the units with non-special troopType.
		/// </summary>
		/// <value>The total price.</value>
		public Transaction TotalPrice
		{
			get
			{
				int nbrUnits = _aIUnits.Count;
				int i;
				Transaction res = Transaction.ZERO.Clone();
				for (i=0 ; i<nbrUnits ; i++)
				{
					res = res.Add(_aIUnits[i].TotalPrice);
				}
				return res;
			}
		}

		/// <summary>
		/// Implements IDisposable.Dispose.
		/// Does nothing.
		/// </summary>
		public void Dispose()
		{
			// Nothing
		}
	}
}
