/*
 * Holds at most one WalletItem per currency type and re-raises each item's change events from the
 * wallet itself, so listeners subscribe once here instead of on every item. Items sit in three
 * parallel collections: a concrete list, an interface-typed list for read-only callers, and a
 * dictionary keyed by currency type that serves lookups and enforces uniqueness. AddItem attaches
 * five forwarding listeners per item. Dispose detaches those listeners, disposes every item and
 * empties all three collections. Once _disposed is set, lookups return null and AddItem refuses
 * new items. Clone builds a separate wallet from clones of each item.
 */
using System.Collections.Generic;
using Com.NordeVo.Core.Event;

namespace Shop
{
    using Amount = System.Int32;
    
    public class Wallet : EventDispatcher, IWallet
    {
        private List<WalletItem>                    _items;
        private List<IWalletItem>                   _iitems;    //Interface items list
        /// <summary>
        /// Keyed by currency type. AddItem checks this first, so neither list can end up with two
        /// items of the same currency.
        /// </summary>
        private Dictionary<CurrencyType, WalletItem> _dItems;

        public Wallet()
        {
            _items 	 = new List<WalletItem>();
            _iitems  = new List<IWalletItem>();
            _dItems  = new Dictionary<CurrencyType, WalletItem>();
        }

        /// <summary>
        /// Each item is cloned and re-added through AddItem, so the copy wires up its own
        /// forwarding listeners. Listeners on this wallet itself are not carried over to the copy.
        /// </summary>
        public Wallet Clone()
        {
            Wallet wallet = new Wallet();
            
            if(_items != null)
            {
                int itemCount = _items.Count;
                for(int i = 0; i < itemCount; ++i)
                {
                    WalletItem currentItem = _items[i];
                    wallet.AddItem(currentItem.Clone());
                }
            }

            return wallet;
        }

        public override string ToString()
        {
            string dump = base.ToString();

            int numItems = _items == null ? 0 : _items.Count;
            for(int i = 0; i < numItems; ++i)
                dump += " :: " + _items[i];

            return dump;
        }

        /// <summary>
        /// Returns the live internal list, not a copy. Adding to it directly bypasses AddItem, so
        /// such an item gets no dictionary entry and no event forwarding.
        /// </summary>
        public List<WalletItem>     MutableItems    { get { return _items; } }

        /// <summary>
        /// On each successful lookup the item's obscured-value keys are re-randomized before it is
        /// returned, so its encrypted in-memory form changes on every access. Returns null for an
        /// unknown currency or once the wallet is disposed.
        /// </summary>
        public WalletItem           GetMutableItem(CurrencyType currencyType)
        {
            if(_disposed)
                return null;
            
            WalletItem item = null;
            _dItems.TryGetValue(currencyType, out item);

            if(item != null)
                item.UpdateCryptoKey();

            return item;
        }

        public IWalletItem          GetItem(CurrencyType currencyType)
        {
            return GetMutableItem(currencyType);
        } 

        /// <summary>
        /// Same items, in the same order, as _items, typed as the read-only interface.
        /// </summary>
        public List<IWalletItem>    Items           { get { return _iitems; } }

        public bool                 AddItem(WalletItem item)
        {
            if(_disposed)
                return false;
            
            // Duplicate currency: the new item is rejected with false and the existing one stays
            // in place.
            if(_dItems.ContainsKey(item.CurrencyType))
                return false;

            _dItems.Add(item.CurrencyType, item);

            _items.Add(item);
            _iitems.Add(item);

            // Each item event is forwarded under the same name. This list of handlers must match
            // the removals in Dispose, or items would keep calling into a disposed wallet.
            item.AddEventListener("EVT_WALLET_AMOUNT_CHANGED",       _dispatchChangeAmount);
            item.AddEventListener("EVT_WALLET_AMOUNT_CHANGED_InstantModel",       _dispatchChangeAmountInstantModel);
            item.AddEventListener("EVT_WALLET_MAX_AMOUNT_CHANGED",  _dispatchChangeMaxAmount);
            item.AddEventListener("EVT_WALLET_LOCK_STATE_CHANGED",  _dispatchChangeLocked);
            item.AddEventListener("EVT_WALLET_REFILLABLE_STATE_CHANGED",   _dispatchChangeRefillable);
            return true;
        }

        public override void        Dispose()
        {
            if(!_disposed)
            {
                // Listeners are removed before each item is disposed, so the wallet is not
                // notified while its items are being torn down.
                int itemCount = _items.Count;
                for(int i = 0; i < itemCount; ++i)
                {
                    WalletItem item = _items[i];
                    item.RemoveEventListener("EVT_WALLET_AMOUNT_CHANGED",       _dispatchChangeAmount);
                    item.RemoveEventListener("EVT_WALLET_AMOUNT_CHANGED_InstantModel",       _dispatchChangeAmountInstantModel);
                    item.RemoveEventListener("EVT_WALLET_MAX_AMOUNT_CHANGED",  _dispatchChangeMaxAmount);
                    item.RemoveEventListener("EVT_WALLET_LOCK_STATE_CHANGED",  _dispatchChangeLocked);
                    item.RemoveEventListener("EVT_WALLET_REFILLABLE_STATE_CHANGED",   _dispatchChangeRefillable);
                    item.Dispose();
                }

                _items.Clear();
                _iitems.Clear();
                _dItems.Clear();
            }

            // Runs even when the wallet was already disposed, so repeated Dispose calls still
            // reach the base class.
            base.Dispose();
        }

        //  -------------------------------------------------
        //	Private methods
        //	-------------------------------------------------
        private void                _dispatchChangeAmount()
        {
            // The handlers below carry no payload; listeners must query the wallet or its items
            // for the new values.
            DispatchEvent("EVT_WALLET_AMOUNT_CHANGED");
        }

        private void                _dispatchChangeAmountInstantModel()
        {
            DispatchEvent("EVT_WALLET_AMOUNT_CHANGED_InstantModel");
        }

        private void                _dispatchChangeMaxAmount()
        {
            DispatchEvent("EVT_WALLET_MAX_AMOUNT_CHANGED");
        }

        private void                _dispatchChangeLocked()
        {
            DispatchEvent("EVT_WALLET_LOCK_STATE_CHANGED"); 
        }

        private void                _dispatchChangeRefillable()
        {
            DispatchEvent("EVT_WALLET_REFILLABLE_STATE_CHANGED");
        }
    }
}
