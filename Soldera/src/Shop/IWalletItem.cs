/*
 * One currency balance with its maximum, lock flag and description. It also gives refill data: the
 * missing amount and the refill price as a Transaction.
 */
using System;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Utility;

namespace Shop
{
    public interface IWalletItem : IDisposable, IEventDispatcher
    {
        int Amount { get; }
        int MaxAmount { get; }

        bool IsLocked { get; }

        CurrencyType CurrencyType { get; }
        Description CurrencyDescription { get; }

        bool IsRefillable { get; }
        int MissingAmountToRefill{ get; }
        Transaction PriceToRefill { get; }
    }
}
