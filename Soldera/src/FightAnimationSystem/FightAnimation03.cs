/*
 * Plays a fight overlay on the map: two bars swing in, a versus quad shrinks and fades in, and up
 * to three ally and three enemy portrait quads slide toward the centre and bounce every few
 * seconds. When the fight ends, defeated portraits flash red and fade, survivors slide back, the
 * overlay retracts, and an end event is dispatched. Interpolators hold all animated state; calls
 * only set their targets, and Update copies their current values onto transforms and materials
 * each frame. startFight must come before killCharacters or endFight, and endFight waits until the
 * one-second intro has finished. The second namespace holds a delay-then-progress base for sprite
 * animations, plus several position and scale animations built on it.
 */
using UnityEngine;
using System.Collections.Generic;

using SOLDERA.Map;
using SOLDERA.Map.Utils;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Managers;
using Com.NordeVo.Core.Event;
using SOLDERA.Sound;
using Boss;
using Troops;
using System;
using Com.NordeVo.Core;
using FightAnimationSystem;

public class FightAnimation03: MonoBehaviourDispatcher 
{
	private enum Team
	{
		Allies,
		Enemies
	}
	
	public Transform bars;
	public Transform bar01;
	public Transform bar02;
	public Transform animationCamera;
	public Transform vsQuad;
	
	/// <summary>
	/// Each interpolator below is created in Awake at its idle value; reset sets the same values
	/// again, and endFight animates back to them.
	/// </summary>
	private Vector3_Interpolator barsRotation;
	private Vector3_Interpolator bar01Position;
	private Vector3_Interpolator bar02Position;
	private FloatInterpolator cameraShakeValue;
	
	private FloatInterpolator barTransition;
	private Vector3_Interpolator bar01Position2;
	private Vector3_Interpolator bar02Position2;
	
	private Vector3_Interpolator vsScale;
	private ColorInterpolator vsColor;		
	
	public AnimationCurve bounce;
	
	public Material characterMaterial;
	/// <summary>
	/// Static so that each Character constructor can take the shared material without a reference
	/// to the inspector field; Awake assigns it before any Character is built.
	/// </summary>
	public static Material charMat;
	public AnimationCurve characterMotion;
	public AnimationCurve characterShake;
	
	private const int characterCount = 3;
	
	[HideInInspector]
	public InspectorTextureDictionary allies = new InspectorTextureDictionary();
	[HideInInspector]
	public InspectorTextureDictionary enemies = new InspectorTextureDictionary();
	[HideInInspector]
	public InspectorTextureDictionary bosses = new InspectorTextureDictionary();
	
	/// <summary>
	/// Holds every renderer that display toggles and setRenderersRenderQueue adjusts: both bars,
	/// the versus quad, and all six portraits, keyed by name.
	/// </summary>
	private Dictionary<string, Renderer> togglableRenderers = new Dictionary<string, Renderer>();

	private IZombieBossProvider bossProvider;
	
