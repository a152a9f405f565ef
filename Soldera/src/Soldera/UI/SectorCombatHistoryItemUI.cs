/*
 * Renders one row of a scrolling combat history list from an ISectorFight passed in through
 * SetData, and lets the player collect that fight's reward. Awake finds the child widgets and
 * builds the two blazons and the rank display once. Load then fills them each time new data
 * arrives or a collection completes. The player's side decides the victory or defeat wording and
 * whether the collect panel shows. Collecting registers for the collection event, and its handler
 * plays the troop currency burst that Load prepared and then reloads the row.
 */
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Faction;
using Soldera.Map.Particles;
using SOLDERA.Map;
using SOLDERA.Sound;
using UnityEngine;

namespace SOLDERA.UI
{
	public class SectorCombatHistoryItemUI : UIScrollViewContainerChild
	{
		public delegate void Callback(SectorCombatHistoryItemUI item);

		public static int HEIGHT = 115;

		private Transform root;

		private UIWidget rootWidget;

		private Transform attackerBlazonTransform;

		private Transform defenderBlazonTransform;

		private UIBlazon leftBlazon;

		private UIBlazon rightBlazon;

		private UILabel factionNameLeft;

		private UILabel factionNameRight;

		private UILabel resultLabel;

		private UISprite bannerSprite;

		private Transform resultTransform;

		private UILabel sectorResultLabel;

		private Transform rankResultTransform;

		private UIEvolveRanks rankResultEvolveRanks;

		private UILabel timeResultLabel;

		private Transform rewardsTransform;

		private GameObject iconRewardCollected;

		private UILabel messageRewardsLabel;

		private Transform collectButtonTransform;

		private Transform troopCurrencyTransform;

		private UILabel troopCurrency;

		/// <summary>
		/// Chooses whether a collection goes through the row's own sector or through the provider's
		/// global history.
		/// </summary>
		private bool fromSectorDetails;

		/// <summary>
		/// Invoked by OnTouch with this row; Reset clears it, so whoever reuses the row must assign
		/// it again.
		/// </summary>
		public Callback OnSelect;

		/// <summary>
		/// Set by Load from the fight's SectorId and used later by OnTouchCollect and
		/// OnCollectFightReward, so Load must run before a collect touch.
		/// </summary>
		private ISector sector;

		/// <summary>
		/// A single instance is kept and refilled by Load while the reward is uncollected, then
		/// sent unchanged by OnCollectFightReward.
		/// </summary>
		private ParticleEvent _particleEvent = new ParticleEvent();

		private ILocalizer __localizer;

		/// <summary>
		/// Being public, it can be assigned before first use, in which case the lazy getter below
		/// skips the game actor lookup.
		/// </summary>
		public IFactionsProvider __factionsProvider;

		private ISectorProvider __sectorProvider;

		public bool FromSectorDetails
		{
			set
			{
				fromSectorDetails = value;
			}
		}

		/// <summary>
		/// Resolved from the plugin on first access and cached, so later reads reuse the same
		/// instance.
		/// </summary>
		private ILocalizer _localizer
		{
			get
			{
				if (__localizer != null)
				{
					return __localizer;
				}
				return __localizer = Plugin.Instance.GetGameActor<ILocalizer>();
			}
		}

		private IFactionsProvider _factionsProvider
		{
			get
			{
				if (__factionsProvider != null)
				{
					return __factionsProvider;
				}
				return __factionsProvider = Plugin.Instance.GetGameActor<IFactionsProvider>();
			}
		}

		private ISectorProvider _sectorProvider
		{
			get
			{
				if (__sectorProvider != null)
				{
					return __sectorProvider;
				}
				return __sectorProvider = Plugin.Instance.GetGameActor<ISectorProvider>();
			}
		}

