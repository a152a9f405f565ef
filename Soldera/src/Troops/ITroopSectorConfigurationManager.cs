/*
 * Sector version of the territory configuration manager, built around a single slot instead of
 * many. The setup can be cancelled or confirmed, and the manager gives attack scheduling, shield
 * state with countdowns, and a readiness flag. It compares my faction's soldier total and its
 * average attack, defense and speed.
 */
using System;

using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using SOLDERA.Timer;
using Shop;

namespace Troops
{
	public interface ITroopSectorConfigurationManager : IDisposable, IEventDispatcher, IShopDataProvider, IStarterPackDataProvider, IWalletProvider, ITroopDataProvider, IZombieDataProvider, ITroopInventoryProvider
	{
		ISector Sector { get; }
		void CancelConfiguration();
		void ConfirmConfiguration(ITroopConfigurationListener confirmListener);

		Boolean IsAttackScheduled { get; }
		Countdown NextAttackCountdown { get; }
		Boolean HasShield { get; }
		Countdown ShieldCountdown { get; }
        ITroopConfigSlot Slot { get;}

		ITroopConfigPropComparator MyFactionTotalSoldiers{ get; }
		ITroopConfigPropComparator MyFactionAverageAttack{ get; }
		ITroopConfigPropComparator MyFactionAverageDefense{ get; }
		ITroopConfigPropComparator MyFactionAverageSpeed{ get; }

		Boolean IsReady { get; }
	}
}