	public override void Awake()
	{
		base.Awake();

        // Looked up once and read only when the defending enemy is a zombie boss.
        bossProvider = Plugin.Instance.GetGameActor<IZombieBossProvider>();

		barsRotation = new Vector3_Interpolator(Vector3.zero);
		// The bars and the versus quad both trigger a camera shake when their animation ends, so
		// the shake lands on their impact.
		barsRotation.interpolationEndedCallback = cameraShake; 
		
		bar01Position = new Vector3_Interpolator(Vector3.up * 3);
		bar02Position = new Vector3_Interpolator(Vector3.up * -3);

		bar01Position2 = new Vector3_Interpolator(Vector3.up * 2.53f);
		bar02Position2 = new Vector3_Interpolator(Vector3.up * -2.53f);
		
		barTransition = new FloatInterpolator(0);
		
		togglableRenderers.Add("bar01", bar01.GetChild(0).GetComponent<Renderer>());
		togglableRenderers.Add("bar02", bar02.GetChild(0).GetComponent<Renderer>());
		// The two bars get opposite _Direction values so their shader transition runs in mirrored
		// directions.
		togglableRenderers["bar01"].material.SetFloat("_Direction", -1);
		togglableRenderers["bar02"].material.SetFloat("_Direction", 1);
		
		cameraShakeValue = new FloatInterpolator(0);
		
		charMat = characterMaterial;
		
		// With three characters, offset is 2 and iOffset runs -1, 0, 1, so the portraits stack
		// around the centre line.
		float offset = characterCount - 1;
		
		vsScale = new Vector3_Interpolator(Vector3.one * 10);
		vsScale.interpolationEndedCallback = this.cameraShake;
		
		vsColor = new ColorInterpolator(new Color(1, 1, 1, 0));
		
		togglableRenderers.Add("vs", vsQuad.GetComponent<Renderer>());
		
		for (int i = 0; i < characterCount; i++)
		{	
			// Example: for ally 0, iOffset is -1, giving start (-6.45, -1.25, -2.1), end (-2.95,
			// -1.25, -2.1) and delay 0.5; ally 2 gets delay 0.1.
			float iOffset = (-offset * 0.5f) + i;
			
			Vector3 start = new Vector3(-6.0f + iOffset * 0.45f, iOffset * 1.25f, -2 + iOffset * 0.1f);
			Vector3 end = new Vector3(-2.5f + iOffset * 0.45f, iOffset * 1.25f, -2 + iOffset * 0.1f);
			float delay = 0.5f - 0.2f * i;
			
			Character ally = new Character(this, null, start, end, 0 + delay, characterMotion, characterShake, true);
			
			togglableRenderers.Add("Ally " + i, ally.renderer);
			alliesCharacters.Add(ally);
		}	
		
		for (int i = 0; i < characterCount; i++)
		{
			float iOffset = (-offset * 0.5f) + i;
			
			Vector3 start = new Vector3(6.0f + iOffset * 0.45f, iOffset * 1.25f, -2 + iOffset * 0.1f);
			Vector3 end = new Vector3(2.5f + iOffset * 0.45f, iOffset * 1.25f, -2 + iOffset * 0.1f);
			// Enemies mirror the allies on the x axis and start 0.1 s later, so their delays are
			// 0.6, 0.4 and 0.2.
			float delay = 0.5f - 0.2f * i + 0.1f;
			
			Character enemy = new Character(this, null, start, end, 0 + delay, characterMotion, characterShake, false);
			
			togglableRenderers.Add("Enemy " + i, enemy.renderer);
			enemiesCharacters.Add(enemy);
		}
		
		setRenderersRenderQueue();
		
		// Everything starts hidden; startFight makes it visible.
		display(false);
	}
	
	/// <summary>
	/// Toggles between starting and ending a fight without any game data.
	/// </summary>
	private void run()
	{
		if (!isFighting)
		{
			startFight((ITerritory)null);
		}
		else
		{
			killCharacters(null);
			endFight();
		}
		
		isFighting = !isFighting;
	}

	private bool isFighting;

	private bool startAnimationActive = false;
	private bool awaitingStartAnimationEnd;
	/// <summary>
	/// Drives all visuals from interpolator values, so state changes only need to set targets.
	/// </summary>
	private void Update()
	{
		// Finishes an endFight that was deferred because it arrived during the intro.
		if (awaitingStartAnimationEnd && !startAnimationActive)
		{
			endFight();
		}

		bar01.position = bar01Position.value;
		bar02.position = bar02Position.value;
		
		bar01.rotation = Quaternion.Euler(barsRotation.value);
		bar02.rotation = Quaternion.Euler(barsRotation.value);
		
		togglableRenderers["bar01"].transform.localPosition = bar01Position2.value;
		togglableRenderers["bar02"].transform.localPosition = bar02Position2.value;
		
		togglableRenderers["bar01"].material.SetFloat("_Transition", barTransition.value);
		togglableRenderers["bar02"].material.SetFloat("_Transition", barTransition.value);
		
		// The bar shader receives the camera's current x offset, so the bars follow the shake.
		togglableRenderers["bar01"].material.SetFloat("shake", animationCamera.position.x);
		togglableRenderers["bar02"].material.SetFloat("shake", animationCamera.position.x);
		
		if (useCameraShake)
		{
			// Sways the camera along x with amplitude cameraShakeValue × parent x scale, at a
			// fixed z of -10; once useCameraShake is false, the camera is no longer written.
			animationCamera.position = Vector3.right * Mathf.Sin(Time.time * 100) * cameraShakeValue.value * transform.parent.localScale.x + Vector3.forward * -10;
		}
		
		vsQuad.localScale = vsScale.value;
		togglableRenderers["vs"].material.SetColor("_Color", vsColor.value);
		
		for (int i = 0; i < alliesCharacters.Count; i++)
		{
			alliesCharacters[i].update();
		}
			
		for (int i = 0; i < enemiesCharacters.Count; i++)
		{
			enemiesCharacters[i].update();
		}
	}
	
