/*
 * Stages the fight animation: allied characters on the left, enemies on the right, and a row of
 * turn-order icons across the top with an arrow marker. PrepareFight builds both character lists
 * and the row background. Start fills the row from the fight's attack order and calls prepareTurn
 * for each turn, which queues sprite animations at fixed times and schedules hits and sounds on
 * the DelayedActionManager. Update must run every frame to advance that timer. The stack and
 * stackIndex dictionaries, keyed by troop type, are shared by all these steps and are emptied by
 * Reset.
 */
using System;
using System.Collections.Generic;
using FightAnimationSystem;
using UnityEngine;
using Fight;
using Troops;
using SOLDERA.Map.Utils;
using SOLDERA.Sound;

namespace FightAnimationSystem
{
	internal class FightAnimationCharacters
	{
		/// <summary>
		/// Turn i starts at 0.5 + i seconds, so turn 1 starts at 1.5 s.
		/// </summary>
		private const float turnInitialDelay = 0.5f;
		private const float turnDelay = 1f;

		private FightAnimationCharacterList allies;
		private FightAnimationCharacterList enemies;

		/// <summary>
		/// Maps each troop type to the character shown in the turn-order row, while stackIndex
		/// holds its slot. Dictionary.Add throws if a type is added twice.
		/// </summary>
		private Dictionary<TroopType, FightAnimationCharacter> stack = new Dictionary<TroopType, FightAnimationCharacter>();
		private Dictionary<TroopType, int> stackIndex = new Dictionary<TroopType, int>();
		private SimpleSprite marker;
		private SimpleSprite stackSprite;
		
		private float secondaryHorizontalSpace = 1f;
		
		private Color allyColor = new Color((0f / 255f), (255f / 255f), (246f / 255f));
		private Color enemyColor = new Color((240f / 255f), (0f / 255f), (0f / 255f));

		/// <summary>
		/// Stays -1 until the first turn is prepared; markerPosition treats -1 as a resting spot
		/// below slot 0.
		/// </summary>
		private int previousStackIndex = -1;
		private int totalTurns;
		public EndCallback endCallback;
		public DelayedActionManager delayedActionManager = new DelayedActionManager();

		public FightAnimationCharacters(float outOfScreenOffset)
		{
			this.allies = new FightAnimationCharacterList(Vector3.left * 5f + Vector3.down * 0.5f, Vector3.left * outOfScreenOffset);
			this.enemies = new FightAnimationCharacterList(Vector3.right * 5f + Vector3.down * 0.5f, Vector3.right * outOfScreenOffset);
		}

		public bool CanSkip { get; private set; }

		public bool HasStarted { get { return this.allies.HasStarted || this.enemies.HasStarted; } }

		public bool Paused
		{
			get { return this.delayedActionManager.Paused; }
			set { this.delayedActionManager.Paused = value; }
		}

		private Vector3 stackBgPosition()
		{
			return new Vector3(0f, 3.75f, 0f) * this.secondaryHorizontalSpace;
		}

		private Vector3 stackPosition(int i)
		{
			// Centers the row on x = 0. With four characters, the slots run from x = -1.5 to 1.5
			// at y = 4, all scaled by secondaryHorizontalSpace.
			return new Vector3((this.allies.Count + this.enemies.Count - 1) * (-0.5f) + i, 4f, 0f) * this.secondaryHorizontalSpace;
		}

		/// <summary>
		/// One unit below slot i. For -1, the spot is two units below slot 0, where the marker
		/// waits before the first turn.
		/// </summary>
		private Vector3 markerPosition(int i)
		{
			if (i == -1)
				return this.stackPosition(0) + Vector3.down * 2f;

			return this.stackPosition(i) + Vector3.down * 1f;
		}

		private float getTurnDelay(int i)
		{
			return turnInitialDelay + turnDelay * i;
		}

		private float getEndDelay()
		{
			// The initial delay is added again after the last turn's start time; 10 turns end at
			// 0.5 + 10 + 0.5 = 11 seconds.
			return turnInitialDelay + turnDelay * this.totalTurns + turnInitialDelay;
		}

