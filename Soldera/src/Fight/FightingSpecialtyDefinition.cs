using Com.NordeVo.Localization;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Utility;
using Description = Com.NordeVo.Utility.Description;
using System.Collections.Generic;

namespace Fight
{
	/**
	 * Specialty definition.
	 */
	public class FightingSpecialtyDefinition : IFightingSpecialtyDefinition
	{
		private SpecialtyType _type = SpecialtyType.NONE;
		private Description _desc = null;

		/**
		 * To keep a rather "singleton" behaviour on these types of objects
		 * while avoiding to be one, we have a cache.
		 */
		private static Dictionary<SpecialtyType, FightingSpecialtyDefinition> _instances = null;

		private FightingSpecialtyDefinition ()
		{
		}

		/**
		 * A static factory method to create FightingSpecialtyDefinition instances from a Dto packet.
		 * 
		 * @return an instance of FightingSpecialtyDefinition or null if some problem occurred
		 * when parsing the packet.
		 */
		public static FightingSpecialtyDefinition FromDto (SpecialtyDef dto, ILocalizer localizer)
		{
			if (dto == null) {
				return null;
			}
			var st = SpecialtyTypeUtility.FromDto (dto.type);
			FightingSpecialtyDefinition def = null;
			// The first definition seen for a type is cached and returned from then on. Later
			// packets with the same type but a different description are ignored.
			if (_instances == null) {
				_instances = new Dictionary<SpecialtyType, FightingSpecialtyDefinition> ();
			} else {
				_instances.TryGetValue (st, out def);
			}
			if (def != null) {
				return def;
			}
			def = new FightingSpecialtyDefinition ();
			def._type = st;
			def._desc = Description.FromDto (dto.desc, localizer);
			_instances.Add (st, def);
			return def;
		}

		/**
		 * Retrieve an instance from a specific type, if it has been instantiated
		 * previously from an FromDto call.
		 * 
		 * @return an instance of FightingSpecialtyDefinition or null if there is no
		 * such .
		 */
		public static FightingSpecialtyDefinition FromSpecialtyType (SpecialtyType type)
		{
			// Stays null until FromDto has run at least once.
			if (_instances == null) {
				return null;
			}
			FightingSpecialtyDefinition def = null;
			_instances.TryGetValue (type, out def);
			return def;
		}

		public SpecialtyType SpecialtyType {
			get {
				return _type;
			}
		}

		public Description Description {
			get {
				return _desc;
			}
		}
	}
}