	/// <summary>
	/// Sets all targets back to their idle values and cancels pending Invoke calls from any earlier
	/// fight, so a stale startFightEnd or bounce cannot fire during the new one.
	/// </summary>
	private void reset()
	{
		barsRotation.setTarget(Vector3.zero);
		bar01Position.setTarget(Vector3.up * 3);
		bar02Position.setTarget(Vector3.up * -3);
		
		bar01Position2.setTarget(Vector3.up * 2.53f);
		bar02Position2.setTarget(Vector3.up * -2.53f);
		
		barTransition.setTarget(0);
		
		vsScale.setTarget(Vector3.one * 10);
		vsColor.setTarget(new Color(1.0f, 1.0f, 1.0f, 0.0f));
		
		for (int i = 0; i < alliesCharacters.Count; i++)
		{
			alliesCharacters[i].reset();
		}
		
		for (int i = 0; i < enemiesCharacters.Count; i++)
		{
			enemiesCharacters[i].reset();
		}
		
		CancelInvoke();
	}
	
	private void setRenderersRenderQueue()
	{
		Loop.forEach<KeyValuePair<string, Renderer>>(
			togglableRenderers, (KeyValuePair<string, Renderer> pair) => {
				// A very high render queue makes the overlay draw after the map geometry.
				pair.Value.material.renderQueue = 5000;
			}
		);
	}

	private void display(bool mode)
	{
		Loop.forEach<KeyValuePair<string, Renderer>>(
			togglableRenderers, (KeyValuePair<string, Renderer> pair) => {
				pair.Value.enabled = mode;
			}
		);
	}
	
	private bool useCameraShake = true;
	/// <summary>
	/// Passes boss data only when the territory's enemy is a zombie boss; otherwise, zombieBoss
	/// stays null and the normal enemy layout is used.
	/// </summary>
	public void startFight(ITerritory fightTerritory)
	{
		List<ITroopUnit> allies = fightTerritory.Army.GetUnitsAsList();
		ITroopArmy enemies = fightTerritory.Enemy.Army;
		IZombieBossData zombieBoss = null;
		
		if (fightTerritory.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS)
		{
			var tmp = bossProvider.CurrentBossData;
			zombieBoss = tmp;
		}
		
		startFight(allies, enemies, zombieBoss);
	}
	
	/// <summary>
	/// Task fights use the task's army as the enemy and never show a boss.
	/// </summary>
	public void startFight(ITerritory fightTerritory, ITaskInstant task)
	{
		startFight(fightTerritory.Army.GetUnitsAsList(), task.TaskArmy, null);
	}

	private void startFight(List<ITroopUnit> allies, ITroopArmy enemies, IZombieBossData zombieBoss)
	{
		// Map input, map UI and island rebuilds are suspended until endFight and enableMap restore
		// them.
		MapController.Instance.EnableInputs = false;

		MapManagerProvider.MapUIManager.EnableMapUI = false;
		Map.Instance.getLayer<MapLayerTerritoryIslands>().PreventRebuild = true;

		SoundFxManager.Instance.PlaySound(SoundIds.OPEN_FIGHT);
		
		reset();
		
		useCameraShake = true;
		
		display(true);
		
		// All bar and versus animations use the bounce curve; the versus quad and the bar shader
		// transition start 0.5 s in, after the bars arrive.
		barsRotation.setTarget(Vector3.forward * 75, 0.5f, 0, bounce);
		
		bar01Position.setTarget(new Vector3(0, 0, 0), 0.5f, 0, bounce);
		bar02Position.setTarget(new Vector3(0, 0, 0), 0.5f, 0, bounce);

		bar01Position2.setTarget(new Vector3(-2, 2.53f, 0), 0.5f, 0, bounce);
		bar02Position2.setTarget(new Vector3(2, -2.53f, 0), 0.5f, 0, bounce);
		
		barTransition.setTarget(1, 0.75f, 0.5f, AnimatedInterpolationMode.Linear);
		
		vsScale.setTarget(Vector3.one * 2, 0.5f, 0.5f, bounce);
		vsColor.setTarget(Color.white, 0.5f, 0.5f, AnimatedInterpolationMode.Linear);
		
		// Hides every portrait first, so slots without a unit stay invisible.
		for (int i = 0; i < alliesCharacters.Count; i++)
		{
			alliesCharacters[i].clearTexture();
		}
		
		for (int i = 0; i < enemiesCharacters.Count; i++)
		{
			enemiesCharacters[i].clearTexture();
		}
		
		for (int i = 0; i < allies.Count; i++)
		{
			//Fallback is soldier but will never actually be used
			
			alliesCharacters[alliesCharacters.Count - i - 1].setCharacter(allies[i].TroopType, 4, allies[i].SoldiersCount);
		}
		
		if (zombieBoss == null)
		{
			// No boss, we just set up the enemies as planned
			if (enemies != null)
			{
				for (int i = 0; i < enemies.GetUnitsAsList().Count; i++)
				{
					// Enemy unit i goes to slot 2 - i, matching the reversed order used for
					// allies.
					enemiesCharacters[2 - i].setCharacter(enemies.GetUnitsAsList()[i].TroopType, 6, enemies.GetUnitsAsList()[i].SoldiersCount);
				}	
			}
		}
		else
		{
			// In case of a boss, we need to make sure it's always in the middle,
			// even if it's the only unit.
			
			// If the boss isn't the only enemy...
			if (enemies != null && enemies.GetUnitsAsList().Count > 0)
			{
				enemiesCharacters[2].setCharacter(enemies.GetUnitsAsList()[0].TroopType, 6, enemies.GetUnitsAsList()[0].SoldiersCount);
			}
			
			// The boss
			enemiesCharacters[1].setCharacter(TroopType.ZOMBIE_TYPE_BOSS, 6, 1, zombieBoss.BossIndex);
			
			// If the boss isn't the only enemy...
			if (enemies != null && enemies.GetUnitsAsList().Count > 1)
			{
				enemiesCharacters[0].setCharacter(enemies.GetUnitsAsList()[1].TroopType, 6, enemies.GetUnitsAsList()[1].SoldiersCount);				
			}
			
			
		}
		
		// The first bounce comes at 0.75 s and repeats every 3 s until CancelInvoke.
		InvokeRepeating("bounceCharacters", 0.75f, 3);
		
		Invoke("startFightEnd", 1);
		// Marks the one-second intro as running; endFight checks this flag and defers while it is
		// true.
		startAnimationActive = true;
	}
	
