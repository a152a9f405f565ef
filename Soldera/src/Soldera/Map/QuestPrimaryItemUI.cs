/*
 * Shows one quest as a scroll-view row with an icon, a title, a progress bar with "current/max"
 * text, reward amounts per currency and a collect button. Awake caches the child widgets once.
 * SetData binds the quest, draws the row at once and marks it for one more redraw that Update
 * performs when the object is active in the hierarchy. While bound, the row listens on the quest
 * so that progression and completion events redraw the progress part. A collect tap prepares a
 * particle burst from the reward transaction and sends it only after the quest reports the
 * collection; Reset and OnDestroy detach the quest listeners.
 */
using System;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using Com.NordeVo.Core.Event;
using UnityEngine;
using Shop;

namespace SOLDERA.Map
{
	public class QuestPrimaryItemUI : UIScrollViewContainerChild
	{
		public const int HEIGHT = 225;

		private Transform root;
		private Transform iconTransform;
		private Transform titleTransform;
		private Transform progressTransform;
		private UIProgressBar progressProgressBar;
		private UILabel progressLabel;
		private Transform rewardsTransform;
		private UIAlignContent rewardsAlignContent;
		private Transform rewardsLabelTransform;
		private Transform collectButtonTransform;
		private UIButton collectButton;
		private ILocalizer localizer;
		/// <summary>
		/// Set by SetData and cleared by Update after its extra OnLoad, or by Reset.
		/// </summary>
		private bool shouldRefresh;
		/// <summary>
		/// Reward transaction stored by OnLoadRewards and passed to the particle burst in
		/// OnTouchCollect.
		/// </summary>
		private Transaction currencyRewards;
		/// <summary>
		/// Created once per row and reconfigured on every collect tap.
		/// </summary>
		private Soldera.Map.Particles.ParticleEvent _particleEvent;

		public QuestPrimaryItemUI()
		{
			_particleEvent = new Soldera.Map.Particles.ParticleEvent();
		}

		/// <summary>
		/// Children are looked up by fixed names, and the other methods use these cached references
		/// without null checks. The two labels get localized text with English fallbacks, and the
		/// rewards label is upper-cased.
		/// </summary>
		public void Awake()
		{
			root = ((GameObject) gameObject).transform;
			root.localScale = Vector3.one;
			localizer = Plugin.Instance.GetGameActor<ILocalizer>();
			iconTransform = Utility.NGUIUtility.GetInstance().Find(root, "Icon");
			titleTransform = Utility.NGUIUtility.GetInstance().Find(root, "Title");
			progressTransform = Utility.NGUIUtility.GetInstance().Find(root, "ProgressBar");
			progressLabel = progressTransform.GetComponentInChildren<UILabel>();
			progressProgressBar = progressTransform.GetComponent<UIProgressBar>();
			rewardsTransform = Utility.NGUIUtility.GetInstance().Find(root, "Rewards");
			rewardsAlignContent = rewardsTransform.GetComponent<UIAlignContent>();
			rewardsLabelTransform = Utility.NGUIUtility.GetInstance().Find(root, "RewardsLabel");
			rewardsLabelTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_REWARDS", "Rewards").ToUpper();
			collectButtonTransform = Utility.NGUIUtility.GetInstance().Find(root, "CollectButton");
			collectButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_COLLECT", "COLLECT");
			collectButton = collectButtonTransform.GetComponent<UIButton>();
		}

		public override void SetData(System.Object data)
		{
			base.SetData(data);
			// OnLoad runs now, and because the flag is set, Update runs it again the first time
			// the object is active in the hierarchy.
			shouldRefresh = true;
			OnLoad();
		}

		private void OnLoad()
		{
			// The bound data is cast to IQuest; with no data bound, the row keeps whatever it last
			// showed.
			Quests.IQuest quest = (Quests.IQuest) GetData();

			if (quest == null)
			{
				return;
			}

			Com.NordeVo.Asset.AssetDefinition asset = quest.Asset;

			UISprite iconSprite = iconTransform.GetComponent<UISprite>();
			iconSprite.atlas = Utility.NGUIUtility.GetInstance().GetAtlas(asset.Atlas);
			// A null asset Id falls back to the "icon_quests" sprite.
			iconSprite.spriteName = asset.Id != null ? asset.Id : "icon_quests";
			titleTransform.GetComponent<UILabel>().text = quest.LocalizedTitle;
			// The handler ignores its argument, so passing null draws the current progress at
			// once.
			OnQuestProgressionChanged(null);
			// RemoveListeners detaches these two handlers.
			quest.AddEventListener("EVT_QUEST_PROGRESSION_CHANGED", OnQuestProgressionChanged);
			quest.AddEventListener("EVT_QUEST_COMPLETED", OnQuestCompleted);

			OnLoadRewards();

			NGUITools.BringForward(iconTransform.gameObject);
		}

