/*
 * Pairs a currency type with an amount stored as an ObscuredInt from the Anti-Cheat Toolkit. It
 * converts to and from the WalletItem DTO through CurrencyTypeUtility.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;

namespace Shop {
	public class TransactionItem
	{
		public CurrencyType CurrencyType;
	    public ObscuredInt Value;

	    public static TransactionItem FromDto(Com.NordeVo.Calls.Dto.WalletItem dto)
	    {
	        return new TransactionItem(CurrencyTypeUtility.FromDto(dto.type), dto.value);
	    }

		public Com.NordeVo.Calls.Dto.WalletItem ToDto()
	    {
	        Com.NordeVo.Calls.Dto.WalletItem dto = new Com.NordeVo.Calls.Dto.WalletItem();
	        dto.type = CurrencyTypeUtility.ToDto(CurrencyType);
	        dto.value = Value;
	        return dto;
        }

        /// <summary>
        /// Returns a new item and leaves this one unchanged. Rounding follows Math.Round's to-even
        /// default, so 3 × 0.5 = 1.5 gives 2.
        /// </summary>
        public TransactionItem Multiply(double multiplier)
        {
            return new TransactionItem(CurrencyType, Convert.ToInt32(Math.Round(Convert.ToDouble(Value) * multiplier)));
        }

		public override string ToString()
		{
			return base.ToString() + " [" + CurrencyType + ":" + Value + "]"; 
		}

		public TransactionItem(CurrencyType currencyType, int value)
		{
			CurrencyType = currencyType;
			Value = value;
		}

		public TransactionItem(): this(CurrencyType.NONE, 0)
		{
		}
	}

}