	private void startFightEnd()
	{
		startAnimationActive = false;
	}
	
	/// <summary>
	/// Resets the shake amount to 0, then animates it to 0.25 over 0.25 s in Bounce mode.
	/// </summary>
	private void cameraShake()
	{
		cameraShakeValue.setTarget(0);
		cameraShakeValue.setTarget(0.25f, 0.25f, AnimatedInterpolationMode.Bounce);
	}
	
	/// <summary>
	/// Staggers the bounces: allies start at 0.1, 0.2 and 0.3 s, enemies at 0.5, 0.6 and 0.7 s.
	/// </summary>
	private void bounceCharacters()
	{
		for (int i = 0; i < enemiesCharacters.Count; i++)
		{
			enemiesCharacters[i].bounce(0.5f + 0.1f * i);
		}
		
		for (int i = 0; i < alliesCharacters.Count; i++)
		{
			alliesCharacters[i].bounce(0.1f + 0.1f * i);
		}
	}
	
	private Character getAlly(TroopType unitType)
	{
		return getCharacter(unitType, alliesCharacters);
	}
	
	private Character getEnemy(TroopType unitType)
	{
		return getCharacter(unitType, enemiesCharacters);
	}
	
	/// <summary>
	/// Returns the first slot with the given type, or null; with duplicate types, only the first
	/// match is found.
	/// </summary>
	private Character getCharacter(TroopType unitType, List<Character> characterList)
	{
		for (int i = 0; i < characterList.Count; i++)
		{
			if (characterList[i].unitType == unitType)
			{
				return characterList[i];
			}
		}
		
		return null;
	}
	
	private List<Character> enemiesCharacters = new List<Character>();
	private List<Character> alliesCharacters = new List<Character>();
	
	private bool isDeadAlly(TroopType unitType, int unitLosses)
	{
		return isDeadCharacter(unitType, unitLosses, alliesCharacters);
	}
	
	private bool isDeadEnemy(TroopType unitType, int unitLosses)
	{
		return isDeadCharacter(unitType, unitLosses, enemiesCharacters);
	}
	
	/// <summary>
	/// A side counts as dead when its loss count equals the number of soldiers the slot showed.
	/// </summary>
	private bool isDeadCharacter(TroopType unitType, int unitLosses, List<Character> characterList)
	{
		for (int i = 0; i < characterList.Count; i++)
		{
			if (characterList[i].unitType == unitType && characterList[i].unitCount == unitLosses)
			{
				return true;
			}
		}
		
		return false;
	}
	
	private List<Character> aliveCharacters = new List<Character>();
	private List<Character> deadCharacters = new List<Character>();

