/*
 * Shop data, to be read once IsReady holds. It gives currency data as a list, as a type list, as a
 * count or per currency type, along with the in-app purchasable definitions.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;

namespace Shop
{
    public interface IShopDataProvider : IDisposable, IEventDispatcher, IStarterPackDataProvider
    {
        bool IsReady { get; }

        List<Currency> CurrenciesData { get; }
        List<CurrencyType> CurrenciesTypes { get; }
        int CurrenciesCount { get; }
        Currency GetCurrencyData(CurrencyType currencyType);

        List<IInAppPurchasableData> InAppPurchasablesData { get; }
    }
}
