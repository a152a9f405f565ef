/*
 * Shows the player's level label and XP progress bar and animates changes. ChangeUserLevel stores
 * the new values in anti-cheat obscured ints. On a level up the bar fills to full, CommRoom plays
 * its level-up animation, and then the bar refills to the new ratio. While that animation runs,
 * further changes are held in updateUserLevel and applied afterwards through OnUpdateUserLevel.
 * Touching the widget toggles an XP hint header.
 */
using System;
using UnityEngine;
using Com.NordeVo.Core;
using CodeStage.AntiCheat.ObscuredTypes;
using SOLDERA.Map.Sprite;
using Soldera.CommRoom;

public class UIUserLevel : MonoBehaviour {
	
	/**
	 * @brief Handles a level change.
	 */
    public delegate void LevelChangeCallback(UIUserLevel userLevel);
	
	private float ANIMATION_TIME_MIN = 0.5f;
	
	private float ANIMATION_TIME_MAX = 2.0f;
	
	private float ANIMATION_TIME_UNIT = 0.0025f;

	/**
	 * @brief event
	 */
	public LevelChangeCallback OnLevelChange = null;
	
	/**
	 * @brief The root of this widget.
	 */
	private Transform			root;
	
	/**
	 * @brief A label widget to show a user's leveling status.
	 */
	private UILabel				levelLabel;
	
	/**
	 * @brief A progress widget to show a user's leveling status.
	 */
	private UISprite			progressSprite;
	
	
	private Users.IUserLevel 	updateUserLevel = null;
	private bool 				updateUserLevelAnimate = true;
	
	private FloatInterpolator 	progressInterpolator = new FloatInterpolator(0.0f);
	
	private bool				isRunningLevelUpAnimation = false;

/// Obscured variables
	private ObscuredInt level				= int.MinValue;
	private ObscuredInt lastLevel			= int.MinValue;
	
	private ObscuredInt runningXP			= int.MinValue;
	private ObscuredInt lastRunningXP		= int.MinValue;
	
	private ObscuredInt missingXP			= int.MinValue;
	private ObscuredInt lastMissingXP		= int.MinValue;
	
	private float runningXPRatio 			= float.MinValue;
	
	private float beforeAnimationTime 		= float.MinValue;
	private float afterAnimationTime 		= float.MinValue;
	

	private ZombieAttacks.IZombieAttackGlobalManager __zombieAttackProvider = null;
	/// <summary>
	/// This provider and the ones below are fetched from Plugin on first use and then cached.
	/// </summary>
	private ZombieAttacks.IZombieAttackGlobalManager _zombieAttackProvider {
		get {
			if (__zombieAttackProvider != null)
			{
				return __zombieAttackProvider;
			}
			return __zombieAttackProvider = Plugin.Instance.GetGameActor<ZombieAttacks.IZombieAttackGlobalManager>();
		}
	}

	private Boss.IZombieBossProvider _bossProvider;
	private Boss.IZombieBossProvider bossProvider {
		get {
			if (_bossProvider == null) 
			{
				_bossProvider = Plugin.Instance.GetGameActor<Boss.IZombieBossProvider>();
			}
			return _bossProvider;
		}
	}

	public void Awake() {
		root 				= gameObject.transform;
		levelLabel			= root.FindChild("Level").GetComponent<UILabel>();
		progressSprite		= root.FindChild("Progress").GetComponent<UISprite>();
		
		progressSprite.fillAmount = 0.0f;
	}

	public void Start() {

	}

	/**
	 * @brief Randomizes the crypto keys of the obscured values.
	 */
	private void UpdateCryptoKey() {
		
		level.RandomizeCryptoKey();
		lastLevel.RandomizeCryptoKey();
		
		runningXP.RandomizeCryptoKey();
		lastRunningXP.RandomizeCryptoKey();
		
		missingXP.RandomizeCryptoKey();
		lastMissingXP.RandomizeCryptoKey();
	}

