/*
 * Adds two members to IWalletProvider: MutableWallet, of the concrete Wallet type, and
 * ApplyWallet, which takes a Wallet.
 */
using System;


using UnityEngine;

using Com.NordeVo.Core.Event;
using Com.NordeVo.Utility;

namespace Shop
{
	public interface IWalletManager : IDisposable, IEventDispatcher, IShopDataProvider, IStarterPackDataProvider, IWalletProvider
	{
		Wallet MutableWallet
		{
			get;
		}

		void ApplyWallet(Wallet wallet);
	}
}
