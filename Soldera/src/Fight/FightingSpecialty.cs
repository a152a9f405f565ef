using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Utility;
using Description = Com.NordeVo.Utility.Description;

namespace Fight
{
	/**
	 * Fighting specialty instance representation used during battles.
	 * 
	 * @note an IFighter (Fighter) references its specialties as instances
	 * of FightingSpecialty, the object on which battle formula will compute values
	 * to know if there is a specific specialty boost with this fighter's value(s).
	 */
	public class FightingSpecialty : IFightingSpecialtyDefinition
	{
		private IFightingSpecialtyDefinition _def = null;
		private int _value = 0;

		private FightingSpecialty ()
		{
		}

		/**
		 * A static factory method to create FightingSpecialty instances from a Dto packet.
		 * 
		 * @return an instance of FightingSpecialty or null if some problem occurred
		 * when parsing the packet.
		 */
		public static FightingSpecialty FromDto (Specialty dto)
		{
			if (dto == null) {
				return null;
			}
			var st = SpecialtyTypeUtility.FromDto (dto.type);
			// A definition is found only if FightingSpecialtyDefinition.FromDto registered that
			// type earlier. Otherwise an error is logged and null is returned.
			var def = FightingSpecialtyDefinition.FromSpecialtyType (st);
			if (def == null) {
				UnityEngine.Debug.LogError ("EMBEDDED-OR-SERVER DATA TROUBLE! Specialty '" + st + "' has no known definition!");
				return null;
			}
			return new FightingSpecialty (){ _def = def, _value = dto.value };
		}

		public SpecialtyType SpecialtyType {
			get {
				// Falls back to NONE or null when no definition is attached.
				return _def == null ? SpecialtyType.NONE : _def.SpecialtyType;
			}
		}

		public Description Description {
			get {
				return _def == null ? null : _def.Description;
			}
		}

		public int Value {
			get {
				return _value;
			}
		}
	}
}