	private Com.NordeVo.Localization.ILocalizer __localizer;
    private Com.NordeVo.Localization.ILocalizer _localizer {
        get 
		{
			if (__localizer != null) 
			{
				return __localizer;
			}

			return __localizer = Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
        }
    }

	private Users.IUserLevelManager __userLevelProvider;
	private Users.IUserLevelManager _userLevelProvider {
		get 
		{
			if (__userLevelProvider != null) 
			{
				return __userLevelProvider;
			}
			
			return __userLevelProvider = Plugin.Instance.GetGameActor<Users.IUserLevelManager>();
		}
	}
	
	/**
	 * @brief Changes a user level with an animation.
	 * 
	 * @param userLevel User's level with information.
	 */
	public void ChangeUserLevel(Users.IUserLevel userLevel) {	
		ChangeUserLevel(userLevel, true);
	}
	
	/**
	 * @brief Changes a user level.
	 * 
	 * @param userLevel User's level with information.
	 * @param animate Animation status.
	 */
	public void ChangeUserLevel(Users.IUserLevel userLevel, bool animate) {
		
		// While the level-up animation runs, only the latest change is kept; an earlier queued one
		// is overwritten.
		if (isRunningLevelUpAnimation) 
		{
			updateUserLevel 		= userLevel;
			updateUserLevelAnimate 	= animate;
			return;
		}
		
		lastLevel 	= level;
		level 		= userLevel.LevelIndex;
		
		lastRunningXP 	= runningXP;
		lastMissingXP 	= missingXP;
		
		runningXP 	= userLevel.RunningXp;
		missingXP 	= userLevel.MissingXp;		
		
		runningXPRatio = userLevel.RunningXpRatio;
		
		
		// The immediate path is taken when animation is off or this is the first value: the label
		// uses LevelName and the bar jumps straight to the ratio.
		if (!animate || (int)lastLevel == int.MinValue) 
		{
			levelLabel.text 		= userLevel.LevelName;
			progressSprite.fillAmount 	= runningXPRatio;
				
			progressInterpolator.setTarget(runningXPRatio);
		} 
		else 
		{
			OnBeforeLevelUpAnimation();
		}
		
		updateUserLevel = null;
		updateUserLevelAnimate = true;
		
		// Keys are re-randomized after each applied change.
		UpdateCryptoKey();
	}
	
	/**
	 * @brief Gets a interpolator time.
	 * 
	 * @param value The value I would like to know.
	 */
	private float GetTime(float value) {
		// The time is 0.0025 s per XP, clamped to 0.5–2 s: 400 XP gives 1.0 s, while 100 XP gives
		// 0.25, which is raised to 0.5.
		float result = value * ANIMATION_TIME_UNIT;
		
		if (result < ANIMATION_TIME_MIN) {
			result = ANIMATION_TIME_MIN;
		} 
		else if (result > ANIMATION_TIME_MAX) {
			result = ANIMATION_TIME_MAX;
		}
		
		return result;
	}
	
	/**
	 * @brief What's going to happen before a level up animation.
	 */
	private void OnBeforeLevelUpAnimation() {
		
		// Shows the previous level as its index plus one until the bar reaches full.
		levelLabel.text = (lastLevel + 1).ToString();

		// On the same level, the bar eases straight to the new ratio, timed by the XP gained.
		if (level == lastLevel) 
		{
			// After an animation
			afterAnimationTime = GetTime(runningXP - (int)lastRunningXP);
			
			OnAfterLevelUpAnimation();
		} 
		else 
		{

			// Across a level, the time is split by XP. With 300 missing on the old level and 100
			// on the new, the total is 400 XP and 1.0 s, so 0.75 s to fill and 0.25 s after.
			float totalXP = lastMissingXP + runningXP;			
			float totalTime = GetTime(totalXP);
			
			// Before an animation
			beforeAnimationTime = totalTime * ((int)lastMissingXP / totalXP);
			
			// After an animation
			afterAnimationTime = totalTime *  ((int)runningXP / totalXP);
			
			if (progressInterpolator.value >= 1.0f) {
				progressInterpolator.setTarget(0.0f);
			}
			
			progressInterpolator.setTarget(1.0f, beforeAnimationTime, AnimatedInterpolationMode.Linear);				
			// OnInitiateLevelUpAnimationDelay is registered as the interpolator's end callback to
			// continue the sequence once the bar is full.
			progressInterpolator.interpolationEndedCallback = OnInitiateLevelUpAnimationDelay;
		}
	}
	
