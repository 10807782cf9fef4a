/*
 * Keeps the player's gold and BBQ counts as static properties backed by EncryptedPlayerPrefs, with
 * a missing key read as 0. It also holds the regen settings that the coin manager publishes at
 * start.
 */
using UnityEngine;

public class GamerAssetScript : MonoBehaviour {
	public static double gameCoinRegenInterval;
	public static int maxBBQ;
	
	public static int coins {
		get {
			if (EncryptedPlayerPrefs.HasKey("totalAmountOfGold")) {
				return EncryptedPlayerPrefs.GetInt("totalAmountOfGold");
			}else{
				return 0;
			}
		}
	}
	
	public static void AddCoins(int amount){
		EncryptedPlayerPrefs.SetInt("totalAmountOfGold", GamerAssetScript.coins + amount);
	}
	
	public static int bbqs{
		get {
			if (EncryptedPlayerPrefs.HasKey("currentNumOfBBQ")) {
				return EncryptedPlayerPrefs.GetInt("currentNumOfBBQ");
			}else{
				Debug.Log("BBQ returns 0");
				return 0;
			}
		}
	}
	
	/// <summary>
	/// Read, add and write back with no bound of its own, so callers keep the count in range.
	/// </summary>
	public static void AddBBQs(int amount){
		EncryptedPlayerPrefs.SetInt("currentNumOfBBQ", GamerAssetScript.bbqs + amount);
	}
	
   	public static void SetBBQs(int amount){
		EncryptedPlayerPrefs.SetInt("currentNumOfBBQ", amount);
	}
	
	public static void ChargeBBQFully(){
		// The reset value comes from the component on the scene object named CommonInfoStorage.
		int initialValueOfBBQ = GameObject.Find("CommonInfoStorage").GetComponent<MainPageCommonInfoScript>().initialValueOfBBQ;
		EncryptedPlayerPrefs.SetInt("currentNumOfBBQ",initialValueOfBBQ);
	}
}
