/*
 * Level requirement for a price: a level type mapped from the DTO plus a zero-based index.
 * LevelName shows the index one-based, so index 0 gives "1".
 */
using System;
using Com.NordeVo.Calls.Dto;

namespace Level
{
	public class LevelDataConstraint
	{
		private int _index;
		private LevelDataType _type;

		public LevelDataConstraint()
		{
		}
		
		public static LevelDataConstraint FromDto(LevelConstraint dto)
		{
			if (null == dto)
			{
				return null;
			}
			
			return new LevelDataConstraint() { Type = LevelTypeUtility.FromDto (dto.type), Index = dto.index };
		}

		public int Index {
			get {
				return _index;
			}
			set {
				_index = value;
			}
		}

		public string LevelName
		{
			get { return (Index + 1).ToString (); }
		}

		public LevelDataType Type {
			get {
				return _type;
			}
			set {
				_type = value;
			}
		}
		
	}
}
