/*
 * Builds an upgrade preview for one troop: the current attack, defense, speed and hourly
 * production beside the gain from the next level, plus the XP gain and the price, and raises
 * OnUpgrade when the button is touched. Awake caches the localizer and named children and hides
 * the Message child. Load casts GetData to ITroop and reads both the troop and troop.NextLevel.
 * OnDestroy clears the callback before the base cleanup.
 */
using SOLDERA.Utility;
using UnityEngine;

namespace SOLDERA.UI
{
	public class PopupTroopUpgrade : PopupBasic
	{
		// Attributs 
		private Transform root;

		private Transform character;
		private Transform ratingBar;
		private Transform attack;
		private Transform defense;
		private Transform speed;
		private Transform xp;
		private Transform production;
		private Transform cost;
		private Transform message;

		private Transform upgradeButton;

		// Callback
		public delegate void UpgradeCallback (Popup popup);

		public UpgradeCallback OnUpgrade;
		
		// Localizer
		private Com.NordeVo.Localization.ILocalizer localizer;

		// Implementation

		public PopupTroopUpgrade () : base()
		{	

		}
		
		public override void Awake()
		{
			base.Awake();
			
			localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();

			root = gameObject.transform;

			character = NGUIUtility.GetInstance().Find (root, "Character");
			ratingBar = NGUIUtility.GetInstance().Find (root, "RatingBar");
			attack = NGUIUtility.GetInstance().Find (root, "Attack");
			defense = NGUIUtility.GetInstance().Find (root, "Defense");
			speed = NGUIUtility.GetInstance().Find (root, "Speed");
			xp = NGUIUtility.GetInstance().Find (root, "Experience");
			production = NGUIUtility.GetInstance().Find (root, "Production");
			cost = NGUIUtility.GetInstance().Find (root, "Cost");

			upgradeButton = NGUIUtility.GetInstance().Find (root, "UpgradeButton");

			// Message is hidden here and Load never shows it again.
			message = NGUIUtility.GetInstance().Find (root, "Message");
			message.gameObject.SetActive(false);
		}

