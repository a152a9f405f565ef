/*
 * Holds wallet items, listed or looked up by currency type, and dispatches events.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;

namespace Shop
{

    public interface IWallet : IDisposable, IEventDispatcher
    {
        List<IWalletItem> Items { get; }

        IWalletItem GetItem(CurrencyType currencyType);
    }
}
