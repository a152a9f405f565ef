/*
 * Represents a set of per-currency amounts, kept in a list with a type-to-item dictionary built
 * lazily for lookups. FromDto and ToDto convert to and from the Wallet DTO item by item. Add,
 * Substract, Multiply and Clone return new transactions with new items and leave the operands'
 * amounts unchanged. AddValueForCurrencyType and Clear change this instance in place. ZERO is one
 * shared instance that is emptied whenever it is read.
 */
using System;
using System.Collections.Generic;

namespace Shop {
	public class Transaction {
		private static Transaction _zero;
		private List<TransactionItem> _aItems;
		/// <summary>
		/// Built from _aItems by _init and reused while _isInit is true. Items added straight
		/// through Items after a lookup are not seen here until Clear resets the flag.
		/// </summary>
		private Dictionary<CurrencyType, TransactionItem> _dItems;
		private Boolean _isInit; 

		public Transaction()
		{
			
		}

		/// <summary>
		/// Keeps the given list itself, so later changes to that list show in this transaction.
		/// </summary>
		public Transaction(List<TransactionItem> items)
		{
			_aItems = items;
		}
			
		/// <summary>
		/// Every read empties the shared instance, so any items a caller added to it are gone on
		/// the next read.
		/// </summary>
		public static Transaction ZERO {
			get
			{
				if (_zero == null) {
					_zero = new Transaction();
					_zero._aItems = new List<TransactionItem>();
				}

				_zero.Clear();
				return _zero;
			}
		}

		/// <summary>
		/// A null wallet gives null; a wallet with null items gives an empty transaction.
		/// </summary>
		public static Transaction FromDto(Com.NordeVo.Calls.Dto.Wallet dto) {
			if (dto == null) {
				return null;
			}

			Transaction iap = new Transaction();
			iap._aItems = new List<TransactionItem>();
			int length = (dto.items == null) ? 0 : dto.items.Count;
			for (int i = 0; i < length; i++) {
				iap._aItems.Add(TransactionItem.FromDto(dto.items[i]));
			}
			return iap;
		}

		public Com.NordeVo.Calls.Dto.Wallet ToDto()
		{
			Com.NordeVo.Calls.Dto.Wallet dto = new Com.NordeVo.Calls.Dto.Wallet();
			dto.items = new List<Com.NordeVo.Calls.Dto.WalletItem>();
			int length = (_aItems == null) ? 0 : _aItems.Count;
			for (int i = 0; i < length; ++i)
			{
				dto.items.Add(_aItems[i].ToDto());
			}
			return dto;
		}

	    /// <summary>
	    /// Creates the list on first read so callers can add to it directly.
	    /// </summary>
	    public List<TransactionItem> Items
		{
			get {
				if (_aItems == null)
				{
					_aItems = new List<TransactionItem>();
				}
				return _aItems;
			}
		}

		public Dictionary<CurrencyType, TransactionItem> ItemsByType {
			get {
				_init();
				return _dItems;
			}
		}

		/// <summary>
		/// Zero-value items count too, so [A:0, B:5] is not unique.
		/// </summary>
		public bool IsUniqueItemTransaction()
		{
			if (_aItems == null)
			{
				return false;
			}
			return _aItems.Count == 1;
		}

		/// <summary>
		/// Returns the first item with a nonzero value, else the last item, and null for an empty
		/// list. For [A:0, B:5, C:3] it returns B; for [A:0, B:0] it also returns B.
		/// </summary>
		public TransactionItem GetUniqueItem()
		{
			if (_aItems == null)
			{
				return null;
			}

			int count = _aItems.Count;
			TransactionItem value = null;
			for (int i = 0; i < count; i++)
			{
				value = _aItems[i];
				if (value.Value != 0)
				{
					return value;
				}
			}

			return value;
		}

		public int GetUniqueItemValue()
		{
			TransactionItem item = GetUniqueItem();
			if (item == null)
			{
				return 0;
			}

			return item.Value;
		}

		public CurrencyType GetUniqueItemCurrencyType()
		{
			TransactionItem item = GetUniqueItem();
			if (item == null)
			{
				return CurrencyType.NONE;
			}
			return item.CurrencyType;
		}

		/// <summary>
		/// Goes through ItemsByType, which builds the dictionary on first use. With a null list no
		/// dictionary is built, and the result is null.
		/// </summary>
		public TransactionItem GetItem(CurrencyType currencyType)
		{
            Dictionary<CurrencyType, TransactionItem> dict = ItemsByType;
			if (dict == null)
            {
                return null;
            }

            TransactionItem value = null;
            dict.TryGetValue(currencyType, out value);
            return value;
		}

		public int GetItemValue(CurrencyType currencyType)
		{
			TransactionItem item = GetItem(currencyType);
			if (item == null)
			{
				return 0;
			}

			return item.Value;
		}

		/// <summary>
		/// NONE is ignored. A new type is appended to both the list and the dictionary, keeping
		/// them in step; an existing item is changed in place.
		/// </summary>
		public void AddValueForCurrencyType(CurrencyType currencyType, int value)
		{
			if (currencyType == CurrencyType.NONE)
			{
				return;
			}

			TransactionItem item = GetItem(currencyType);
			if (item == null)
			{
				item = new TransactionItem(currencyType, value);
				Items.Add(item);
				ItemsByType[currencyType] = item;
			}
			else
			{
				item.Value += value;
			}
		}