		public override void Load ()
		{
			base.Load ();

			if ( GetData() == null )
				return;
			
			// NextLevel is dereferenced throughout without a check, so Load throws if the troop's
			// NextLevel is null.
			Troops.ITroop troop = (Troops.ITroop)GetData();

			// The title shows the next level one-based: NextLevel.LevelIndex 3 reads as level 4.
			string levelValue = (troop.NextLevel.LevelIndex+1).ToString();

			string title = localizer.GetLocalizedText("POPUP_TROOP_UPGRADE_TITLE", new string[]{ troop.Description.Title, levelValue }, "UPGRADE {0} TO LEVEL {1}");
			SetTitle (title);

			character.GetComponent<UISprite>().spriteName = troop.Description.Asset.Id;

			// The rating bar shows the current level, using the active level when there is one,
			// not the level named in the title.
			int levelIndexValue = (troop.ActiveLevel != null ? troop.ActiveLevel.LevelIndex : troop.LevelIndex) + 1;
			ratingBar.GetComponent<UIRatingBar>().SetRate(levelIndexValue);

			UILabel attackTitleLabel = attack.FindChild("Title").GetComponent<UILabel>();
			UILabel attackValueLabel = attack.FindChild("Amount").GetComponent<UILabel>();
			UILabel attackValueTailLabel = attackValueLabel.transform.FindChild("Tail").GetComponent<UILabel>();

			attackTitleLabel.text = localizer.GetLocalizedText("LABEL_ATTACK", "Attack");


			// Each stat row shows the current value in Amount and next-level minus current in its
			// Tail label, both truncated to int. Example: attack 10 now and 14 next shows 10 and
			// "+4".
			int attackValue = (int)troop.Abilities.Attack;
			int attackTailValue = (int)troop.NextLevel.Abilities.Attack;
			int attackTailDiff = attackTailValue-attackValue;

			attackValueLabel.text = attackValue.ToString();
			attackValueTailLabel.text = "+"+attackTailDiff.ToString();

			// A zero gain hides the Tail label, and Load never reactivates it, so a later Load on
			// the same instance keeps it hidden.
			if ( attackTailDiff == 0 )
			{
				attackValueTailLabel.gameObject.SetActive(false);
			}

			UILabel defenseTitleLabel = defense.FindChild("Title").GetComponent<UILabel>();
			UILabel defenseValueLabel = defense.FindChild("Amount").GetComponent<UILabel>();
			UILabel defenseValueTailLabel = defenseValueLabel.transform.FindChild("Tail").GetComponent<UILabel>();

			defenseTitleLabel.text = localizer.GetLocalizedText("LABEL_DEFENSE", "Defense");

			
			int defenseValue = (int)troop.Abilities.Defense;
			int defenseTailValue = (int)troop.NextLevel.Abilities.Defense;
			int defenseTailDiff = defenseTailValue-defenseValue;
			
			defenseValueLabel.text = defenseValue.ToString();
			defenseValueTailLabel.text = "+"+defenseTailDiff.ToString();
			
			if ( defenseTailDiff == 0 )
			{
				defenseValueTailLabel.gameObject.SetActive(false);
			}

			UILabel speedTitleLabel = speed.FindChild("Title").GetComponent<UILabel>();
			UILabel speedValueLabel = speed.FindChild("Amount").GetComponent<UILabel>();
			UILabel speedValueTailLabel = speedValueLabel.transform.FindChild("Tail").GetComponent<UILabel>();

			speedTitleLabel.text = localizer.GetLocalizedText("LABEL_SPEED", "Speed");

			
			int speedValue = (int)troop.Abilities.Speed;
			int speedTailValue = (int)troop.NextLevel.Abilities.Speed;
			int speedTailDiff = speedTailValue-speedValue;
			
			speedValueLabel.text = speedValue.ToString();
			speedValueTailLabel.text = "+"+speedTailDiff.ToString();
			
			if ( speedTailDiff == 0 )
			{
				speedValueTailLabel.gameObject.SetActive(false);
			}

			UILabel productionTitleLabel = production.FindChild("Title").GetComponent<UILabel>();
			UILabel productionValueLabel = production.FindChild("Amount").GetComponent<UILabel>();
			UILabel productionValueTailLabel = productionValueLabel.transform.FindChild("Tail").GetComponent<UILabel>();

			productionTitleLabel.text = localizer.GetLocalizedText("LABEL_PRODUCTION_PER_HOUR", "Production Per Hour");

			Shop.Transaction productionCurrentValue = troop.Production;
			Shop.Transaction productionMaxValue = troop.NextLevel.Production;

			// Production needs both the current and the next-level transaction, or the whole row
			// is hidden. The gain is the next transaction minus the current one, read as a single
			// item value. Example: 60 per hour now and 75 next shows 60 and "+15".
			if (productionCurrentValue != null && productionMaxValue != null )
			{
				Shop.Transaction productionDiffValue = productionMaxValue.Substract(productionCurrentValue);

				productionValueLabel.text = productionCurrentValue.GetUniqueItemValue().ToString();
				productionValueTailLabel.text = "+"+productionDiffValue.GetUniqueItemValue().ToString();
				
				if ( productionDiffValue.GetUniqueItemValue() == 0 )
				{
					productionValueTailLabel.gameObject.SetActive(false);
				}

				// Here the icon is set on the Production transform itself, not on an Icon child as
				// in the info popup.
				if (productionCurrentValue.GetUniqueItemCurrencyType() == Shop.CurrencyType.TROOP_CURRENCY)
				{
					production.GetComponent<UISprite>().spriteName = "icon_tc";
				}
				else if (productionCurrentValue.GetUniqueItemCurrencyType() == Shop.CurrencyType.CONSTRUCTION_CURRENCY_1)
				{
					production.GetComponent<UISprite>().spriteName = "icon_cc1";
				}
				else if (productionCurrentValue.GetUniqueItemCurrencyType() == Shop.CurrencyType.CONSTRUCTION_CURRENCY_2)
				{
					production.GetComponent<UISprite>().spriteName = "icon_cc2";
				}
				else if (productionCurrentValue.GetUniqueItemCurrencyType() == Shop.CurrencyType.CONSTRUCTION_CURRENCY_3)
				{
					production.GetComponent<UISprite>().spriteName = "icon_cc3";
				}
			}
			else
			{
				production.gameObject.SetActive(false);
			}
		
			UILabel experienceTitleLabel = xp.FindChild("Title").GetComponent<UILabel>();
			UILabel experienceValueLabel = xp.FindChild("Amount").GetComponent<UILabel>();
			
			// The XP row shows the next level's XpGains truncated to int, always with a leading
			// plus.
			int experienceValue = (int)troop.NextLevel.XpGains;
			
			experienceTitleLabel.text = localizer.GetLocalizedText("LABEL_XP", "XP");
			experienceValueLabel.text = "+"+experienceValue.ToString();

			// A free upgrade hides the Cost row. Otherwise the price's single item value is shown
			// as an absolute value, so a price stored as -500 reads 500.
			if ( troop.NextLevel.LevelPrice.IsFree )
			{
				cost.gameObject.SetActive(false);
			}
			else
			{
				Shop.Transaction upgradePrice = troop.NextLevel.LevelPrice.Price;
				cost.GetComponentInChildren<UILabel>().text = System.Math.Abs (upgradePrice.GetUniqueItemValue ()).ToString ();
			}

			upgradeButton.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_UPGRADE", "UPGRADE");
		}

		/// <summary>
		/// Passes the popup rather than the touched transform; with no subscriber nothing happens.
		/// </summary>
		public void OnTouchUpgrade (Transform transform)
		{
			if ( OnUpgrade != null )
				OnUpgrade (this);
		}
		
		public override void OnDestroy()
		{
			OnUpgrade = null;

			base.OnDestroy();
		}
	}
}
