/*
 * Keeps one building's level, upgrade flag and troop bounds next to public tuning numbers that
 * start at fixed defaults. Upgrade and EndUpgrade first set IsUpgrading and then invoke
 * BuildingUpgradeDelegate, so the handler already sees the new flag. The delegate must be assigned
 * before either call.
 */
using Com.NordeVo.Calls.Dto;

public class Building
{
	public int UpgradeTimeMinutes = 35;

	public int AcceleratePrice = 3;

	public int CC1Price = 100;

	public int CC2Price = 35;

	public int CC3Price = 10;

	public int TroopCapacityBonus = 2;

	public int TroopCurrencyProductionAmount = 100;

	public int TroopCurrencyProductionBonus = 50;

	public int CC1ProductionAmount = 10;

	public int CC1ProductionBonus = 25;

	public int CC2ProductionAmount = 5;

	public int CC2ProductionBonus = 1;

	public int CC3ProductionBonus = 5;

	public int AttackAmount = 10;

	public int AttackBonus = 25;

	public int DefenseAmount = 5;

	public int DefenseBonus = 10;

	public int AvailableSlots = 1;

	public int NextLevelAvalableSlots = 1;

	public int ExperienceBonus = 5000;

	public int InfluencePointsBonus = 300;

	/// <summary>
	/// Reads -1 through GetID until SetID gives the building an id.
	/// </summary>
	private int id = -1;

	private int minTroopsAmount;

	private int maxTroopsAmount;

	public int Level;

	public bool IsUpgrading;

	public int UpgradeTimeHour;

	public int CC3ProductionAmount;

	/// <summary>
	/// Upgrade and EndUpgrade call this without a null check, so an unassigned delegate makes both
	/// throw NullReferenceException.
	/// </summary>
	public Building.BuildingUpgrade BuildingUpgradeDelegate
	{
		get;
		set;
	}

	/// <summary>
	/// Troop bounds start at 1 and 5 through their setters; every other field keeps its declared
	/// value.
	/// </summary>
	public Building(int level)
	{
		this.SetMinTroopsAmount(1);
		this.SetMaxTroopsAmount(5);
		this.Level = level;
	}

	public int GetID()
	{
		return this.id;
	}

	public void Upgrade()
	{
		this.IsUpgrading = true;
		this.BuildingUpgradeDelegate();
	}

	public void EndUpgrade()
	{
		this.IsUpgrading = false;
		this.BuildingUpgradeDelegate();
	}

	public void SetID(int id)
	{
		this.id = id;
	}

	public int GetMaxTroopsAmount()
	{
		return this.maxTroopsAmount;
	}

	public void SetMaxTroopsAmount(int amount)
	{
		this.maxTroopsAmount = amount;
	}

	public int GetMinTroopsAmount()
	{
		return this.minTroopsAmount;
	}

	public void SetMinTroopsAmount(int amount)
	{
		this.minTroopsAmount = amount;
	}

	public delegate void BuildingUpgrade();
}