		public void PrepareFight(List<ITroopUnit> alliesUnits, ITroopArmy enemiesArmy, IZombieBossData zombieBoss)
		{
			// Nothing is built unless there is an enemy army or a boss.
			if (enemiesArmy == null && zombieBoss == null)
				return;

			List<ITroopUnit> enemyUnites = enemiesArmy != null ? enemiesArmy.GetUnitsAsList() : new List<ITroopUnit>();
			// The boss joins the enemy list as one extra unit with a count of 1.
			if (zombieBoss != null)
				enemyUnites.Add(new TroopUnit(TroopType.ZOMBIE_TYPE_BOSS, 1, zombieBoss.LevelIndex, null));

			// The background is one unit wider than the number of units, e.g. 5 for two allies and
			// two enemies.
			this.stackSprite = new SimpleSprite("stackBg", "frame_fight_black", new Vector2(alliesUnits.Count + enemyUnites.Count + 1, 1.5f));
			this.stackSprite.Position = this.stackBgPosition();
			this.stackSprite.ChangeAlpha(0f, false);
			this.stackSprite.AddAnimation(new FA_FadeTo(0f, 1f, 0.25f, 1.5f), false);

			this.allies.PrepareFight(alliesUnits, zombieBoss, "icon_claws", SoundIds.ANIM_FIGHT_TROOP_DESTROYED, this.allyColor, turnInitialDelay);
			// Enemies start 0.1 s later per ally, so they appear after the allies.
			this.enemies.PrepareFight(enemyUnites, zombieBoss, "icon_clear_shot", SoundIds.ANIM_FIGHT_ZOMBIE_DESTROYED, this.enemyColor, turnInitialDelay + this.allies.Count * 0.1f);

			SoundFxManager.Instance.PlaySound(SoundIds.OPEN_FIGHT);
		}

		public void Start(IFight fight)
		{			
			// Relies on PrepareFight having already filled both lists.
			this.allies.SetDeadCharacters(fight.MeStart, fight.MeEnd);
			this.enemies.SetDeadCharacters(fight.OpponentStart, fight.OpponentEnd);

			int i = 0;
			IEnumerator<IFightTurn> attackOrder = fight.AttackOrder;
			attackOrder.Reset();
			while (attackOrder.MoveNext())
			{
				// Attackers of type NONE, and attackers missing from their side's list, get no
				// slot. i grows only when a character is placed, so the slots stay contiguous.
				if (attackOrder.Current.Attacker.TroopType == TroopType.NONE)
					continue;

				Vector3 position = stackPosition(i);

				bool op = attackOrder.Current.OpponentAttacks;
				if (!op)
				{
					if (this.allies.ContainsKey(attackOrder.Current.Attacker.TroopType))
					{
						// Each icon moves into its slot 0.1 s after the previous one.
						this.allies[attackOrder.Current.Attacker.TroopType].ShowSecondary2(position, 0f + i * 0.1f);
						this.stack.Add(attackOrder.Current.Attacker.TroopType, this.allies[attackOrder.Current.Attacker.TroopType]);
						this.stackIndex.Add(attackOrder.Current.Attacker.TroopType, i++);
						
						Debug.Log(attackOrder.Current.Attacker.TroopType + " added to stack");
					}
				}
				else
				{
					if (this.enemies.ContainsKey(attackOrder.Current.Attacker.TroopType))
					{
						this.enemies[attackOrder.Current.Attacker.TroopType].ShowSecondary2(position, 0f + i * 0.1f);
						this.stack.Add(attackOrder.Current.Attacker.TroopType, this.enemies[attackOrder.Current.Attacker.TroopType]);
						this.stackIndex.Add(attackOrder.Current.Attacker.TroopType, i++);
						
						Debug.Log(attackOrder.Current.Attacker.TroopType + " added to stack");
					}
				}
			}

			this.marker = new SimpleSprite("marker", "icon_uparrow_yellow", new Vector2(1f, 0.5f));
			this.marker.ChangeAlpha(0f, false);
			// The marker starts one unit below its first spot. It fades in during the quarter
			// second before turn 0's time, then slides up into place.
			this.marker.Position = this.markerPosition(0) + Vector3.down * 1f;
			this.marker.AddAnimation(new FA_FadeTo(0f, 1f, 0.25f, this.getTurnDelay(0) - 0.25f), false);
			this.marker.AddAnimation(new FA_AnimationGotoNice(this.marker.Position, this.markerPosition(0), 0.25f, this.getTurnDelay(0)), false);

			IEnumerator<IFightTurn> fightTurns = fight.FightTurns;
			// With no turns, the fight ends at once and CanSkip stays false.
			if (fightTurns == null)
			{
				endFight();
				this.delayedActionManager.HasStarted = true;
			}
			else
			{
				fightTurns.Reset();
				while (fightTurns.MoveNext())
				{
					prepareTurn(fightTurns.Current);
				}
				
				// Removing and re-adding moves the marker to the end of the manager's sprite list.
				FA_SpriteManager.Instance.RemoveSprite(marker);
				FA_SpriteManager.Instance.AddSprite(marker);

				// endFight runs after the last turn, at the time given by getEndDelay.
				AddDelayedAction(this.getEndDelay(), delegate()
					{
						this.endFight();
					});

				this.delayedActionManager.HasStarted = true;
				this.CanSkip = true;
			}
		}