	/// <summary>
	/// Assumes every slot survives, then moves a slot from aliveCharacters to deadCharacters for
	/// each loss report that wiped it out. A null result just ends the fight with everyone alive.
	/// </summary>
	public void killCharacters(Fight.IFight fightResult)
	{
		float delay = 0.25f;
		
		aliveCharacters.Clear();
		
		aliveCharacters.AddRange(alliesCharacters);
		aliveCharacters.AddRange(enemiesCharacters);
		
		if (fightResult == null)
		{
			endFight(delay);
			return;
		}
				
		IEnumerator<Fight.IFighterState> meLosses = fightResult.MeLosses;
		while (meLosses.MoveNext())
		{
			var meLoss = meLosses.Current;
			if (isDeadAlly(meLoss.FighterId.TroopType, meLoss.FightersCount))
			{
				Character ally = getAlly(meLoss.FighterId.TroopType);

				// getAlly finds a slot here because isDeadAlly has just matched the same type.
				deadCharacters.Add(ally);
				aliveCharacters.Remove(ally);
			}
		}
		
		IEnumerator<Fight.IFighterState> opponentLosses = fightResult.OpponentLosses;
		while (opponentLosses.MoveNext())
		{
			var opponentLoss = opponentLosses.Current;
			if (isDeadEnemy(opponentLoss.FighterId.TroopType, opponentLoss.FightersCount))
			{
				Character enemy = getEnemy(opponentLoss.FighterId.TroopType);
				deadCharacters.Add(enemy);
				
				aliveCharacters.Remove(enemy);
			}
		}

		endFight(delay);
	}
	
	/// <summary>
	/// If the intro is still running, only raises the flag; Update calls back once startFightEnd
	/// clears it, and additionalDelay is not kept in that case.
	/// </summary>
	public void endFight(float additionalDelay = 0)
	{
		if (startAnimationActive)
		{
			awaitingStartAnimationEnd = true;
			return;
		}
		
		SoundFxManager.Instance.PlaySound(SoundIds.CLOSE_FIGHT);
		
		awaitingStartAnimationEnd = false;
		
		// Stops the repeating bounce before the exit animation starts.
		CancelInvoke();
		
		while (deadCharacters.Count > 0)
		{
			// Picks dead portraits in random order and spaces their deaths 0.15 s apart.
			int random = UnityEngine.Random.Range(0, deadCharacters.Count - 1);
			
			deadCharacters[random].die(additionalDelay);
			deadCharacters.RemoveAt(random);
			
			additionalDelay += 0.15f;
		}

		// Example: with two dead and a starting delay of 0.25, deaths happen at 0.25 and 0.4 s,
		// and the delay becomes 0.55 + 0.75 = 1.3 s; survivors, bars and the versus quad then
		// retract at 1.3 s, the event fires at 1.3 s, and the overlay hides at 1.8 s.
		additionalDelay += 0.75f;
		
		for (int i = 0; i < aliveCharacters.Count; i++)
		{
			aliveCharacters[i].back(additionalDelay);
		}
		
		barsRotation.setTarget(Vector3.zero, 0.5f, additionalDelay);
	
		bar01Position.setTarget(Vector3.up * 3, 0.5f, additionalDelay);
		bar02Position.setTarget(Vector3.up * -3, 0.5f, additionalDelay);

		bar01Position2.setTarget(Vector3.up * 2.53f, 0.5f, additionalDelay);
		bar02Position2.setTarget(Vector3.up * -2.53f, 0.5f, additionalDelay);
		
		barTransition.setTarget(0, 0.5f, additionalDelay, AnimatedInterpolationMode.Linear);
		
		vsScale.setTarget(Vector3.zero, 0.25f, additionalDelay);
		vsColor.setTarget(new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.25f, additionalDelay, AnimatedInterpolationMode.Linear);
		
		useCameraShake = false;
		
		Invoke("dispatchFightEnd", additionalDelay);
		Invoke("endDisplay", additionalDelay + 0.5f);
		// Map input comes back after a fixed 0.5 s, no matter how long the exit animation takes.
		Invoke("enableMap", 0.5f);

		Map.Instance.getLayer<MapLayerTerritoryIslands>().PreventRebuild = false;
	}

	void enableMap()
	{
		MapController.Instance.EnableInputs = true;
		MapManagerProvider.MapUIManager.EnableMapUI = true;
	}
	
	private void dispatchFightEnd()
	{
		MusicManager.Instance.PlayTheme(SoundIds.DEFAULT_THEME_LOOP_1, 0, false, 0.5f);
		
		// Listeners receive this after the exit animation starts, but before endDisplay hides the
		// overlay.
		DispatchEvent("FightAnimation_DID_END");
	}
	
