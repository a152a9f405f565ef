/*
 * Exposes the wallet as an IWallet, alongside shop and starter pack data.
 */
using System;


using Com.NordeVo.Core.Event;

namespace Shop
{
	public interface IWalletProvider : IDisposable, IEventDispatcher, IShopDataProvider, IStarterPackDataProvider
	{
		IWallet Wallet
		{
			get;
		}
	}
}