		public void Awake()
		{
			root = base.gameObject.transform;
			rootWidget = root.GetComponent<UIWidget>();
			attackerBlazonTransform = root.FindChild("AttackerBlazon");
			defenderBlazonTransform = root.FindChild("DefenderBlazon");
			// The same blazon prefab is loaded twice, once under each anchor, with its position
			// reset to the anchor and unit scale.
			GameObject gameObject = Object.Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
			gameObject.transform.parent = attackerBlazonTransform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			leftBlazon = gameObject.GetComponent<UIBlazon>();
			gameObject = (Object.Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject);
			gameObject.transform.parent = defenderBlazonTransform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			rightBlazon = gameObject.GetComponent<UIBlazon>();
			factionNameLeft = attackerBlazonTransform.FindChild("FactionNameLeft").GetComponent<UILabel>();
			factionNameRight = defenderBlazonTransform.FindChild("FactionNameRight").GetComponent<UILabel>();
			Transform transform = root.FindChild("Banner");
			bannerSprite = transform.GetComponent<UISprite>();
			resultLabel = transform.FindChild("ResultLabel").GetComponent<UILabel>();
			resultTransform = root.FindChild("Result");
			sectorResultLabel = resultTransform.FindChild("Sector").GetComponent<UILabel>();
			timeResultLabel = resultTransform.FindChild("Time").GetComponent<UILabel>();
			rankResultTransform = resultTransform.FindChild("Rank");
			gameObject = (Object.Instantiate(Resources.Load("Prefabs/UI/UIEvolveRanksWithEqual")) as GameObject);
			gameObject.transform.parent = rankResultTransform.transform;
			rankResultEvolveRanks = gameObject.GetComponent<UIEvolveRanks>();
			rewardsTransform = root.FindChild("Rewards");
			collectButtonTransform = rewardsTransform.FindChild("CollectButton");
			collectButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_COLLECT", "COLLECT");
			troopCurrencyTransform = rewardsTransform.FindChild("TC");
			troopCurrency = troopCurrencyTransform.GetComponentInChildren<UILabel>();
			iconRewardCollected = root.FindChild("IconRewardCollected").gameObject;
			messageRewardsLabel = root.FindChild("RewardMessage").GetComponent<UILabel>();
			// Rewards start hidden; Load decides per fight whether to show them.
			rewardsTransform.gameObject.SetActive(false);
			iconRewardCollected.SetActive(false);
			messageRewardsLabel.text = string.Empty;
		}

		public void OnEnable()
		{
			// Matches the row width to its parent's widget, and does nothing when the row has no
			// root yet or no parent.
			if (!(root == null) && !(root.parent == null))
			{
				Transform parent = root.parent;
				UIWidget component = parent.GetComponent<UIWidget>();
				rootWidget.width = component.width;
			}
		}

		public override void SetData(object data)
		{
			// Storing the data first matters because Load reads it back through GetData.
			base.SetData(data);
			Load();
		}

