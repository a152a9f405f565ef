/*
 * Builds client currency records from server DTOs and maps currency type enums in both directions.
 * Currency.FromDto copies four parts into a new instance: the description, localized through the
 * localizer when one is given, the type, the level constraint and, when present, the conversion
 * list. It exposes them through getter-only properties. CurrencyTypeUtility translates between the
 * DTO enum and the client CurrencyType. ShopDataManager uses both when it builds its currency
 * tables.
 */
using System.Collections.Generic;


namespace Shop
{
    public class Currency {
        private CurrencyType _type;
        private Com.NordeVo.Utility.Description _desc;
        private Level.LevelDataConstraint _levelConstraint;
        /// <summary>
        /// Stays null when the DTO has no conversion list. Otherwise it holds its own copy, so
        /// later changes to the DTO's list do not reach it.
        /// </summary>
        private List<int> _conversion;

        public Currency() {
			
		}

        /// <summary>
        /// Same as the two-argument overload, with no localizer.
        /// </summary>
        public static Currency FromDto(Com.NordeVo.Calls.Dto.Currency dto)
        {
            return FromDto(dto, null);
        }

        /// <summary>
        /// dto must not be null, because its fields are read without a check.
        /// </summary>
        public static Currency FromDto(Com.NordeVo.Calls.Dto.Currency dto, Com.NordeVo.Localization.ILocalizer localizer) {
            Currency res = new Currency();
			res._desc = Com.NordeVo.Utility.Description.FromDto(dto.desc, localizer);
			res._type = CurrencyTypeUtility.FromDto(dto.type);
			res._levelConstraint = Level.LevelDataConstraint.FromDto(dto.lvl_constraint);
            if (dto.conversion != null) {
				res._conversion = new List<int>(dto.conversion);
			}
			return res;
		}

        public CurrencyType Type {
            get { return _type; }
        }

        public Com.NordeVo.Utility.Description Desc
        {
            get { return _desc; }
        }

        public Level.LevelDataConstraint LevelConstraint
        {
            get { return _levelConstraint; }
        }

        public List<int> Conversion
        {
            get { return _conversion; }
        }
	}



    public static class CurrencyTypeUtility {
        /// <summary>
        /// Each of the five named DTO values maps to the client value of the same name. Any other
        /// value becomes NONE.
        /// </summary>
        public static CurrencyType FromDto(Com.NordeVo.Calls.Dto.CurrencyType dto) {
            switch (dto) {
                case Com.NordeVo.Calls.Dto.CurrencyType.CONSTRUCTION_CURRENCY_1:
                    return CurrencyType.CONSTRUCTION_CURRENCY_1;
                case Com.NordeVo.Calls.Dto.CurrencyType.CONSTRUCTION_CURRENCY_2:
                    return CurrencyType.CONSTRUCTION_CURRENCY_2;
                case Com.NordeVo.Calls.Dto.CurrencyType.CONSTRUCTION_CURRENCY_3:
                    return CurrencyType.CONSTRUCTION_CURRENCY_3;
                case Com.NordeVo.Calls.Dto.CurrencyType.STRONG_CURRENCY:
                    return CurrencyType.STRONG_CURRENCY;
				case Com.NordeVo.Calls.Dto.CurrencyType.TROOP_CURRENCY:
					return CurrencyType.TROOP_CURRENCY;
				default:
					return CurrencyType.NONE;
			}

        }

        /// <summary>
        /// The five named client types map back one to one to the DTO values of the same name.
        /// </summary>
        public static Com.NordeVo.Calls.Dto.CurrencyType ToDto(CurrencyType type) {
            switch (type) {
                case CurrencyType.CONSTRUCTION_CURRENCY_1:
                    return Com.NordeVo.Calls.Dto.CurrencyType.CONSTRUCTION_CURRENCY_1;
                case CurrencyType.CONSTRUCTION_CURRENCY_2:
                    return Com.NordeVo.Calls.Dto.CurrencyType.CONSTRUCTION_CURRENCY_2;
                case CurrencyType.CONSTRUCTION_CURRENCY_3:
                    return Com.NordeVo.Calls.Dto.CurrencyType.CONSTRUCTION_CURRENCY_3;
                case CurrencyType.STRONG_CURRENCY:
                    return Com.NordeVo.Calls.Dto.CurrencyType.STRONG_CURRENCY;
                case CurrencyType.TROOP_CURRENCY:
                    return Com.NordeVo.Calls.Dto.CurrencyType.TROOP_CURRENCY;
                default:
					return Com.NordeVo.Calls.Dto.CurrencyType.TROOP_CURRENCY;
			}
        }
    }

}
