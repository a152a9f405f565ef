using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Fight
{
	/// <summary>
	/// Holds the three combat values as ObscuredInt so they stay encrypted in memory. Multiply, Add
	/// and Clone return new instances and leave this one unchanged.
	/// </summary>
	public class FightingAbilities
	{
		private static FightingAbilities _zero = null;

		private ObscuredInt _attack;
		private ObscuredInt _defense;
		private ObscuredInt _speed;

		public FightingAbilities (int attack, int defense, int speed)
		{
			UpdateWithData (attack, defense, speed);
		}

		/**
		 * Singleton.
		 */
		public static FightingAbilities ZERO {
			get {
				// Created on first access and then reused, so every caller gets the same shared
				// object.
				if (_zero == null) {
					_zero = new FightingAbilities (0, 0, 0);
				}
				// Security 
				_zero._attack = 0;
				_zero._defense = 0;
				_zero._speed = 0;
				return _zero;
			}
		}

		/**
		 * A static factory method to create FightingAbilities instances from a Dto packet.
		 * 
		 * @return an instance of FightingAbilities or null if some problem occurred
		 * when parsing the packet.
		 */
		public static FightingAbilities FromDto (Abilities dto)
		{
			return new FightingAbilities (dto.attack, dto.defense, dto.speed);
		}

		/**
		 * Update the attributes' value with new values.
		 */
		public void UpdateWithData (int attack, int defense, int speed)
		{
			_attack = attack;
			_defense = defense;
			_speed = speed;
		}

		public int Attack {
			get {
				// Security 
				_attack.RandomizeCryptoKey ();
				return _attack;
			}
		}

		public int Defense {
			get {
				// Security 
				_defense.RandomizeCryptoKey ();
				return _defense;
			}
		}

		public int Speed {
			get {
				// Security 
				_speed.RandomizeCryptoKey ();
				return _speed;
			}
		}

		/**
		 * Create a clone of this instance.
		 * 
		 * @return an instance of FightingAbilities with the same values than this one.
		 */
		public FightingAbilities Clone ()
		{
			return new FightingAbilities (_attack, _defense, _speed);
		}

		/**
		 * Multiply self abilities by a given factor. Does not alter self.
		 * 
		 * @return an instance of FightingAbilities representing this * multiplier
		 */
		public FightingAbilities Multiply (int multiplier)
		{
			// The product is computed on plain ints, so very large values wrap around. For
			// example, attack 5 times 3 gives 15.
			return new FightingAbilities (_attack * multiplier, _defense * multiplier, _speed * multiplier);
		}

		/**
		 * Add to self an other abilities' values. Does not alter self.
		 * 
		 * @return an instance of FightingAbilities representing this + (attack, defense, speed)
		 */
		public FightingAbilities Add (FightingAbilities toAdd)
		{
			// A null argument behaves like adding zero.
			if (toAdd == null) {
				return Clone ();
			}
			return new FightingAbilities (_attack + toAdd._attack, _defense + toAdd._defense, _speed + toAdd._speed);
		}

		/**
		 * Create a Dto representation of this instance. Dto communications over network use
		 * regular ints and not Obscure* values.
		 * 
		 * @return an instance of Dto.Abilites or null if there was a problem
		 * when creating the Dto.
		 */
		public Abilities ToDto ()
		{
			var dto = new Abilities ();

			dto.attack = Attack;
			dto.defense = Defense;
			dto.speed = Speed;

			return dto;
		}
	}
}