		/// <summary>
		/// Load runs again for every SetData and after each collection, so it first hides the
		/// reward panel, collected icon and message left by the previous fight.
		/// </summary>
		public void Load()
		{
			ISectorFight sectorFight = GetData() as ISectorFight;
			IFactionInFight attackingFaction = sectorFight.AttackingFaction;
			IFactionInFight defendingFaction = sectorFight.DefendingFaction;
			// The defender is the default side; it switches to the attacker only when the
			// attacker's faction tag equals the player's own faction tag.
			IFactionInFight myFactionInFight = defendingFaction;
			bool flag = false;
			sector = _sectorProvider.GetSector(sectorFight.SectorId);
			rewardsTransform.gameObject.SetActive(false);
			iconRewardCollected.SetActive(false);
			messageRewardsLabel.text = string.Empty;
			if (attackingFaction.FactionTag.CompareTo(_factionsProvider.MyFaction.FactionTag) == 0)
			{
				myFactionInFight = attackingFaction;
				flag = true;
			}
			leftBlazon.SetData(attackingFaction.BlazonId);
			factionNameLeft.text = attackingFaction.FactionName;
			rightBlazon.SetData(defendingFaction.BlazonId);
			factionNameRight.text = defendingFaction.FactionName;
			// Each result is shown from the player's side, so an attack victory reads VICTORY when
			// flag is true and DEFEAT otherwise, and a defence victory the reverse.
			switch (sectorFight.ResultType)
			{
			case FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY:
				if (flag)
				{
					bannerSprite.spriteName = "icon_victory_sector";
					resultLabel.text = _localizer.GetLocalizedText("LABEL_VICTORY", "VICTORY");
					// A win with no troops sent shows a message instead of rewards: for example,
					// the player attacked, won, and MyTroopsBefore.SoldiersCount is 0, so the
					// panel stays hidden.
					if (sectorFight.MyTroopsBefore.SoldiersCount < 1)
					{
						messageRewardsLabel.text = _localizer.GetLocalizedText("SECTORS_PANEL_TAB_HISTORY_LABEL_NO_PARTICIPATION", "You have not send any troops in this fight");
					}
					else
					{
						rewardsTransform.gameObject.SetActive(true);
					}
				}
				else
				{
					bannerSprite.spriteName = "icon_defeat_sector";
					resultLabel.text = _localizer.GetLocalizedText("LABEL_DEFEAT", "DEFEAT");
				}
				break;
			// Forfeit results set only a banner, a label and a message; they never activate the
			// reward panel.
			case FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY_FORFEIT:
				if (flag)
				{
					bannerSprite.spriteName = "icon_victory_forfeit_sector";
					resultLabel.text = _localizer.GetLocalizedText("LABEL_VICTORY", "VICTORY");
					messageRewardsLabel.text = _localizer.GetLocalizedText("SECTORS_PANEL_TAB_HISTORY_LABEL_VICTORY_FORFEIT", "Your opponent surrendered");
				}
				else
				{
					bannerSprite.spriteName = "icon_defeat_forfeit_sector";
					resultLabel.text = _localizer.GetLocalizedText("LABEL_DEFEAT", "DEFEAT");
					messageRewardsLabel.text = _localizer.GetLocalizedText("SECTORS_PANEL_TAB_HISTORY_LABEL_DEFEAT_FORFEIT", "You had to surrender to your opponent");
				}
				break;
			// Shown the same way for both sides, so flag is not checked here.
			case FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_COCKBLOCKED:
				bannerSprite.spriteName = "icon_draw_sector";
				resultLabel.text = _localizer.GetLocalizedText("LABEL_CANCELED", "CANCELED");
				messageRewardsLabel.text = _localizer.GetLocalizedText("SECTORS_PANEL_TAB_HISTORY_LABEL_CANCELED", "This offensive was interrupted by another faction");
				break;
			// Mirrors the attack victory case with the sides swapped, including the same
			// participation check.
			case FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY:
				if (flag)
				{
					bannerSprite.spriteName = "icon_defeat_sector";
					resultLabel.text = _localizer.GetLocalizedText("LABEL_DEFEAT", "DEFEAT");
				}
				else
				{
					bannerSprite.spriteName = "icon_victory_sector";
					resultLabel.text = _localizer.GetLocalizedText("LABEL_VICTORY", "VICTORY");
					if (sectorFight.MyTroopsBefore.SoldiersCount < 1)
					{
						messageRewardsLabel.text = _localizer.GetLocalizedText("SECTORS_PANEL_TAB_HISTORY_LABEL_NO_PARTICIPATION", "You have not send any troops in this fight");
					}
					else
					{
						rewardsTransform.gameObject.SetActive(true);
					}
				}
				break;
			case FactionFightResultType.FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY_FORFEIT:
				if (flag)
				{
					bannerSprite.spriteName = "icon_defeat_forfeit_sector";
					resultLabel.text = _localizer.GetLocalizedText("LABEL_DEFEAT", "DEFEAT");
					messageRewardsLabel.text = _localizer.GetLocalizedText("SECTORS_PANEL_TAB_HISTORY_LABEL_DEFEAT_FORFEIT", "You had to surrender to your opponent");
				}
				else
				{
					bannerSprite.spriteName = "icon_victory_forfeit_sector";
					resultLabel.text = _localizer.GetLocalizedText("LABEL_VICTORY", "VICTORY");
					messageRewardsLabel.text = _localizer.GetLocalizedText("SECTORS_PANEL_TAB_HISTORY_LABEL_VICTORY_FORFEIT", "Your opponent surrendered");
				}
				break;
			default:
				bannerSprite.spriteName = string.Empty;
				break;
			}
			sectorResultLabel.text = sector.GetSectorName(_localizer);
			// The label reads Strings[0] right after the dispatch returns, so it depends on the
			// listener filling the event during that call.
			TimeToStringEvent timeToStringEvent = new TimeToStringEvent(new long[] { sectorFight.FightTimestampUtc });
			Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTR_TIME_TO_STRING_PROCESS_DATA", timeToStringEvent);
			timeResultLabel.text = timeToStringEvent.Strings[0];
			// The rank indexes are shown one higher, so an index of 0 appears as rank 1 and an
			// index of 4 as rank 5.
			rankResultEvolveRanks.SetValue(myFactionInFight.RankIndexAfter + 1);
			rankResultEvolveRanks.SetOldValue(myFactionInFight.RankIndexBefore + 1);
			// A collected fight overrides the switch above: the panel is hidden again and any
			// earlier message is replaced.
			if (sectorFight.IsFightCollectedMyFaction)
			{
				iconRewardCollected.SetActive(true);
				rewardsTransform.gameObject.SetActive(false);
				messageRewardsLabel.text = _localizer.GetLocalizedText("SECTORS_PANEL_TAB_HISTORY_LABEL_REWARD_COLLECTED", "Reward Collected");
			}
			else
			{
				// The burst starts from the troop currency widget and uses the reward's item value
				// both as the particle count and as the displayed amount.
				_particleEvent.SourceEntity = troopCurrencyTransform.GetComponent<UIWidget>();
				_particleEvent.ParticleType = SolderaParticleType.TC;
				_particleEvent.ParticlesCount = sectorFight.MyReward.GetUniqueItemValue();
				_particleEvent.FxType = ParticleEvent.SystemType.Explosion;
				troopCurrency.text = _particleEvent.ParticlesCount.ToString();
			}
		}

