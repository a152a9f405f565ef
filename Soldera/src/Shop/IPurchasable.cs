using System;

namespace Shop
{
    public interface IPurchasable
    {
        /// <summary>
        /// Price is considered as a Cost per item
        /// </summary>
        /// <value>The price.</value>
        Transaction Price { get; }
        String PurchasableName { get; }
    }
}
