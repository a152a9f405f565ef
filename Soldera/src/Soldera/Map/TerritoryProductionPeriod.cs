/*
 * Describes one span of building production for a single currency: start and end timestamps, an
 * hourly rate item, and a fractional carry kept between 0 and 1. Instances come only from Create
 * and go back to a shared static pool through Dispose, so a disposed period must not be used
 * again.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

using SOLDERA.Map;
using SOLDERA.Map.Utils;
using SOLDERA.Timer;

using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;

using Shop;
using Fight;
using Troops;
using Users;

namespace SOLDERA.Map {
	public class TerritoryProductionPeriod : IDisposable {
		static List<TerritoryProductionPeriod> _pool;

		Shop.TransactionItem _totalProductionPerHour;

		double _remaining;

		long _startTimestamp = -1;
		/// <summary>
		/// long.MaxValue marks an open period; Territory closes it by setting the end to the next
		/// period's start.
		/// </summary>
		long _endTimestamp = long.MaxValue;

		private TerritoryProductionPeriod(){}

		public static TerritoryProductionPeriod Create(long startTimestamp, Shop.TransactionItem totalProductionPerHour, double remainingProd) {
			// Reuses the first pooled instance when one exists and sets every field, so a recycled
			// period carries nothing over.
			if(_pool == null) _pool = new List<TerritoryProductionPeriod>();
			TerritoryProductionPeriod tpp = null;
			if(_pool.Count > 0) {
				tpp = _pool[0];
				_pool.RemoveAt(0);
			} else {
				tpp = new TerritoryProductionPeriod();
			}

			tpp._endTimestamp = long.MaxValue;
			tpp._startTimestamp = startTimestamp;
			tpp._totalProductionPerHour = totalProductionPerHour;
			tpp.RemainingProd = remainingProd;

			return tpp;
		}

		public Shop.TransactionItem TotalProductionPerHour {
			get {
				return _totalProductionPerHour;
			}
		}

		public long StartTimestamp {
			get {
				return _startTimestamp;
			}
			set {
				_startTimestamp = value;
			}
		}

		public long EndTimestamp {
			get {
				return _endTimestamp;
			}
			set {
				_endTimestamp = value;
			}
		}

		public double RemainingProd {
			get {
				return _remaining;
			}
			set {
				// Out-of-range values are logged and then clamped: 1.3 is stored as 1, and -0.2 as
				// 0.
				if(value < 0 || value >= 1) {
					Debug.LogWarning("Remaining building production: invalid value! (" + value + ")");
				}

				_remaining = Math.Max(0, Math.Min(1, value));
			}
		}

		/// <summary>
		/// Returns this instance to the pool; the pool always exists by now, because the private
		/// constructor is reached only through Create.
		/// </summary>
		public void Dispose () {
			_endTimestamp = long.MaxValue;
			_startTimestamp = -1;
			_remaining = 0;
			_totalProductionPerHour = null;
			_pool.Add(this);
		}
	}
}
