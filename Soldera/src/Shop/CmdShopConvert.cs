namespace Shop
{
	using System;
	using System.Collections.Generic;
	using Com.NordeVo.Core.Controller;
	using Com.NordeVo.Core.Event;
	using Conversion;

	/// <summary>
	/// Convert currency(sc) from another currency(second).
	/// </summary>
	public class CmdShopConvert : BasicController
	{
		/// <summary>
		/// The conversion data provider.
		/// </summary>
		private IConversionDataProvider _conversionDataProvider;

		/// <summary>
		/// The converter of time to fuel of pack of tasks.
		/// </summary>
		private SOLDERA.Map.Utils.LinearConverter _timeToFuelTasksList;

		/// <summary>
		/// The converter of time to fuel of a task.
		/// </summary>
		private SOLDERA.Map.Utils.LinearConverter _timeToFuelTaskTimed;

		/// <summary>
		/// The converter of time to fuel of scout.
		/// </summary>
		private SOLDERA.Map.Utils.LinearConverter _timeToFuelScout;

		/// <summary>
		/// The converter of time to fuel of the troop transport.
		/// </summary>
		private SOLDERA.Map.Utils.LinearConverter _timeToFuelTransport;

		/// <summary>
		/// The converter of time to fuel of the vehicle upgrade.
		/// </summary>
		private SOLDERA.Map.Utils.LinearConverter _timeToFuelVehicleUpgrade;

		/// <summary>
		/// The converter of time to fuel of the troop upgrade.
		/// </summary>
		private SOLDERA.Map.Utils.LinearConverter _timeToFuelTroopUpgrade;

        /// <summary>
        /// The converter of time to fuel of the building upgrade
        /// </summary>
        private SOLDERA.Map.Utils.LinearConverter _timeToFuelBuildingUpgrade;

		/// <summary>
		/// The default converter.
		/// </summary>
		private SOLDERA.Map.Utils.LinearConverter _defaultConverter;

		/// <summary>
		/// All data are ready.
		/// </summary>
		public CmdShopConvert(IConversionDataProvider conversionDataProvider)
		{
			// The provider must expose IEventDispatcher, since the constructor casts to it to
			// subscribe; a change event always rebuilds every converter.
			_conversionDataProvider = conversionDataProvider;

			((IEventDispatcher)_conversionDataProvider).AddEventListener("EVT_CHANGE", _buildConverters);

			// If data is already loaded the converters are built now; otherwise building waits for
			// the ready event, and until then the converter fields stay null.
			if (_conversionDataProvider.IsReady)
			{
				_buildConverters();
			}
			else
			{
				((IEventDispatcher)_conversionDataProvider).AddEventListener("EVT_READY_FOR_GAME_INIT", _buildConverters);
			}
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			if (data == null)
			{
				return;
			}

			if (!(data is ShopConversionEvent))
			{
				return;
			}

			// Each event type picks its own converter; unknown types leave the event untouched, so
			// TransactionItem keeps whatever value it held before.
			switch (eventType)
			{
				case "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TASKS_LIST":
					_convertSecondsToSC(data as ShopConversionEvent, _timeToFuelTasksList);
					break;
				case "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TASK_TIMED":
					_convertSecondsToSC(data as ShopConversionEvent, _timeToFuelTaskTimed);
					break;
				case "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_SCOUT":
					_convertSecondsToSC(data as ShopConversionEvent, _timeToFuelScout);
					break;
				case "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TROOP_TRANSPORT":
					_convertSecondsToSC(data as ShopConversionEvent, _timeToFuelTransport);
					break;
				case "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_VEHICLE_UPGRADE":
					_convertSecondsToSC(data as ShopConversionEvent, _timeToFuelVehicleUpgrade);
					break;
				case "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_BUILDING_UPGRADE":
					_convertSecondsToSC(data as ShopConversionEvent, _timeToFuelBuildingUpgrade);
					break;
				case "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TROOP_UPGRADE":
					_convertSecondsToSC(data as ShopConversionEvent, _timeToFuelTroopUpgrade);
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Convert the seconds to sc by local converter tables.
		/// </summary>
		/// <param name='evt'>
		/// Conversion event.
		/// </param>
		/// <param name='converter'>
		/// The converter.
		/// </param>
		private void _convertSecondsToSC(ShopConversionEvent evt, SOLDERA.Map.Utils.LinearConverter converter)
		{
			float totalSeconds = evt.DurationInSeconds;
			// Interpolates the cost from the table keys; with the default table, 4.4 seconds gives
			// 4.4, which rounds to 4.
			float totalSCFloat = converter.getValue(totalSeconds);

			// Math.Round uses banker's rounding, so 2.5 becomes 2 and 3.5 becomes 4.
			int totalSCInt = Convert.ToInt32(Math.Round(totalSCFloat));

			// A conversion never costs less than 1, even for a zero or negative duration.
			totalSCInt = Math.Max(1, totalSCInt);

			if (evt.TransactionItem != null)
			{
				evt.TransactionItem.CurrencyType = CurrencyType.STRONG_CURRENCY;
				// Stored as a negative amount because it is a debit from the wallet.
				evt.TransactionItem.Value = -totalSCInt;
			}
		}

		/// <summary>
		/// All data are ready: 
		/// </summary>
		private void _buildConverters()
		{
			// Clears the old converters first so a rebuild from the change event never mixes old
			// and new tables.
			_releaseConverters();

			// Fallback table mapping seconds one to one onto currency, used for any category whose
			// table has fewer than two points.
			_defaultConverter = new SOLDERA.Map.Utils.LinearConverter();

			_defaultConverter.SetKey(0, 0);
			_defaultConverter.SetKey(10, 10);

			_defaultConverter.ApplyChanges();

			_timeToFuelTasksList = new SOLDERA.Map.Utils.LinearConverter();

			// A failed init leaves a half-filled converter; it is dropped and replaced by the
			// shared default, so several fields may point at the same instance.
			if (!_initConverter(_conversionDataProvider.GetTasksListDurationSeconds(), _conversionDataProvider.GetTasksListStrongCurrency(), _timeToFuelTasksList))
			{
				_timeToFuelTasksList = _defaultConverter;
			}

			_timeToFuelTaskTimed = new SOLDERA.Map.Utils.LinearConverter();

			if (!_initConverter(_conversionDataProvider.GetTaskTimedDurationSeconds(), _conversionDataProvider.GetTaskTimedStrongCurrency(), _timeToFuelTaskTimed))
			{
				_timeToFuelTaskTimed = _defaultConverter;
			}

			_timeToFuelScout = new SOLDERA.Map.Utils.LinearConverter();

			if (!_initConverter(_conversionDataProvider.GetScoutDurationSeconds(), _conversionDataProvider.GetScoutStrongCurrency(), _timeToFuelScout))
			{
				_timeToFuelScout = _defaultConverter;
			}

			_timeToFuelTransport = new SOLDERA.Map.Utils.LinearConverter();

			if (!_initConverter(_conversionDataProvider.GetTroopTransportDurationSeconds(), _conversionDataProvider.GetTroopTransportStrongCurrency(), _timeToFuelTransport))
			{
				_timeToFuelTransport = _defaultConverter;
			}

			_timeToFuelVehicleUpgrade = new SOLDERA.Map.Utils.LinearConverter();

			if (!_initConverter(_conversionDataProvider.GetVehicleUpgradeDurationSeconds(), _conversionDataProvider.GetVehicleUpgradeStrongCurrency(), _timeToFuelVehicleUpgrade))
			{
				_timeToFuelVehicleUpgrade = _defaultConverter;
			}

			_timeToFuelTroopUpgrade = new SOLDERA.Map.Utils.LinearConverter();

			if (!_initConverter(_conversionDataProvider.GetTroopUpgradeDurationSeconds(), _conversionDataProvider.GetTroopUpgradeStrongCurrency(), _timeToFuelTroopUpgrade))
			{
				_timeToFuelTroopUpgrade = _defaultConverter;
			}

			_timeToFuelBuildingUpgrade = new SOLDERA.Map.Utils.LinearConverter();
			if (!_initConverter(_conversionDataProvider.GetBuildingUpgradeDurationSeconds(), _conversionDataProvider.GetBuildingUpgradeStrongCurrency(), _timeToFuelBuildingUpgrade))
			{
				_timeToFuelBuildingUpgrade = _defaultConverter;
			}
		}

		/// <summary>
		/// Initialize a converter by converter table keys and values
		/// </summary>
		/// <param name='keys'>
		/// Keys.
		/// </param>
		/// <param name='values'>
		/// Values.
		/// </param>
		/// <param name='converter'>
		/// The converter.
		/// </param>
		private bool _initConverter(IEnumerator<int> keys, IEnumerator<int> values, SOLDERA.Map.Utils.LinearConverter converter)
		{
			var valCounter = 0;

			// Stops at the shorter sequence, so surplus keys or values are ignored. The
			// enumerators are consumed and cannot be read again.
			while (keys.MoveNext() && values.MoveNext())
			{
				converter.SetKey(keys.Current, values.Current);
				valCounter++;
			}

			// Two points are needed to define a line; a table with zero or one point is rejected
			// and ApplyChanges is not called.
			if (valCounter > 1)
			{
				converter.ApplyChanges();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Release the converters.
		/// </summary>
		private void _releaseConverters()
		{
			// The tasks-list converter is always set when the converters are built, so null here
			// means nothing was built yet.
			if (null == _timeToFuelTasksList)
			{
				// Nothing to do
				return;
			}

			_timeToFuelTasksList = null;
			_timeToFuelTaskTimed = null;
			_timeToFuelScout = null;
			_timeToFuelTransport = null;
			_timeToFuelVehicleUpgrade = null;
			_timeToFuelTroopUpgrade = null;
			_timeToFuelBuildingUpgrade = null;
			_defaultConverter = null;
		}

		/// <see cref="Com.NordeVo.Core.Event.IEventHandler.Dispose"/>
		public override void Dispose()
		{
			// Removes both listeners so a late ready or change event cannot rebuild converters on
			// a disposed command.
			if (_conversionDataProvider != null)
			{
				((IEventDispatcher)_conversionDataProvider).RemoveEventListener("EVT_READY_FOR_GAME_INIT", _buildConverters);
				((IEventDispatcher)_conversionDataProvider).RemoveEventListener("EVT_CHANGE", _buildConverters);

				_conversionDataProvider = null;
			}

			_releaseConverters();
			base.Dispose();
		}
	}
}
