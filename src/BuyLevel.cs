/*
 * Lazily created singleton recording which of four levels are owned. Level 0 is always owned;
 * levels 1 to 3 are read from PlayerPrefs keys "LevelOwned1" to "LevelOwned3", which hold 1 once
 * bought.
 */
using UnityEngine;

public class BuyLevel
{
	private string levelOwnedKey = "LevelOwned";
	private BuyLevel ()
	{
		levelsBought[0] = true;
		levelsBought[1] = PlayerPrefs.GetInt(levelOwnedKey + 1, 0) == 1;
		levelsBought[2] = PlayerPrefs.GetInt(levelOwnedKey + 2, 0) == 1;
		levelsBought[3] = PlayerPrefs.GetInt(levelOwnedKey + 3, 0) == 1;
	}
	
	private static BuyLevel buyLevel = null;
	
	public static BuyLevel GetBuyLevel() {
		if ( buyLevel == null ) {
			buyLevel = new BuyLevel();
		}
		return buyLevel;
	}
	
	/// <summary>
	/// Field initializers run before the constructor body, so the array already exists when the
	/// constructor fills it.
	/// </summary>
	private bool[] levelsBought = new bool[4];
	
	/// <summary>
	/// Level 0 is ignored. Levels above 3 throw.
	/// </summary>
	public void SetLevelBought(int level) {
		if (level > 0) {
			levelsBought[level] = true;
			PlayerPrefs.SetInt(levelOwnedKey + level, 1);
		}
	}
	
	public bool IsLevelOwned(int levelIndex) {
		return levelsBought[levelIndex];
	}
	
	public bool IsAnyLevelOwned() {
		return levelsBought[1] || levelsBought[2] || levelsBought[3];
	}
}
