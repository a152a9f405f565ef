/*
 * Tracks one currency balance: an amount, a maximum and a lock flag, with the amount and maximum
 * stored in obscured anti-cheat integers. Every setter ignores writes of the current value.
 * Otherwise it marks the cached refill price stale, stores the value and raises its own change
 * event. It raises a refillable event only when the item crosses between refillable and not
 * refillable. The refill price is computed lazily on read by converting the missing amount into a
 * strong-currency transaction through the transaction provider. An amount change fires an
 * instant-model event right away and a regular event either right away or after a one-shot delay
 * run on the coroutiner.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Com.NordeVo.Core.Event;

namespace Shop
{
    using Amount = System.Int32;
    
    public class WalletItem : EventDispatcher, IWalletItem
    {
        public Currency                         Currency;
        
        private ObscuredInt                     _amount;
        private ObscuredInt                     _maxAmount;
        private bool                            _isLocked;
        
        private Com.NordeVo.Coroutine.ICoroutiner    _coroutiner;
        
        /// <summary>
        /// One-shot delay in seconds for the next amount-change event. Both exits of the Amount
        /// setter reset it to 0.
        /// </summary>
        private ObscuredFloat                   _dispatchDelay      = 0;
        
        private ITransactionProvider            _transactionProvider;
        private bool                            _priceToRefillIsValid;
        /// <summary>
        /// Cached refill price, reused between recalculations. Only read through PriceToRefill,
        /// which recomputes it when a setter has marked it stale.
        /// </summary>
        private Transaction                     _priceToRefill;
        /// <summary>
        /// Holds the negated missing amount that is handed to the provider for conversion.
        /// </summary>
        private Transaction                     _priceToConvert;

        public WalletItem(Com.NordeVo.Coroutine.ICoroutiner coroutiner, ITransactionProvider transactionProvider)
        {
            _coroutiner = coroutiner;
            _transactionProvider = transactionProvider;
        }

        /// <summary>
        /// Re-randomizes the encryption keys of the three obscured fields without changing their
        /// values. Wallet calls this on every item lookup.
        /// </summary>
        public void UpdateCryptoKey()
        {
            _amount.RandomizeCryptoKey();
            _maxAmount.RandomizeCryptoKey();
            _dispatchDelay.RandomizeCryptoKey();
        }

        /// <summary>
        /// The clone receives the same coroutiner, provider, Currency and transaction object
        /// references as this item, so recalculating on either item writes into the same
        /// _priceToConvert. Event listeners and any pending dispatch delay are not copied.
        /// </summary>
        public WalletItem    Clone()
        {
            return new WalletItem(_coroutiner, _transactionProvider)
            {
                _amount     = _amount,
                _maxAmount  = _maxAmount,
                _isLocked   = _isLocked,

                Currency    = this.Currency,
                
                _priceToRefillIsValid = _priceToRefillIsValid,
                _priceToRefill = _priceToRefill,
                _priceToConvert = _priceToConvert
            };
        }

        public override string ToString()
        {
            return base.ToString() + "[" + CurrencyType + ":" + Amount + "]";
        }

        /// <summary>
        /// Affects only the next real amount change. Setting Amount to its current value clears it
        /// without dispatching anything.
        /// </summary>
        public void SetDispatchDelayForNextAmountChange(float delaySeconds)
        {
            _dispatchDelay = delaySeconds;
        }
        
        //  -------------------------------------------------
        //	Public getter/setters
        //	-------------------------------------------------
        
        public bool                     IsRefillable { get { return MissingAmountToRefill > 0; } }
        /// <summary>
        /// A locked item reports 0 missing, so it is never refillable. Example: max 100 and amount
        /// 70 give 30. An amount above the max gives a negative value, which also counts as not
        /// refillable.
        /// </summary>
        public Amount                   MissingAmountToRefill { get { return IsLocked ? 0 : (MaxAmount - Amount); } }
        /// <summary>
        /// Recomputed only after a setter has invalidated the cache. Otherwise the last computed
        /// transaction is returned.
        /// </summary>
        public Transaction              PriceToRefill { get { if(!_priceToRefillIsValid) _calcPriceToRefill(); return _priceToRefill; } }
        
        public Amount                   Amount              
        { 
            get { return _amount; } 
            set 
            {
                // No-op write. The pending delay is still cleared so it cannot carry over to a
                // later change.
                if((int)_amount == value)
                {
                    _dispatchDelay = 0;
                    return;
                }

                // Captured before the write so the refillable check afterwards can compare the old
                // state with the new one.
                bool wasRefillable          = IsRefillable;
                
                _invalidatePriceToRefill();
                _amount                     = value;

                // Decides between delayed and immediate dispatch from _dispatchDelay, so it has to
                // run before the reset on the next line.
                _dispatchChangeAmount();
                _dispatchDelay = 0;
                _dispatchRefillableStateChangedIfNeeded(wasRefillable);
            } 
        }
        
        public Amount                   MaxAmount           
        { 
            get { return _maxAmount; } 
            set 
            {
                // A write equal to the current maximum raises no events and keeps the cached price
                // valid.
                if((int)_maxAmount == value)
                    return;

                bool wasRefillable          = IsRefillable;
                
                _invalidatePriceToRefill();
                _maxAmount                  = value;
                _dispatchChangeMaxAmount();
                _dispatchRefillableStateChangedIfNeeded(wasRefillable);
            } 
        }
        
        public bool                     IsLocked            
        { 
            get { return _isLocked; } 
            set 
            {
                if(_isLocked == value)
                    return;

                // Locking forces MissingAmountToRefill to 0, so locking or unlocking can flip the
                // refillable state on its own.
                bool wasRefillable          = IsRefillable;
                
                _invalidatePriceToRefill();
                _isLocked                   = value;
                _dispatchChangeLocked();              
                _dispatchRefillableStateChangedIfNeeded(wasRefillable);
            } 
        }
        
        public CurrencyType             CurrencyType        { get { return Currency.Type; } }
        public Com.NordeVo.Utility.Description        CurrencyDescription { get { return Currency.Desc; } }
        
        //  -------------------------------------------------
        //	[IDisposable]
        //	-------------------------------------------------
        public override void       Dispose()
        {
            base.Dispose();
        }
        
        //  -------------------------------------------------
        //	Private methods
        //	-------------------------------------------------
        private void                _invalidatePriceToRefill()
        {
            _priceToRefillIsValid       = false;
        }
        
        /// <summary>
        /// The first time it runs, this seeds _priceToRefill with a zero strong-currency
        /// transaction. A locked item, or one without a provider, keeps whatever price is cached,
        /// still marked valid until the next setter call. Otherwise the missing amount is written
        /// negated into _priceToConvert, e.g. max 100 and amount 70 give -30, and the provider
        /// converts it. The previous _priceToRefill is passed to the provider alongside it.
        /// </summary>
        private void                _calcPriceToRefill()
        {
            if(_priceToRefill == null)
                _priceToRefill = new Transaction(new System.Collections.Generic.List<TransactionItem>(){ new TransactionItem(CurrencyType.STRONG_CURRENCY, 0) });

            _priceToRefillIsValid       = true;
            
            if(IsLocked || _transactionProvider == null)
                return;
            
            if(_priceToConvert == null)
                _priceToConvert = new Transaction(new System.Collections.Generic.List<TransactionItem>(){ new TransactionItem(this.CurrencyType, MissingAmountToRefill * -1) });

            // Overwrites the value every time, so the value used when the transaction was first
            // created only matters for the first call.
            _priceToConvert.GetItem(this.CurrencyType).Value = MissingAmountToRefill * -1;
            
            _priceToRefill             =  _transactionProvider.ConvertIntoStrongCurrencyTransaction(_priceToConvert, _priceToRefill);
            
        }

        private void                _dispatchRefillableStateChangedIfNeeded(bool wasRefillable)
        {
            // Example: with max 100, raising the amount from 70 to 100 moves from refillable to
            // not refillable and fires once, while 70 to 80 stays refillable and fires nothing.
            if(wasRefillable == IsRefillable)	//were changed but we didn't cross 'neutral' states so we don't notify
				return;

			DispatchEvent("EVT_WALLET_REFILLABLE_STATE_CHANGED"); 
        }
        
        private void                _dispatchChangeAmount()
        {
            // With a positive delay, the regular event goes through the coroutiner and fires after
            // the wait. The instant-model event below fires immediately on both paths.
            if(_dispatchDelay > 0)
            {
                _coroutiner.StackCoroutine(_delayAndDispatchAmount(),
                                          Com.NordeVo.Coroutine.CoroutineChannel.DEFAULT);
            }
            else
                DispatchEvent("EVT_WALLET_AMOUNT_CHANGED");
            
            DispatchEvent("EVT_WALLET_AMOUNT_CHANGED_InstantModel");
        }
        
        /// <summary>
        /// Reads _dispatchDelay when the coroutine body starts running, then raises the regular
        /// amount event once the wait ends.
        /// </summary>
        private System.Collections.IEnumerator _delayAndDispatchAmount()
        {
            yield return new UnityEngine.WaitForSeconds(_dispatchDelay);
            
            DispatchEvent("EVT_WALLET_AMOUNT_CHANGED");
        }
        
        private void                _dispatchChangeMaxAmount()
        {
            DispatchEvent("EVT_WALLET_MAX_AMOUNT_CHANGED");
        }

        private void                _dispatchChangeLocked()
        {
            DispatchEvent("EVT_WALLET_LOCK_STATE_CHANGED"); 
        }
    }
}