	private void endDisplay()
	{
		display(false);
	}
	
	/// <summary>
	/// One portrait slot; it owns a quad it creates under the overlay's parent and animates
	/// position, scale and tint through its own interpolators.
	/// </summary>
	private class Character
	{
		public const float normalCharacterScale = 2.25f;			
		public const float largeCharacterScale = 2.75f;			
		
		public Renderer renderer
		{
			// Looked up on each access instead of being cached.
			get {return quad.GetComponent<Renderer>();}
		}
		
		public TroopType unitType
		{
			get; private set;
		}
		
		public int unitCount
		{
			get; private set;
		}
		
		public float currentScale
		{
			// Scale a bounce starts from; set by setCharacter and 0 until then.
			get; private set;
		}
		
		public bool IsAlly
		{
			get; private set;
		}
		
		private FightAnimation03 parent;
		
		private Texture2D texture;
		
		private Vector3 startPosition;
		private Vector3 endPosition;
		
		private float delay;
		
		private Vector3_Interpolator interpolator;
		private Vector3_Interpolator scaleInterpolator;
		private Transform transform;
		
		private AnimationCurve characterMotion;
		private AnimationCurve characterShake;
		
		private ColorInterpolator color;
		
		private GameObject quad;
		
		public Character(FightAnimation03 parent, Texture2D texture, Vector3 startPosition, Vector3 endPosition, float delay, AnimationCurve characterMotion, AnimationCurve characterShake, bool isAlly)
		{
			IsAlly = isAlly;
			
			this.parent = parent;
			
			this.texture = texture;
			
			this.startPosition = startPosition;
			this.endPosition = endPosition;
			
			this.delay = delay;
			
			this.characterMotion = characterMotion;
			this.characterShake = characterShake;
			
			unitType = TroopType.NONE;
			unitCount = 0;
			
			interpolator = new Vector3_Interpolator(startPosition);
			// Output is not clamped, so motion curves that overshoot are followed past the end
			// position.
			interpolator.clampOutput = false;
			
			scaleInterpolator = new Vector3_Interpolator(Vector3.one * normalCharacterScale);
			
			quad = GameObject.CreatePrimitive(PrimitiveType.Quad);
			// The collider is removed so the quad is visual only.
			UnityEngine.Object.Destroy(quad.GetComponent<Collider>());
			
			if (this.texture != null)
			{
				quad.name = this.texture.name;
			}
			
			quad.layer = LayerMask.NameToLayer("UI");
			
			transform = quad.transform;
			
			// Sibling of the overlay, so its positions share the parent's local space and scale.
			transform.parent = parent.transform.parent;
			transform.localPosition = startPosition;
			transform.localScale = scaleInterpolator.value;
			
			transform.GetComponent<Renderer>().material = FightAnimation03.charMat;
			// Reading material gives each quad its own material instance, so texture and tint
			// changes stay per portrait.
			transform.GetComponent<Renderer>().material.mainTexture = texture;
			
			color = new ColorInterpolator(Color.white);
		}

		public void reset()
		{
			// Moves back to start, then slides to the end position after this slot's fixed delay.
			interpolator.setTarget(startPosition);
			interpolator.setTarget(endPosition, 0.25f, delay, characterMotion);
			
			color.setTarget(Color.white);
		}

		public void back(float delay)
		{
			interpolator.setTarget(startPosition, 0.5f, delay, characterMotion);
		}

		public void update()
		{
			transform.localPosition = interpolator.value;
			transform.localScale = scaleInterpolator.value;
			
			transform.GetComponent<Renderer>().material.color = color.value;
		}
		
		public void bounce(float delayOffset)
		{
			scaleInterpolator.setTarget(Vector3.one * currentScale * 1.1f, 0.25f, delayOffset, AnimatedInterpolationMode.Bounce);
		}
		
		public void die(float delayOffset)
		{
			color.setTarget(new Color(0.75f, 0, 0, 1), 0.25f, delayOffset, AnimatedInterpolationMode.Linear);
			color.interpolationEndedCallback = this.fadeOut;
			
			string sound = IsAlly? SoundIds.ANIM_FIGHT_TROOP_DESTROYED : SoundIds.ANIM_FIGHT_ZOMBIE_DESTROYED;
			SoundFxManager.Instance.PlaySound(sound);

			// Sound plays at once, while the red tint and shake wait delayOffset; the shake target
			// lies 0.5 × parent scale to the right, so distances follow the overlay's size.
			interpolator.setTarget(transform.localPosition + Vector3.right * 0.5f * transform.parent.localScale.x, 0.25f, delayOffset, characterShake);
		}
		