		public void Update()
		{
			if (shouldRefresh && gameObject.activeSelf == true && gameObject.activeInHierarchy == true)
			{
				OnLoad();
				shouldRefresh = false;
			}
		}

		/// <summary>
		/// Taps are ignored unless a quest is bound and it is collectable.
		/// </summary>
		public void OnTouchCollect(Transform transform)
		{
			if (GetData() == null || ((Quests.IQuest) GetData()).IsCollectable == false)
			{
				return;
			}

			// An explosion burst built from the current reward transaction starts 5 units below
			// the collect button and ends 5 units up at its destination.
			_particleEvent.SetMultiple(
											currencyRewards,
											(int)0,
											Soldera.Map.Particles.ParticleEvent.SystemType.Explosion);

			_particleEvent.PositionOffset = Vector3.down * 5.0f;
			_particleEvent.DestinationOffset = Vector3.up * 5.0f;
			_particleEvent.SourceEntity = collectButtonTransform.GetComponent<UIWidget>();

			Quests.IQuest quest = (Quests.IQuest) GetData();
			// The listener is registered before Collect, so the event is caught even if Collect
			// dispatches it at once.
			quest.AddEventListener("EVT_DID_COLLECT_QUEST", OnCollectConfirmed);
			quest.Collect();
		}

		/// <summary>
		/// Sends the prepared burst to the controller, then unsubscribes from the dispatcher it
		/// received, so each tap's subscription handles one event. With a null argument, the
		/// subscription is left in place.
		/// </summary>
		private void OnCollectConfirmed(IEventDispatcher evt)
		{
			Plugin.Instance.DispatchEventToController("EVT_CTRL_PARTICLE_MULTIPLE_SYSTEMS", _particleEvent);

			if (evt != null)
			{
				evt.RemoveEventListener("EVT_DID_COLLECT_QUEST", OnCollectConfirmed);
			}
		}

		public void OnQuestProgressionChanged(IEventDispatcher target)
		{
			if (GetData() == null)
			{
				return;
			}

			Quests.IQuest quest = (Quests.IQuest) GetData();

			// The button turns green only while the quest can be collected.
			if (quest.IsCollectable)
			{
				collectButton.normalSprite = "button_green";
			}
			else
			{
				collectButton.normalSprite = "button_default";
			}

			int current = quest.CurrentProgressionValue;
			int max = quest.ValueToReach;
			// For every other quest type, the quest's own values and ratio are shown unchanged.
			float inc = quest.CurrentProgressionRatio;

			// Both values are shifted by one, so current 2 of max 4 shows "3/5" with a bar ratio
			// of 0.6.
			if (quest.QuestType == Quests.QuestType.UPGRADE_PLAYER)
			{
				current++;
				max++;
				inc = max == 0 ? 0 : (float) current / (float) max;
			}
			else if (quest.QuestType == Quests.QuestType.UPGRADE_VEHICLE_TYPE)
			{
				// The bar collapses to a done/not-done state: 3 of 3 shows "1/1" and a full bar,
				// while 2 of 3 shows "0/1" and an empty bar.
				if (current != max)
				{
					current = 0;
					max = 1;
				}
				else
				{
					current = 1;
					max = 1;
				}
				inc = max == 0 ? 0 : (float) current / (float) max;
			}

			progressLabel.text = current.ToString() + "/" + max.ToString();
			progressProgressBar.value = inc;
		}

		/// <summary>
		/// Completion only redraws the progress part.
		/// </summary>
		public void OnQuestCompleted(IEventDispatcher target)
		{
			if (GetData() == null)
			{
				return;
			}

			OnQuestProgressionChanged(target);
		}