	private void OnInitiateLevelUpAnimationDelay() {
		levelLabel.text 			= (level + 1).ToString();
		progressSprite.fillAmount 	= 1.0f;
		// The flag stops Update from overwriting the full bar and makes ChangeUserLevel queue new
		// values.
		isRunningLevelUpAnimation 	= true;
		
		// Invoke looks methods up by name, so renaming the targets breaks this chain.
		Invoke("OnStartLevelUpAnimation", 0.1f);
	}
	
	private void OnStartLevelUpAnimation() {
        CommRoom.instance.PlayLevelUpAnimation();
        // Registers OnAfterLevelUpAnimation as CommRoom's completion delegate.
        CommRoom.instance.OnOverLevelUpAnimation = OnAfterLevelUpAnimation;
	}
	
	/**
	 * @brief What's going to happen after a level up animation.
	 */
	public void OnAfterLevelUpAnimation() {
		
		
		if (progressInterpolator.value >= 1.0f) {
			progressInterpolator.setTarget(0.0f);
		}
			
		// The bar animates to the new ratio over afterAnimationTime. The end callback is cleared
		// so that reaching the target does not restart the level-up step.
		progressInterpolator.setTarget(runningXPRatio, afterAnimationTime, AnimatedInterpolationMode.Linear);
		progressInterpolator.interpolationEndedCallback = null;
		
		isRunningLevelUpAnimation 	= false;
		
		// Any change queued during the animation is applied after 0.1 s.
		Invoke("OnUpdateUserLevel", 0.1f);
	}
	
	/**
	 * @brief When the game data update after a level up animation.
	 */
	public void OnUpdateUserLevel() {
		
		if (updateUserLevel == null) {
			return;
		}
		
		ChangeUserLevel(updateUserLevel, updateUserLevelAnimate);
		
		updateUserLevel			= null;
		updateUserLevelAnimate 	= true;
	}

	public void Update () {

		if (isRunningLevelUpAnimation) return;
	
		progressSprite.fillAmount = progressInterpolator.value;
	}

    /**
	 * @brief UITouch delegate.
	 * @param transform A touched widget.
	 */
	public void OnTouch(Transform transform) {

		// Touches are ignored during a zombie warning or boss runway mode; a level hint that is
		// already open is closed instead of reopened.
		if (_zombieAttackProvider.IsInWarningMode || bossProvider.IsInRunwayMode)
		{
			return;
		}

		if (UIContextualHintHeader.Instance != null && UIContextualHintHeader.CurrentAlignment == UIContextualHintHeader.Alignment.Level)
		{
			UIContextualHintHeader.Hide();
			return;
		}

		UIContextualHintHeader contextualHintHeader = UIContextualHintHeader.CreateContextualHints();
		contextualHintHeader.transform.parent = this.transform;
		// The hint arguments are the current level's index plus one, its running XP and its total
		// XP, all read from the level manager.
		contextualHintHeader.Show(Vector3.zero, UIContextualHintHeader.Alignment.Level, _localizer.GetLocalizedText("HINT_HEADER_XP", new[] {(_userLevelProvider.CurrentLevel.LevelIndex+1).ToString(), _userLevelProvider.CurrentLevel.RunningXp.ToString(), _userLevelProvider.CurrentLevel.TotalXp.ToString()}, "[000000]Experience level {0} \n\nExperience points to next level: \n{1}/{2}[-] \n\n [999999]Earn Experience Points by: \n- Constructing and upgrading vehicles \n- Constructing and upgrading buildings \n- Upgrading troops at the recruitment vehicle[-]"), 450);
	}

	private void OnDestroy(){
		// Hides any open hint when this widget is destroyed.
		UIContextualHintHeader.Hide();
	}
}