		/// <summary>
		/// Fades the red tint to transparent, then clears the callback so the next tint change does
		/// not trigger another fade.
		/// </summary>
		public void fadeOut()
		{
			color.setTarget(new Color(0.75f, 0, 0, 0), 0.25f);
			color.interpolationEndedCallback = null;
		}
		
		public void clearTexture()
		{
			// Only hides the quad; the previous texture stays on the material until a new one
			// loads.
			renderer.enabled = false;
		}
		
		public void setCharacter(TroopType unit, int fallbackUnitIndex, int unitCount, int bossIndex = 0)
		{
			renderer.enabled = true;
			
			unitType = unit;
			
			this.unitCount = unitCount;
			
			// Bosses are drawn at 2.75 instead of 2.25.
			currentScale = unit == TroopType.ZOMBIE_TYPE_BOSS? largeCharacterScale : normalCharacterScale;

            string textureName = null;

			switch (unit)
			{
				case TroopType.BLACKSMITH:
					textureName = parent.allies["troop_icon_blacksmith"];
					break;
					
				case TroopType.ENGINEER:
					textureName = parent.allies["troop_icon_engineer"];
					break;
					
				case TroopType.HUNTER:
					textureName = parent.allies["troop_icon_hunter"];
					break;
				
				case TroopType.LUMBERJACK:
					textureName = parent.allies["troop_icon_lumberjack"];
					break;
					
				case TroopType.SOLDIER:
					textureName = parent.allies["troop_icon_soldier"];
					break;
					
				case TroopType.ZOMBIE_TYPE_1:
					textureName = parent.enemies["zombie_icon_light"];
					break;
					
				case TroopType.ZOMBIE_TYPE_2:
					textureName = parent.enemies["zombie_icon_medium"];
					break;
					
				case TroopType.ZOMBIE_TYPE_3:
					textureName = parent.enemies["zombie_icon_heavy"];
					break;
				
				case TroopType.ZOMBIE_TYPE_BOSS:
					// The boss texture key is built from the boss index, so each boss has its own
					// entry in the bosses dictionary.
					textureName = parent.bosses["icon_boss_" + bossIndex];
					break;
				
				default:
					textureName = null;
					break;
			}
			
			// Unmapped types keep the old texture, because no load is started.
			if (textureName != null)
			{
                StreamingAssetUtility.LoadTextureAsync(textureName, true, _onCharTextureLoaded, "DefaultTag");
            }
			
			// Scale is set to the new value immediately, not animated.
			scaleInterpolator.setTarget(Vector3.one * currentScale);
		}

        void _onCharTextureLoaded(Texture2D texture)
        {
            // A failed load leaves the material's existing texture in place.
            if (null == texture)
            {
                return;
            }
            renderer.material.SetTexture("_MainTex", texture);
        }
	}
}

namespace FightAnimationSystem
{
	/// <summary> Base class for making sprite animations. </summary>
	public abstract class FA_SpriteAnimation <T> : IFA_SpriteAnimation 
		where T : FA_Sprite
	{
		/// <summary>
		/// Static, so this pauses every animation of every type at once.
		/// </summary>
		public static bool Paused = false;
		
		public bool Finished 			{ get; set; }
		public float animationTime 		{ get; private set; }
		public float Delay 				{ get; private set; }
		public float Lerp 				{ get; private set; }
		
		public SpriteAnimationEndedCallback animationEndedCallback {get; set;}
		
		float delayEndTime 				= 0;
		float lerpCoeff 				= 0;
		float timer             		= 0;
		/// <summary>
		/// -1 means no frame has been processed yet, so the first frame after the delay always
		/// counts as new.
		/// </summary>
		float previousTime      		= -1;
		
		protected FA_SpriteAnimation(float time = 0, float delay = 0)
		{
			animationTime = time;
			Delay = delay;
			
			if (animationTime > 0)
			{
				// Example: a 0.5 s animation gets lerpCoeff 2, so Lerp reaches 1 after 0.5 s of
				// frames past the delay. With a time of 0, Lerp stays 0 and the animation never
				// finishes by itself.
				lerpCoeff = 1.0f / animationTime;
			}

			delayEndTime = delay;
		}
		
		public void Update(FA_Sprite target)
		{
			if (Paused) return;
			
			timer += Time.deltaTime;
			
			if (timer >= delayEndTime) 
			{
				// If time has not advanced since the last processed frame (for example, a zero
				// deltaTime), Lerp is not advanced and the end callback is not fired again.
				if (timer != previousTime)
				{
					if(animationTime > 0)
					{
						Lerp += (Time.deltaTime * lerpCoeff);
						
						if (Lerp >= 1)
						{
							Lerp = 1;
							
							Finished = true;
						}
					}
				}
				
				// The subclass is called every frame after the delay, even when time has not
				// advanced.
				update(target as T);

				if (previousTime != timer)
				{
					if (Finished && animationEndedCallback != null)
					{
						animationEndedCallback();
					}
					
					previousTime = timer;
				}
			}
		}
		
		protected abstract void update(T target);
	}
	
