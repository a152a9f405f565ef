/*
 * Shows a warning animation while a zombie attack or boss escape runs. The begin events close
 * popups, lock map input, switch the music and instantiate the WarningAnimation prefab. The end
 * events restore input and music and let the animation play out, after which onAnimationEnded
 * destroys it. The anim field links the two branches, so at most one animation exists at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Sound;
using SOLDERA.UI;


namespace ZombieAttacks
{
	/// <summary>
	/// Zombie attack complete.
	/// </summary>
	public class CmdZombieAttackAnimation : BasicController
	{

		private WarningAnimation anim;
		
		private IMusicManager _musicProvider = null;
		
		
		public CmdZombieAttackAnimation(IMusicManager musicProvider)
		{
			_musicProvider = musicProvider;
		}
		
		public override void HandleEvent(string eventType, IEventData data)
		{
			if (eventType == ZombieAttackEvent.EVT_ZOMBIE_WARNING_MODE_BEGAN || eventType == Troops.EnemyEvent.EVT_ENEMY_CTRL_BOSS_ESCAPE_BEGAN)
			{
				//prevent zone comptage overlap effect
				UIContextualHintHeader.Hide();

				//if anim already running quit
				if (anim != null)
				{
					// A second begin event while an animation is still alive is ignored, so the
					// prefab is never stacked.
					return;
				}

				//close results and collect results from eventual rewards for current attack if exists
				List<Popup> activePopups = PopupManager.GetInstance().GetPopups();
				foreach (Popup popup in activePopups)
				{
					if(popup is PopupScoutResult)
					{
						((PopupScoutResult)popup).OnTouchCollect(null);
					}
					else if (popup is PopupFightResult)
					{
						((PopupFightResult)popup).OnTouchCollect(null);
					}
				}

				PopupManager.GetInstance().CloseAllPopups();

				//disable map interactions
				if(null != MapController.Instance)
				{
					MapController.Instance.UnselectAll();
					MapController.Instance.EnableInputs = false;
				}
				

				//play sound
				_musicProvider.PlayTheme(SOLDERA.Sound.SoundIds.WARNING_MODE, 0f, true, 1f);

				//display animation
				GameObject animObj = Object.Instantiate(Resources.Load("Prefabs/FX/WarningAnimation")) as GameObject;
				anim = animObj.GetComponent<WarningAnimation>();
				WarningAnimationMode mode = eventType == ZombieAttackEvent.EVT_ZOMBIE_WARNING_MODE_BEGAN ? WarningAnimationMode.ZOMBIE_ATTACK : WarningAnimationMode.BOSS_ATTACK;

				anim.transform.localScale = Vector3.one;

				anim.SetMode(mode);
				anim.BeginAttack();

			}
			else if (eventType == ZombieAttackEvent.EVT_ZOMBIE_WARNING_MODE_ENDED || eventType == Troops.EnemyEvent.EVT_ENEMY_CTRL_BOSS_ESCAPE_ENDED)
			{
				//enable map interactions
				if(null != MapController.Instance)
				{
					MapController.Instance.EnableInputs = true;
				}

				if (anim != null)
				{
					// The callback is set before EndAttack so the object is destroyed only when
					// the closing animation reports its end, not at once.
					anim.OnAnimationEnded = onAnimationEnded;
					anim.EndAttack();

					//fadeout musique
					_musicProvider.PlayTheme(SoundIds.DEFAULT_THEME_LOOP_1, 0f, false, 1f);
				}
			}
		}

		private void onAnimationEnded()
		{
			if (anim != null)
			{
				if (anim.gameObject != null)
				{
					Object.Destroy(anim.gameObject);
					anim = null;
				}
			}
		}

		#region Dispose

		public override void Dispose()
		{
			// Dispose reuses the end handler so an animation still on screen is destroyed together
			// with the controller.
			onAnimationEnded();
			_musicProvider = null;
			
			base.Dispose();
		}

		#endregion

	}
}
