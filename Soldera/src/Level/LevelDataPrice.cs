/*
 * Cost of an item gated by a level: a Transaction price, an optional wait time in seconds and an
 * optional level constraint. The factories return null for a null DTO and clamp negative times to
 * 0. The second factory takes an already built price in place of the DTO's.
 */
using System;
using Com.NordeVo.Calls.Dto;
using Shop;

namespace Level
{
	public class LevelDataPrice
	{
		private int _timeSec;
		private LevelDataConstraint _constraint;
		private Transaction _price;
		
		public LevelDataPrice (Transaction price, int timeSec, LevelDataConstraint constraint)
		{
			_timeSec = timeSec;
			_price = price;
			_constraint = constraint;
		}

		public LevelDataPrice (Transaction price, LevelDataConstraint constraint) : this(price, 0, constraint)
		{
			
		}

		public static LevelDataPrice FromDto (LevelPrice dto)
		{
			if (null == dto)
			{
				return null;
			}
			return new LevelDataPrice (
										Transaction.FromDto (dto.price),
										(dto.time_sec > 0) ? dto.time_sec : 0,
										LevelDataConstraint.FromDto (dto.lvl_constraint)
									);
		}

		public static LevelDataPrice FromDto (LevelPrice dto, Transaction price)
		{
			if (null == dto)
			{
				return null;
			}
			return new LevelDataPrice (
										price,
										(dto.time_sec > 0) ? dto.time_sec : 0,
										LevelDataConstraint.FromDto (dto.lvl_constraint)
									);
		}

		public int TimeInSeconds {
			get {
				return _timeSec;
			}
		}

		public LevelDataConstraint LevelConstraint
		{
			get { return _constraint; }
		}

		public Transaction Price {
			get {
				return _price;
			}
		}

		public bool HasLevelConstraint
		{
			get { return !(null == LevelConstraint); }
		}

		public bool HasTimeConstraint
		{
			get { return _timeSec > 0; }
		}
		
		/// <summary>
		/// Free when there is no transaction, no item list, or an empty item list.
		/// </summary>
		public bool IsFree
		{
			get { return Price == null || Price.Items == null || Price.Items.Count < 1; }
		}
	}
}
