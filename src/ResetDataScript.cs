/*
 * Provides helpers that wipe all PlayerPrefs, set the encrypted gold total to 999,999,999, or
 * reset a Google Play leaderboard.
 */
using UnityEngine;

public class ResetDataScript : MonoBehaviour {
	
	void ResetData ()
	{
		PlayerPrefs.DeleteAll ();
	}

	void ShowMeTheMoney ()
	{
		EncryptedPlayerPrefs.SetInt("totalAmountOfGold", 999999999);
	}

	const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	void ResetLeaderboard ()
	{
		SA_Singleton<GooglePlayManager>.instance.resetLeaderBoard(LEADERBOARD_ID);
	}
}
