/*
 * Holds fixed UI colors in one lazily created shared instance and maps each currency type to its
 * display color. Callers get the instance from GetInstance and read colors through its methods.
 * ReleaseInstance drops the instance, so the next GetInstance builds a fresh one.
 */
using Shop;
using UnityEngine;

public class ColorUtility
{
	private Color red = new Color(0.71f, 0.2f, 0.12f);
	private Color white = Color.white;
	private Color grayscale = new Color(0.98f, 0.98f, 0.98f, 1f);

	private Color troopCurrencyColor = new Color(0.945f, 0.698f, 0.356f, 1f);
	private Color strongCurrencyColor = Color.white;
	private Color constructionCurrency1Color = new Color(0.772f, 0.235f, 0.125f, 1f);
	private Color constructionCurrency2Color = new Color(0.341f, 0.568f, 0.619f, 1f);
	private Color constructionCurrency3Color = new Color(0f, 0.517f, 0.262f, 1f);
	
	private Color influencePointsColor = new Color(0.18f, 0.937f, 0.968f, 1f);

	//Singleton
	//
	public ColorUtility() {}

	private static ColorUtility instance = null;

	/// <summary>
	/// Creates the instance on the first call and returns that same one until ReleaseInstance
	/// clears it.
	/// </summary>
	public static ColorUtility GetInstance()
	{
		if (instance == null) {
			instance = new ColorUtility();
		}

		return instance;
	}

	//Utility methods
	//
	public Color Create(float red, float green, float blue, float alpha) {
		return new Color(red, green, blue, alpha);
	}

	public Color Red() {
		return red;
	}

	public Color White() {
		return white;
	}

	public Color Grayscale () {
		return grayscale;
	}

	/// <summary>
	/// Checks the five known currency types in turn; any other value falls back to plain white, the
	/// same color STRONG_CURRENCY gets.
	/// </summary>
	public Color CurrencyColor (CurrencyType curreny) {

		if (curreny == CurrencyType.STRONG_CURRENCY) {
			return strongCurrencyColor;
		}

		if (curreny == CurrencyType.TROOP_CURRENCY) {
			return troopCurrencyColor;
		}

		if (curreny == CurrencyType.CONSTRUCTION_CURRENCY_1) {
			return constructionCurrency1Color;
		}

		if (curreny == CurrencyType.CONSTRUCTION_CURRENCY_2) {
			return constructionCurrency2Color;
		}

		if (curreny == CurrencyType.CONSTRUCTION_CURRENCY_3) {
			return constructionCurrency3Color;
		}

		return Color.white;
	}

	public Color InfluencePointColor() {
		return influencePointsColor;
	}

	public static void ReleaseInstance()
	{
				instance = null;
	}
}
