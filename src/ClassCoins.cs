/*
 * Keeps the player's coin count in one shared instance and loads it from PlayerPrefs in Awake,
 * defaulting to 0. Every change writes the new total back under SAVE_COINS and posts
 * CHANGE_COUNT_COINS with this instance as sender, so listeners can read the new value through
 * getCoins.
 */
using UnityEngine;

public class ClassCoins : MonoBehaviour {
	public static string SAVE_COINS = "SAVE_COINS";
	public static string CHANGE_COUNT_COINS = "CHANGE_COUNT_COINS";

	private static ClassCoins m_instance;
	private int coins;
	
	public static ClassCoins Instance {
		get {
			if (m_instance == null) {
				m_instance = new ClassCoins();
				m_instance.Awake();
			}
			return m_instance;
		}
	}
	
	private void Awake() {
		m_instance = this;
		coins = PlayerPrefs.GetInt(SAVE_COINS, 0);
	}
	
	public int getCoins() {
		return coins;
	}

	public void addCoins(int addValue) {
		coins += addValue;
		PlayerPrefs.SetInt(SAVE_COINS, coins);	
		NotificationCenter.getI.postNotification(CHANGE_COUNT_COINS, this);
	}

	public void setCoins(int value) {
		coins = value;
		PlayerPrefs.SetInt(SAVE_COINS, coins);	
		NotificationCenter.getI.postNotification(CHANGE_COUNT_COINS, this);
	}
	
	/// <summary>
	/// Subtracts but clamps at zero, so 5 coins minus 8 leaves 0.
	/// </summary>
	public void dedCoins(int dedValue) {
		coins -= dedValue;
		if (coins < 0) {
			coins = 0;
		}
		PlayerPrefs.SetInt(SAVE_COINS, coins);	
		NotificationCenter.getI.postNotification(CHANGE_COUNT_COINS, this);

	}
    
	private void Update() {
	}
}