		public void AddTutorialPause(DelayedActionManager.DelayedActionCallback callback)
		{
			// Fires at 1.25 s, a quarter second before the first turn's hits at 1.5 s.
			AddDelayedAction(getTurnDelay(1) - 0.25f, callback);
		}

		public void prepareTurn(IFightTurn turn)
		{
			if (turn.Attacker.TroopType == TroopType.NONE)
				return;
			
			// The counter grows before the delay is read, so the first turn plays at
			// getTurnDelay(1) rather than at 0.5 s.
			this.totalTurns++;
			float delay = this.getTurnDelay(this.totalTurns);

			// An attacker missing from the row gets a placeholder character, which is also
			// registered with the ally list through NoXpConstraintAdd.
			if (!this.stack.ContainsKey(turn.Attacker.TroopType))
			{
				FightAnimationCharacter qmark = new FightAnimationCharacter("noXpConstraint", string.Empty, string.Empty, 9999, 99, 1, 0, string.Empty, string.Empty, Color.red);
				qmark.ShowSecondary2(Vector3.zero, 0f);
				this.stack.Add(turn.Attacker.TroopType, qmark);
				// The slot is the dictionary count after the insertion, e.g. 5 when four
				// characters were already in the row.
				this.stackIndex.Add(turn.Attacker.TroopType, this.stack.Count);
				Debug.Log(turn.Attacker.TroopType + " added to stack");

				this.allies.NoXpConstraintAdd(turn.Attacker.TroopType, qmark);
			}

			// When the turn starts, the marker slides in 0.1 s from the previous attacker's slot
			// to this one.
			this.marker.AddAnimation(new FA_AnimationGotoNice(this.markerPosition(this.previousStackIndex), 
				this.markerPosition(this.stackIndex[turn.Attacker.TroopType]), 0.1f, delay), false);

			if (!this.stack.ContainsKey(turn.Attacker.TroopType))
			{
				Debug.LogError("Attacker " + turn.Attacker.TroopType + " was not found");
				return;
			}
			
			FightAnimationCharacter attacker = this.stack[turn.Attacker.TroopType];
			float backDelta = 0.2f;
			// The attacker steps back by a fifth of its start offset while its row icon grows from
			// 0.5 to 0.6 scale.
			attacker.main.AddAnimation(new FA_AnimationGotoNice(attacker.finalMainPosition, attacker.finalMainPosition - attacker.StartOffset * backDelta, 0.25f, delay), false);
			attacker.secondary.AddAnimation(new FA_AnimationScale(Vector3.one * 0.5f, Vector3.one * 0.6f, 0.25f, delay), false);

			float nextDelay = this.getTurnDelay(this.totalTurns + 1);
			attacker.secondary.AddAnimation(new FA_AnimationScale(Vector3.one * 0.6f, Vector3.one * 0.5f, 0.25f, nextDelay), false);
			// The icon shrinks back when the next turn starts, and the character returns 0.5 s
			// earlier; for turn 1 that is at 2.5 s and 2.0 s.
			attacker.main.AddAnimation(new FA_AnimationGotoNice(attacker.finalMainPosition - attacker.StartOffset * backDelta, attacker.finalMainPosition, 0.25f, nextDelay - turnInitialDelay), false);

			IEnumerator<IFightTurnResults> targets = turn.DamagedFightersResults;
			bool first = false;
			targets.Reset();
			while (targets.MoveNext())
			{
				if (targets.Current.DamagedFighter.TroopType == TroopType.NONE)
					continue;

				if (!this.stack.ContainsKey(targets.Current.DamagedFighter.TroopType))
				{
					Debug.LogError("Target " + targets.Current.DamagedFighter.TroopType + " for attacker " + turn.Attacker.TroopType + " was not found");
					continue;
				}
				
				// Copied into a local declared per iteration, so each delayed callback hits its
				// own target rather than whatever the enumerator holds later.
				IFightTurnResults result = targets.Current;
				this.AddDelayedAction(delay, delegate()
					{
						this.stack[result.DamagedFighter.TroopType].Hit(
							result.SustainedDamages, 
							result.RemainingTroopsCount, 0f);
					});
				
				// Only the first valid target plays a sound: the troop sound when that target is
				// an ally, the zombie sound otherwise.
				if (!first)
				{
					first = true;
					if (this.allies.ContainsKey(targets.Current.DamagedFighter.TroopType))
					{
						AddDelayedAction(delay, delegate()
							{
								SoundFxManager.Instance.PlaySound(SoundIds.ANIM_FIGHT_TROOP_DESTROYED);
							});
					}
					else
					{
						AddDelayedAction(delay, delegate()
							{
								SoundFxManager.Instance.PlaySound(SoundIds.ANIM_FIGHT_ZOMBIE_DESTROYED);
							});
					}
				}
			}
			// Remembered so that the next turn's marker slide starts from this slot.
			previousStackIndex = this.stackIndex[turn.Attacker.TroopType];
		}