	public class FA_AnimationSpin : FA_SpriteAnimation<FA_Sprite>
	{
		public FA_AnimationSpin() : base (0,0) {}
		
		protected override void update(FA_Sprite target)
		{
			// Places the sprite on the unit circle around the origin; with a time of 0, this runs
			// forever.
			target.Position = new Vector3(
				Mathf.Sin(Time.time),
				Mathf.Cos(Time.time),
				0
			);
		}
	}
	
	public class FA_AnimationSpinAdditive : FA_SpriteAnimation<FA_Sprite>
	{
		public FA_AnimationSpinAdditive() : base (0,0) {}
		
		protected override void update(FA_Sprite target)
		{
			// Adds a circular offset each frame, so the motion accumulates on top of whatever else
			// has moved the sprite.
			target.Position += new Vector3(
				Mathf.Sin(Time.time * 4),
				Mathf.Cos(Time.time * 4),
				0
			) * 0.5f;
		}
	}
	
	public class FA_AnimationGoto : FA_SpriteAnimation<FA_Sprite>
	{
		private Vector3 source;
		private Vector3 destination;
		
		public FA_AnimationGoto(Vector3 source, Vector3 destination, float time, float delay = 0) : base (time, delay)
		{
			this.source = source;
			this.destination = destination;
		}
		
		protected override void update(FA_Sprite target)
		{
			target.Position = Vector3.Lerp(source, destination, Lerp);
		}
	}
	
	public class FA_AnimationScale : FA_SpriteAnimation<FA_Sprite>
	{
		private Vector3 source;
		private Vector3 destination;
		
		public FA_AnimationScale(Vector3 source, Vector3 destination, float time, float delay = 0) : base (time, delay)
		{
			this.source = source;
			this.destination = destination;
		}
		
		protected override void update(FA_Sprite target)
		{
			target.Scale = Vector3.Lerp(source, destination, Lerp);
		}
	}
	
	public class FA_AnimationGotoNice : FA_SpriteAnimation<FA_Sprite>
	{
		private static AnimationCurve curve = null;
		
		private static void initCurve()
		{
			curve = new AnimationCurve();
			curve.AddKey(new Keyframe(0, 0));
			// The curve overshoots to 1.1 at the midpoint, dips to 0.95 at three quarters and
			// settles at 1; the curve is built once and shared by all instances.
			curve.AddKey(new Keyframe(0.5f, 1.1f));
			curve.AddKey(new Keyframe(0.75f, 0.95f));
			curve.AddKey(new Keyframe(1, 1));
		}
		
		private Vector3 source;
		private Vector3 destination;
		
		public FA_AnimationGotoNice(Vector3 source, Vector3 destination, float time, float delay = 0) : base (time, delay)
		{
			if (curve == null)
			{
				initCurve();
			}
			
			this.source = source;
			this.destination = destination;
		}
		
		protected override void update(FA_Sprite target)
		{
			// An unclamped lerp lets the 1.1 overshoot carry the sprite past its destination.
			target.Position = Tools.LerpUnclampedVector3(source, destination, curve.Evaluate(Lerp));
		}
	}
	
	public class FA_AnimationShake : FA_SpriteAnimation<FA_Sprite>
	{
		private Vector3 position;
		private float intensity;
		
		public FA_AnimationShake(Vector3 position, float intensity, float time, float delay) : base (time, delay) 
		{
			this.position = position;
			this.intensity = intensity;
		}
		
		protected override void update(FA_Sprite target)
		{
			// Oscillates along x around a fixed position; the amplitude is intensity × (1 - Lerp),
			// so it dies out to zero as Lerp reaches 1.
			target.Position = position + Vector3.right * (Mathf.Sin(Time.time * 50)) * (1 - Lerp) * intensity;
		}
	}
}