		public void OnTouchCollect(Transform transform)
		{
			ISectorFight sectorFight = GetData() as ISectorFight;
			// The listener is added before the collect call, so an event raised during that call
			// already reaches OnCollectFightReward.
			if (fromSectorDetails)
			{
				sector.AddEventListener("EVT_DID_COLLECT_FIGHT_ON_SECTOR", OnCollectFightReward);
				if (!sector.CollectFight(sectorFight.FightId))
				{
					UnityEngine.Debug.LogError("error collect from sector details");
					// These checks only add detail to the log when the sector rejects the
					// collection.
					if (sector.FightHistory.GetSectorFight(sectorFight.FightId) == null)
					{
						UnityEngine.Debug.LogError("fight is null: " + sectorFight.FightId);
					}
					else if (sector.FightHistory.GetSectorFight(sectorFight.FightId).IsFightCollectedMyFaction)
					{
						UnityEngine.Debug.LogError("fight already collect");
					}
				}
			}
			else
			{
				_sectorProvider.AddEventListener("EVT_DID_COLLECT_FIGHT_ON_SECTOR", OnCollectFightReward);
				if (!_sectorProvider.CollectFightInGlobalHistory(sectorFight.FightId))
				{
					UnityEngine.Debug.LogError("error collect from global history");
				}
			}
			// The tap sound plays whether or not the collection call succeeded.
			SoundFxManager.Instance.PlaySound(SoundIds.TAP_BUTTON_COLLECT);
		}

		public void OnCollectFightReward()
		{
			// Sends the particle event filled by the last Load, before Load refills it.
			Plugin.Instance.DispatchEventToController("EVT_CTRL_PARTICLE_START_NEW_SYSTEM", _particleEvent);
			// Listeners on both the sector and the provider are removed here.
			sector.RemoveEventListener("EVT_DID_COLLECT_FIGHT_ON_SECTOR", OnCollectFightReward);
			_sectorProvider.RemoveEventListener("EVT_DID_COLLECT_FIGHT_ON_SECTOR", OnCollectFightReward);
			// Reloading reads the refreshed fight data, which switches the row to its collected
			// state.
			Load();
		}

		public void OnTouch(Transform transform)
		{
			// Touches are ignored when no selection callback is set.
			if (OnSelect != null)
			{
				OnSelect(this);
			}
		}

		public override void Reset()
		{
			// Clearing the sector and callback keeps a reused row from carrying the previous
			// fight's sector.
			base.Reset();
			OnSelect = null;
			sector = null;
		}

		public void OnDestroy()
		{
			// The sector can already be null here if Reset ran earlier, so only its listener
			// removal is guarded.
			if (sector != null)
			{
				sector.RemoveEventListener("EVT_DID_COLLECT_FIGHT_ON_SECTOR", OnCollectFightReward);
			}
			_sectorProvider.RemoveEventListener("EVT_DID_COLLECT_FIGHT_ON_SECTOR", OnCollectFightReward);
			Reset();
		}
	}
}