		private void endFight()
		{
			// Turns off Skip once the fight is winding down.
			this.CanSkip = false;

			int i = 0;
			// Row icons fly up 3 units, each 0.1 s after the previous one, in the order
			// Loop.forEach visits the stack.
			Loop.forEach<KeyValuePair<TroopType, FightAnimationCharacter>>(this.stack, (KeyValuePair<TroopType, FightAnimationCharacter> pair) =>
				{
					var secondary = pair.Value.secondary;
					var from = pair.Value.secondary.Position;
					var to = pair.Value.secondary.Position + Vector3.up * 3f;
					var time = 0.25f;

					secondary.AddAnimation(new FA_AnimationGoto(from, to, time, i++ * 0.1f), false);
				});
			
			this.marker.AddAnimation(new FA_AnimationGoto(this.marker.Position, this.marker.Position + Vector3.up * 3f, 0.25f, 0f), false);
			
			if (this.stackSprite != null)
			{
				this.stackSprite.AddAnimation(new FA_AnimationGoto(this.stackSprite.Position, this.stackSprite.Position + Vector3.up * 3f, 0.25f, 0f), false);
			}
			
			this.allies.End();
			this.enemies.End();

			// Scheduled relative to the current timer value, so the callback runs half a second
			// after endFight.
			AddDelayedAction(0.5f, delegate()
				{
					if(endCallback != null)
						endCallback();
				});
		}

