/*
 * Refills a weak-currency wallet item by starting an in-game purchase priced at the item's refill
 * cost, with this command acting as the purchase listener. A WalletEvent for an unlocked,
 * refillable item other than strong currency starts the purchase. When OnPurchaseResult reports
 * success, a transaction adds the item's missing amount through the shop manager. A _currencyType
 * other than NONE acts as a busy flag, allowing only one refill in flight at a time.
 */
namespace Shop
{
	using System.Collections.Generic;
	using Com.NordeVo.Core.Controller;
	using Com.NordeVo.Core.Event;

	/// <summary>
	/// Try to refill the target with the purchase.
	/// </summary>
	public class CmdShopRefillWalletItem : BasicController, IPurchaseListener
	{
		/// <summary>
		/// The local shop manager.
		/// </summary>
		private ShopManager _mShop;

		/// <summary>
		/// The type of the currency to refill.
		/// </summary>
		private CurrencyType _currencyType;

		/// <summary>
		/// The refillable.
		/// </summary>
		private RefillPurchasable _purchasable = new RefillPurchasable();
        
		/// <summary>
		/// ALl data are ready.
		/// </summary>
		/// <param name='mShop'>
		/// Shop manager.
		/// </param>
		public CmdShopRefillWalletItem(ShopManager mShop)
		{
			_mShop = mShop;
		}
        
		public override void HandleEvent(string eventType, IEventData data)
		{
			// A refill is already waiting for its purchase result, so further requests are ignored
			// until it completes.
			if (CurrencyType.NONE != _currencyType)
			{
				return;
			}

			if (null == _mShop)
			{
				return;
			}

			if (!(data is WalletEvent))
			{
				return;
			}

			WalletEvent evt = data as WalletEvent;
			CurrencyType currencyType = evt.CurrencyType;

			// Strong currency is never refilled by this command.
			if (CurrencyType.NONE == currencyType || CurrencyType.STRONG_CURRENCY == currencyType)
			{
				return;
			}

			WalletItem targetItem = _mShop.MutableWallet.GetMutableItem(currencyType);

			if (targetItem.IsLocked)
			{
				return;
			}

			if (!targetItem.IsRefillable)
			{
				return;
			}

			// Set before the purchase starts, so that a result delivered during
			// StartInGamePurchase still finds the currency to refill.
			_currencyType = currencyType;
			_purchasable.Price = targetItem.PriceToRefill.Clone();

			_mShop.StartInGamePurchase(_purchasable, this);
		}
        
		/// <see cref="Com.NordeVo.Core.Event.IPurchaseListener.OnPurchaseResult"/>
		public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
		{
			// Read and reset before any check, so that every result, including failure or
			// cancellation, frees the command for the next refill.
			CurrencyType currencyTypeToRefill = _currencyType;
			_currencyType = CurrencyType.NONE;
		    
			if (null == _mShop || CurrencyType.NONE == currencyTypeToRefill)
			{
				return;
			}

			if (TransactionResult.SUCCESS == state)
			{
				// The amount to add is read when the result arrives, not when the request was
				// made.
				WalletItem targetItem = _mShop.MutableWallet.GetMutableItem(currencyTypeToRefill);

				Transaction refillPurchase = new Transaction(new List<TransactionItem>() {new TransactionItem(currencyTypeToRefill, targetItem.MissingAmountToRefill)});

				_mShop.ExecuteTransactionAndGetRemainder(refillPurchase, true, false, null);
			}
		}
        
		/// <see cref="Com.NordeVo.Core.Event.IEventHandler.Dispose"/>
		public override void Dispose()
		{
			_mShop = null;
			_purchasable = null;
			_currencyType = CurrencyType.NONE;

			base.Dispose();
		}

		/// <summary>
		/// Refill Purchasable.
		/// </summary>
		private class RefillPurchasable : IPurchasable
		{
			/// <summary>
			/// A minimal purchasable holding only a price and a name. Only Price is assigned in
			/// this code.
			/// </summary>
			private Transaction price;
			private string purchasableName;

			public Transaction Price
			{
				set
				{
					price = value;
				}
				get
				{
					return price;
				}
			}

			public string PurchasableName
			{
				set
				{
					purchasableName = value;
				}
				get
				{
					return purchasableName;
				}
			}
		}
	}
}
