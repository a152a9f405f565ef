/*
 * Shows a read-only sheet for one troop: its sprite, level, attack, defense and speed, hourly
 * production and description. Awake caches the localizer and the named child transforms, and Load
 * casts GetData to ITroop and writes each section from it. Special effects, strong-against and
 * weak-against rows are given localized captions and then deactivated on every Load. The popup has
 * no callbacks, and OnDestroy only calls the base.
 */
using SOLDERA.Utility;
using UnityEngine;

namespace SOLDERA.UI
{
	public class PopupTroopInfo : PopupMessage
	{
		// Attributs 
		private Transform root;

		private Transform character;
		private Transform level;
		private Transform attack;
		private Transform defense;
		private Transform speed;

		private Transform production;
		private Transform specialEffects;

		private Transform strongAgainst;
		private Transform weakAgainst;

		private Transform description;

		// Localizer
		private Com.NordeVo.Localization.ILocalizer localizer;

		// Implementation

		public PopupTroopInfo () : base()
		{	

		}
		
		public override void Awake()
		{
			base.Awake();
			
			localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();

			root = gameObject.transform;
		
			character = NGUIUtility.GetInstance().Find (root, "Character");
			level = NGUIUtility.GetInstance().Find (root, "Level");

			attack = NGUIUtility.GetInstance().Find (root, "Attack");
			defense = NGUIUtility.GetInstance().Find (root, "Defense");
			speed = NGUIUtility.GetInstance().Find (root, "Speed");

			production = NGUIUtility.GetInstance().Find (root, "Production");
			specialEffects = NGUIUtility.GetInstance().Find (root, "SpecialEffects");

			strongAgainst = NGUIUtility.GetInstance().Find (root, "StrongAgainst");
			weakAgainst = NGUIUtility.GetInstance().Find (root, "WeakAgainst");

			description = NGUIUtility.GetInstance().Find (root, "Description");
		}
		
		public override void Load ()
		{
			base.Load ();

			// Null data leaves every row as base.Load or the prefab left it.
			if ( GetData() == null )
				return;

			Troops.ITroop troop = (Troops.ITroop)GetData();

			string troopName = troop.Description.Title;

			// The troop's title is the only format argument, so the default text shows that title
			// followed by INFO.
			string title = localizer.GetLocalizedText("POPUP_TROOP_INFO_TITLE", new string[]{ troopName }, "{0} INFO");
			SetTitle (title);

			character.GetComponent<UISprite>().spriteName = troop.Description.Asset.Id;

			level.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_LEVEL", "Level");
			// Level indices are zero-based and the rating is one-based; the active level's index
			// is used when there is one, otherwise the troop's own LevelIndex. Example:
			// ActiveLevel.LevelIndex 2 gives a rating of 3.
			int levelValue = (troop.ActiveLevel != null ? troop.ActiveLevel.LevelIndex : troop.LevelIndex) + 1;
			level.GetComponentInChildren<UIRatingBar>().SetRate(levelValue);

			attack.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_ATTACK", "Attack");
			UILabel attackValueLabel = attack.FindChild("Amount").GetComponent<UILabel>();
			// Each ability is cast to int, which drops any fraction, so an attack of 12.9 shows as
			// 12.
			attackValueLabel.text = ((int)troop.Abilities.Attack).ToString();

			defense.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_DEFENSE", "Defense");
			UILabel defenseValueLabel = defense.FindChild("Amount").GetComponent<UILabel>();
			defenseValueLabel.text = ((int)troop.Abilities.Defense).ToString();

			speed.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_SPEED", "Speed");
			UILabel speedValueLabel = speed.FindChild("Amount").GetComponent<UILabel>();
			speedValueLabel.text = ((int)troop.Abilities.Speed).ToString();

			Shop.Transaction productionTransaction = troop.Production;

			production.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_PRODUCTION_PER_HOUR", "Production Per Hour");

			// Without a production transaction the whole Production row is hidden. Otherwise the
			// row shows the transaction's single item value and picks its icon from the currency
			// type.
			if (productionTransaction != null)
			{
				UILabel valueLabel = production.FindChild("Amount").GetComponent<UILabel>();
				valueLabel.text = productionTransaction.GetUniqueItemValue().ToString();

				UISprite spriteLabel = production.FindChild("Icon").GetComponent<UISprite>();

				// A currency type outside these four leaves the icon sprite unchanged.
				if (productionTransaction.GetUniqueItemCurrencyType() == Shop.CurrencyType.TROOP_CURRENCY)
				{
					spriteLabel.spriteName = "icon_tc";
				}
				else if (productionTransaction.GetUniqueItemCurrencyType() == Shop.CurrencyType.CONSTRUCTION_CURRENCY_1)
				{
					spriteLabel.spriteName = "icon_cc1";
				}
				else if (productionTransaction.GetUniqueItemCurrencyType() == Shop.CurrencyType.CONSTRUCTION_CURRENCY_2)
				{
					spriteLabel.spriteName = "icon_cc2";
				}
				else if (productionTransaction.GetUniqueItemCurrencyType() == Shop.CurrencyType.CONSTRUCTION_CURRENCY_3)
				{
					spriteLabel.spriteName = "icon_cc3";
				}
			}
			else
			{
				production.gameObject.SetActive(false);
			}

			specialEffects.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_SPECIAL_EFFECTS", "Special Effects");
			// The caption is set and the row is then hidden, so this method never makes it
			// visible.
			specialEffects.gameObject.SetActive(false);

			strongAgainst.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_STRONG_AGAINT", "Strong Against");
			strongAgainst.gameObject.SetActive(false);

			weakAgainst.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_WEAK_AGAINTS", "Weak Against");
			weakAgainst.gameObject.SetActive(false);

			// The description is shown as stored on the troop, without passing through the
			// localizer.
			description.GetComponent<UILabel>().text = troop.Description.Desc;
		}
		
		public override void OnDestroy()
		{
			base.OnDestroy();
		}
	}
}
