/*
 * Keeps the player's coin balance in PlayerPrefs under the prefixed "coins" key, falling back to
 * Utilidades.defaultCoins when nothing is stored. Every method reads the stored value afresh, so
 * the class holds no state of its own.
 */
using UnityEngine;

public class CoinsController
{
	public static string GetCurrentCoins()
	{
		return (PlayerPrefs.GetInt (Utilidades.prefix+"coins", Utilidades.defaultCoins).ToString());
	}

	/// <summary>
	/// True when the stored balance is at least value. For example, the default 50 coins cover the
	/// 25-coin hint price.
	/// </summary>
	public static bool IsPurchasable(int value)
	{
		if(PlayerPrefs.GetInt (Utilidades.prefix+"coins", Utilidades.defaultCoins) >= value)
			return true;
		return false;
	}

	public static void DiscountCoins(int value)
	{
		PlayerPrefs.SetInt (Utilidades.prefix + "coins", PlayerPrefs.GetInt (Utilidades.prefix + "coins", Utilidades.defaultCoins) - value);
	}

	public static void RaiseCoins(int value)
	{
		PlayerPrefs.SetInt (Utilidades.prefix + "coins", PlayerPrefs.GetInt (Utilidades.prefix + "coins", Utilidades.defaultCoins) + value);
	}
}