		public void Skip()
		{
			if (!this.CanSkip)
			{
				Debug.Log("You cannot skip the fight animation now");
				return;
			}

			this.CanSkip = false;
			// Clearing the manager drops every pending hit, sound and the scheduled endFight, and
			// zeroes the timer. HasStarted is set again so that actions added afterwards still
			// run.
			this.delayedActionManager.Dispose();
			this.delayedActionManager.HasStarted = true;
			
			this.allies.Skip();
			this.enemies.Skip();
			
			if (this.marker != null)
			{
				this.marker.AddAnimation(new FA_AnimationGoto(this.marker.Position, this.marker.Position + Vector3.up * 4f, 0.25f, 0f), false);
			}
			
			if (this.stackSprite != null)
			{
				this.stackSprite.AddAnimation(new FA_AnimationGoto(this.stackSprite.Position, this.stackSprite.Position + Vector3.up * 3f, 0.25f, 0f), false);
			}
		}

		public void Update()
		{
			this.delayedActionManager.Update();
		}

		public void AddDelayedAction(float time, DelayedActionManager.DelayedActionCallback callback)
		{
			this.delayedActionManager.AddDelayedAction(time, callback);
		}

		public void Reset()
		{
			this.totalTurns = 0;
			this.delayedActionManager.Dispose();
			this.allies.Reset();
			this.enemies.Reset();

			if (this.marker != null)
				this.marker.Dispose();
			
			this.marker = null;

			if (this.stackSprite != null)
				this.stackSprite.Dispose();
			
			this.stackSprite = null;
			
			// Emptying both dictionaries lets the next Start add the same troop types without
			// Dictionary.Add throwing.
			this.stack.Clear();
			this.stackIndex.Clear();
		}

		public void OnGUI()
		{
			GUILayout.Label("Timer: " + this.delayedActionManager.Timer);
		}

		/// <summary>
		/// Runs callbacks at times measured on its own timer. Timer advances only while HasStarted
		/// is true and Paused is false, so pausing freezes every pending action.
		/// </summary>
		public class DelayedActionManager
		{
			public class DelayedAction
			{
				public DelayedAction(float time, DelayedActionCallback callback)
				{
					this.Time = time;
					this.Callback = callback;
				}
				public float Time { get; private set; }
				public DelayedActionCallback Callback { get; private set; }
			}

			public delegate void DelayedActionCallback();

			public bool HasStarted;
			public bool Paused;

			public float Timer { get; private set; }
			List<DelayedAction> delayedActions = new List<DelayedAction>();
			List<DelayedAction> toRemove = new List<DelayedAction>();

			public void AddDelayedAction(float time, DelayedActionCallback callback)
			{
				if (callback != null)
				{
					// Times are stored as absolute timer values, so an action added at Timer 2
					// with time 0.5 fires once Timer passes 2.5.
					this.delayedActions.Add(new DelayedAction(Timer + time, callback));
				}
			}

			public void Update()
			{
				if (!this.HasStarted || this.Paused)
					return;

				this.Timer += Time.deltaTime;
				this.toRemove.Clear();

				for (int i = 0; i < this.delayedActions.Count; i++)
				{
					// The comparison is strict, so an action with time 0 still waits until the
					// timer moves past the time at which it was added.
					if (this.delayedActions[i].Time < this.Timer)
					{
						if (this.delayedActions[i].Callback != null)
							this.delayedActions[i].Callback();
						
						// Fired actions are collected and removed after the loop so that indices
						// stay valid. Actions a callback appends are reached in the same loop but
						// fire only if already due.
						this.toRemove.Add(this.delayedActions[i]);
					}
				}

				for (int i = 0; i < this.toRemove.Count; i++)
				{
					this.delayedActions.Remove(this.toRemove[i]);
				}
			}

			/// <summary>
			/// Stops the timer and drops all actions; the manager can be used again once HasStarted
			/// is set.
			/// </summary>
			public void Dispose()
			{
				this.Timer = 0f;
				this.HasStarted = false;

				this.delayedActions.Clear();
				this.toRemove.Clear();
			}
		}

		public delegate void EndCallback();
	}
}
