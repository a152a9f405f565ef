/*
 * MonoBehaviour for the warning overlay. BeginAttack interpolates the Warning node's scale from
 * zero up to its initial scale along AppearCurve, then onIsUnderAttack starts a pulse in Update.
 * EndAttack shrinks from the current scale to zero and finally raises OnAnimationEnded. Awake must
 * run before SetMode, because it resolves the child transforms and localizer that SetMode uses.
 */
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using SOLDERA.Map.Sprite;
using SOLDERA.Utility;

namespace ZombieAttacks
{
	public class WarningAnimation : MonoBehaviour
	{
		private WarningRays rays;
		private Transform warningTransform, titleTransform, subtitleTransform, zombieAttackModeTransform, normalModeTransform;

		private Vector3 titleInitialPosition;

		public AnimationCurve AppearCurve;

		public delegate void EndCallback();
		public EndCallback OnAnimationEnded = null;

		private ILocalizer localizer;

		private FloatInterpolator scaleInterpolator = new FloatInterpolator(0);

		bool isUnderAttack = false;
		Vector3 startScale;
		float t = 0;
		float period = 0.25f;
		float scaleFactor;
		float startAlpha;
		Vector3 initialScale; 
		float raysAlpha;

		private void Awake()
		{
			NGUIUtility.GetInstance().RelateParentChild(NGUIUtility.GetInstance().GetRoot().transform, transform);
			localizer = Plugin.Instance.GetGameActor<ILocalizer>();
			warningTransform = transform.FindChild ("Warning");
			zombieAttackModeTransform = warningTransform.FindChild ("ZombieAttackMode");
			normalModeTransform = warningTransform.FindChild ("NormalMode");
			initialScale = warningTransform.localScale;
			rays = transform.FindChild("Rays").GetComponent<WarningRays>();
			rays.raysMaterial.renderQueue = 9000;

		}

		private void Start()
		{

		}
		
		public void SetMode(WarningAnimationMode mode)
		{
			if (mode == WarningAnimationMode.ZOMBIE_ATTACK) 
			{
				zombieAttackModeTransform.gameObject.SetActive(true);
				normalModeTransform.gameObject.SetActive(false);
				titleTransform = zombieAttackModeTransform.FindChild ("Title");
				subtitleTransform = zombieAttackModeTransform.FindChild ("Subtitle");
				subtitleTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("TITLE_ZOMBIE_ATTACK", "ZOMBIE ATTACK");
			}
			else
			{
				zombieAttackModeTransform.gameObject.SetActive(false);
				normalModeTransform.gameObject.SetActive(true);
				titleTransform = normalModeTransform.FindChild ("Title");
			}
			titleTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("TITLE_WARNING_CAPS", "WARNING");
		}

		public void BeginAttack()
		{
			warningTransform.localScale = Vector3.zero;
			rays.SetRaysAlpha (0f);
			startScale = initialScale;

			startAlpha = 1f; 

			scaleInterpolator.setTarget (0f); 
			scaleInterpolator.setTarget(1f, 0.4f, 0f, AppearCurve);
			// The callback is replaced on each call. If EndAttack comes before the appear
			// interpolation ends, its callback wins and the pulse never starts.
			scaleInterpolator.interpolationEndedCallback = onIsUnderAttack;
		}

		private void onIsUnderAttack()
		{
			isUnderAttack = true;
			// Capturing the live ray alpha here makes it the base of the pulse, which swings
			// between startAlpha and 90% of it.
			startScale = warningTransform.localScale;
			startAlpha = rays.CurrentAlpha;
			t = 0;
		}
			

		public void EndAttack()
		{
			isUnderAttack = false;

			startScale = warningTransform.localScale;
			// Start values come from the live scale and alpha so the shrink begins where the pulse
			// left off, with no jump.
			startAlpha = rays.CurrentAlpha;

			scaleInterpolator.setTarget (1f);
			scaleInterpolator.setTarget(0f, 0.75f, 0f, AppearCurve);
			scaleInterpolator.interpolationEndedCallback = onAnimationEnded;
		}

		private void	onAnimationEnded()
		{
			if (OnAnimationEnded != null)
			{
				OnAnimationEnded();
			}
		}

		private void Update () 
		{
			AnimatedInterpolatorManager.update (Time.time);
			if (scaleInterpolator.isAnimated)
			{
				// While the interpolator runs, its value multiplies the captured start values; for
				// example, a value of 0.5 with startAlpha 1 gives a ray alpha of 0.5.
				warningTransform.localScale = startScale * scaleInterpolator.value;
				rays.SetRaysAlpha (startAlpha *scaleInterpolator.value);
			}

			if (isUnderAttack) {
				float t = this.t  / period;
				// With period 0.25, local t=0 gives sin(-π/2)*0.5+0.5 = 0, the full initialScale,
				// and t=π gives 1, 90% of it. Since t is this.t/period in radians, one full pulse
				// lasts 2π·0.25 ≈ 1.57 s.
				scaleFactor = Mathf.Sin (t - Mathf.PI / 2) * 0.5f + 0.5f;
				warningTransform.localScale = Vector3.Lerp (initialScale, initialScale * 0.9f, scaleFactor);
				raysAlpha = Mathf.Lerp (startAlpha, startAlpha * 0.9f, scaleFactor);
				rays.SetRaysAlpha (raysAlpha);

				this.t += Time.deltaTime;
			}
		}

		private void OnDestroy()
		{
			OnAnimationEnded = null;
		}

	}
}
