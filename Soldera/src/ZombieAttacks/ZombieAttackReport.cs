using Com.NordeVo.Core.Event;
using System.Collections;
using System.Collections.Generic;

namespace ZombieAttacks
{
	/// <summary>
	/// Zombie attack report.
	/// Can contain :
	///   - A merged result of several attacks.
	///   - Access to individual attacks.
	/// </summary>
	public class ZombieAttackReport : EventDispatcher, IApplicable, IZombieAttackReport
	{
		// Internal members.
		private List<IZombieAttack> attacks = new List<IZombieAttack>();
		/// <summary>
		/// Built lazily on first read of Merged; stays null until then, and while null AddAttack
		/// does not fold new attacks in or raise the change event.
		/// </summary>
		private ZombieAttack merged;
		private int nestAttacksCount;
		private int waveAttacksCount;
        private IZombieAttackManager manager;

        private IEventDispatcher frontDispatcher;


		// Public.
		public ZombieAttackReport(IZombieAttackManager i_manager, IEventDispatcher i_frontDispatcher)
		{
			this.manager = i_manager;
            this.frontDispatcher = i_frontDispatcher;
		}

		public IEnumerator<IZombieAttack> Attacks
		{
			get
			{
				return attacks.GetEnumerator();
			}
		}

		public IZombieAttack Merged
		{
			get
			{
				if (merged == null)
				{
					// The merged result is an attack of its own, of the first attack's type, so the
					// attacks themselves are left as they are. Throws when no attack was added yet.
					merged = new ZombieAttack(null);
					merged.InitFromDto(new Com.NordeVo.Calls.Dto.ZombieAttack(), attacks[0].AttackType);
					for (int i = 0; i < attacks.Count; i++)
					{
						merged.Merge(attacks[i]);
					}
				}
				return merged;
			}
		}

		public int NestAttacksCount
		{
			get
			{
				return nestAttacksCount;
			}
		}

		public int WaveAttacksCount
		{
			get
			{
				return waveAttacksCount;
			}
		}

		public int TotalAttacksCount
		{
			get
			{
				return attacks.Count;
			}
		}

		public void Merge(IZombieAttackReport i_toMerge)
		{
			// Reuses AddAttack so the nest and wave counts and the change event stay consistent
			// with single adds. Each attack is added as a copy of its own, so that disposing
			// either report leaves the other's attacks whole.
			IEnumerator<IZombieAttack> enumerator = i_toMerge.Attacks;
			while (enumerator.MoveNext())
			{
				ZombieAttack copy = new ZombieAttack(null);
				copy.InitFromDto(new Com.NordeVo.Calls.Dto.ZombieAttack(), enumerator.Current.AttackType);
				copy.Merge(enumerator.Current);
				AddAttack(copy);
			}
		}

		public void AddAttack(IZombieAttack i_attack)
		{
			// Null attacks are ignored and never counted.
			if (null == i_attack)
			{
				return;
			}

			attacks.Add(i_attack);

			// Types other than NEST and WAVE still count towards TotalAttacksCount but towards
			// neither of these.
			if (i_attack.AttackType == ZombieAttackType.NEST)
			{
				nestAttacksCount++;
			}
			else if (i_attack.AttackType == ZombieAttackType.WAVE)
			{
				waveAttacksCount++;
			}

			if (null != merged)
			{
				merged.Merge(i_attack);
				DispatchEvent("EVT_ZOMBIE_ATTACK_REPORT_CHANGED");
			}
		}

        public bool Apply()
		{
            // Only forwards a request to the front dispatcher and always reports success.
            frontDispatcher.DispatchEvent("EVT_CTR_ZOMBIE_ATTACK_APPLY_REPORT");
			
            return true;
		}

        public void NotifyViewDidAppear()
        {
            if(null != manager)
            {
                manager.NotifyViewDidAppear();
            } 
        }

		public override void Dispose()
		{
			// Every attack is this report's own (Merge adds copies), and so is merged, disposed below.
			for (int i = 0; i < attacks.Count; i++)
			{
				attacks[i].Dispose();
			}
			attacks.Clear();
			if (merged != null)
			{
				merged.Dispose();
				merged = null;
			}

			base.Dispose();
		}
	}
}