		private void OnLoadRewards()
		{
			Quests.IQuest quest = (Quests.IQuest) GetData();

			// With no rewards, the whole block is hidden and currencyRewards keeps its previous
			// value.
			if (quest.QuestRewards == null)
			{
				rewardsTransform.gameObject.SetActive(false);
				return;
			}

			rewardsTransform.gameObject.SetActive(true);

			Transform tcTransform = Utility.NGUIUtility.GetInstance().Find(rewardsTransform, "TC");
			Transform cc1Transform = Utility.NGUIUtility.GetInstance().Find(rewardsTransform, "CC1");
			Transform cc2Transform = Utility.NGUIUtility.GetInstance().Find(rewardsTransform, "CC2");
			Transform cc3Transform = Utility.NGUIUtility.GetInstance().Find(rewardsTransform, "CC3");
			Transform scTransform = Utility.NGUIUtility.GetInstance().Find(rewardsTransform, "SC");
			Transform ipTransform = Utility.NGUIUtility.GetInstance().Find(rewardsTransform, "IP");

			currencyRewards = quest.QuestRewards;
			// Each currency slot below is shown only when its item exists and its value is
			// non-zero; that value becomes the label text.
			TransactionItem tcItem = currencyRewards.GetItem(CurrencyType.TROOP_CURRENCY);

			if (tcItem != null && tcItem.Value != 0)
			{
				tcTransform.gameObject.SetActive(true);
				UILabel label = tcTransform.GetComponentInChildren<UILabel>();

				if (label != null)
				{
					label.text = tcItem.Value.ToString();
				}
			}
			else
			{
				tcTransform.gameObject.SetActive(false);
			}

			TransactionItem cc1Item = currencyRewards.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_1);

			if (cc1Item != null && cc1Item.Value != 0)
			{
				cc1Transform.gameObject.SetActive(true);
				UILabel label = cc1Transform.GetComponentInChildren<UILabel>();

				if (label != null)
				{
					label.text = cc1Item.Value.ToString();
				}
			}
			else
			{
				cc1Transform.gameObject.SetActive(false);
			}

			TransactionItem cc2Item = currencyRewards.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_2);

			if (cc2Item != null && cc2Item.Value != 0)
			{
				cc2Transform.gameObject.SetActive(true);
				UILabel label = cc2Transform.GetComponentInChildren<UILabel>();

				if (label != null)
				{
					label.text = cc2Item.Value.ToString();
				}
			}
			else
			{
				cc2Transform.gameObject.SetActive(false);
			}

			TransactionItem cc3Item = currencyRewards.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_3);

			if (cc3Item != null && cc3Item.Value != 0)
			{
				cc3Transform.gameObject.SetActive(true);
				UILabel label = cc3Transform.GetComponentInChildren<UILabel>();

				if (label != null)
				{
					label.text = cc3Item.Value.ToString();
				}
			}
			else
			{
				cc3Transform.gameObject.SetActive(false);
			}

			TransactionItem scItem = currencyRewards.GetItem(CurrencyType.STRONG_CURRENCY);

			if (scItem != null && scItem.Value != 0)
			{
				scTransform.gameObject.SetActive(true);
				UILabel label = scTransform.GetComponentInChildren<UILabel>();

				if (label != null)
				{
					label.text = scItem.Value.ToString();
				}
			}
			else
			{
				scTransform.gameObject.SetActive(false);
			}
			
			// The IP slot is hidden in every case.
			ipTransform.gameObject.SetActive(false);

			NGUITools.BringForward(rewardsTransform.gameObject);
			// Realigns the rewards after the slots are toggled, so the visible ones are laid out
			// together.
			rewardsAlignContent.Align();
		}

		/// <summary>
		/// Clears the pending redraw and detaches the quest's progression and completion listeners.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			RemoveListeners();
			shouldRefresh = false;
		}

		/// <summary>
		/// Only the two listeners added in OnLoad are removed here; the collect listener removes
		/// itself in OnCollectConfirmed.
		/// </summary>
		public void RemoveListeners()
		{
			if (GetData() != null)
			{
				Quests.IQuest quest = (Quests.IQuest) GetData();
				quest.RemoveEventListener("EVT_QUEST_PROGRESSION_CHANGED", OnQuestProgressionChanged);
				quest.RemoveEventListener("EVT_QUEST_COMPLETED", OnQuestCompleted);
			}
		}

		public void OnDestroy()
		{
			Reset();
			RemoveListeners();
		}
	}
}