		/// <summary>
		/// Each value is rounded with Math.Round's default to-even rule: 5 × 0.5 = 2.5 gives 2, and
		/// 7 × 0.5 = 3.5 gives 4. Convert.ToInt32 throws if the result leaves the int range.
		/// </summary>
		public Transaction Multiply(double multiplier)
		{
			Transaction returnedTransaction = new Transaction();
			returnedTransaction._aItems = new List<TransactionItem>();
			int length = (_aItems == null) ? 0 : _aItems.Count;
			for (int i = 0; i < length; i++) {
				TransactionItem item = _aItems[i];
				returnedTransaction._aItems.Add(new TransactionItem(item.CurrencyType, Convert.ToInt32(Math.Round(Convert.ToDouble(item.Value) * multiplier))));
			}

			return returnedTransaction;
		}

		/// <summary>
		/// Example: {X:10, Y:2} + {Y:3, Z:4} gives {X:10, Y:5, Z:4}. This transaction's types come
		/// first in their own order, followed by the types only the argument has.
		/// </summary>
		public Transaction Add(Transaction transactionToAdd)
		{
			if (transactionToAdd == null)
			{
				return Clone();
			}

			Transaction returnedTransaction = new Transaction();
			returnedTransaction._aItems = new List<TransactionItem>();
			int length = (_aItems == null) ? 0 : _aItems.Count;
			int i = 0;
			TransactionItem myItemToAdd;
			TransactionItem heOtherItemToAdd;
			for (; i < length; i++)
			{
				myItemToAdd = _aItems[i];
				heOtherItemToAdd = transactionToAdd.GetItem(myItemToAdd.CurrencyType);

				int otherValue = (heOtherItemToAdd == null) ? 0 : heOtherItemToAdd.Value;
				returnedTransaction._aItems.Add(new TransactionItem(myItemToAdd.CurrencyType, myItemToAdd.Value + otherValue));
			}
			length = (transactionToAdd._aItems == null) ? 0 : transactionToAdd._aItems.Count;
			i = 0;
			for (; i < length; i++)
			{
				heOtherItemToAdd = transactionToAdd._aItems[i];
				myItemToAdd = GetItem(heOtherItemToAdd.CurrencyType);
				if (myItemToAdd != null)
				{
					continue;
				}
				returnedTransaction._aItems.Add(new TransactionItem(heOtherItemToAdd.CurrencyType, heOtherItemToAdd.Value));
			}

			return returnedTransaction;
		}

		/// <summary>
		/// Example: {X:10, Y:5} minus {Y:3} gives {X:10, Y:2}. A type present only in the argument
		/// comes out negated.
		/// </summary>
		public Transaction Substract(Transaction transactionToSubstract)
		{
			if (transactionToSubstract == null)
			{
				return Clone();
			}

			return Add(transactionToSubstract.Multiply(-1));
		}

		/// <summary>
		/// Items of type NONE or with value 0 do not count, so [NONE:5, A:0] is zero.
		/// </summary>
		public Boolean IsZero()
		{
			if (this == ZERO)
				return true;
			
			if (_aItems == null)
				return true;

			int length = _aItems.Count;
			if (length < 1)
				return true;
			
			for (int i = 0; i < length; i++)
			{
				TransactionItem value = _aItems[i];
				if (value.Value != 0 && value.CurrencyType != CurrencyType.NONE)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Order does not matter, only the item count and each type's value, so [A:1, B:2] equals
		/// [B:2, A:1].
		/// </summary>
		public Boolean Equals(Transaction transaction)
		{
			if (this == transaction)
			{
				return true;
			}

			if (transaction == null)
			{
				return false;
			}

			int length = (_aItems == null) ? 0 : _aItems.Count;
			int lOtherlength = (transaction._aItems == null) ? 0 : transaction._aItems.Count;

			if (length != lOtherlength)
			{
				return false;
			}

			for (int i = 0; i < length; i++)
			{
				TransactionItem value = _aItems[i];
				TransactionItem heOtherValue = transaction.GetItem(value.CurrencyType);
				if (heOtherValue == null)
				{
					return false;
				}

				if (heOtherValue.Value != value.Value)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Deep copy: both the list and every item are new, so changing the copy leaves this
		/// transaction untouched.
		/// </summary>
		public Transaction Clone()
		{
			int length = (_aItems == null) ? 0 : _aItems.Count;
			Transaction duplicate = new Transaction(new List<TransactionItem>());
			for (int i = 0; i < length; i++)
			{
				TransactionItem value = _aItems[i];
				duplicate._aItems.Add(new TransactionItem(value.CurrencyType, value.Value));
			}
			return duplicate;
		}

		public void Clear()
		{
			if (_aItems != null)
			{
				_aItems.Clear();
			}

			if (_dItems != null)
			{
				_dItems.Clear();
			}

			_isInit = false;
		}

		public override string ToString()
		{
			string a = base.ToString();

			int length = (_aItems == null) ? 0 : _aItems.Count;
			for (int i = 0; i < length; i++)
			{
				a += " -- " + _aItems[i].ToString();
			}

			return a;
		}

		/// <summary>
		/// Dictionary.Add throws if two items share a currency type.
		/// </summary>
		private void _init()
		{
			if (_isInit)
			{
				return;
			}
			if (_aItems == null)
			{
				return;
			}
			int length = _aItems.Count;
			if (_dItems == null)
			{
				_dItems = new Dictionary<CurrencyType, TransactionItem>();
			}
			else
			{
				_dItems.Clear();
			}

			for (int i = 0; i < length; i++)
			{
				TransactionItem item = _aItems[i];
				_dItems.Add(item.CurrencyType, item);
			}
			_isInit = true;
		}
	}

}
