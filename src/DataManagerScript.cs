/*
 * On start, resets every per-game counter in encrypted prefs to zero, marks the game as not
 * continued, and saves this component's selectedCharNum as the selected character.
 */
using UnityEngine;

public class DataManagerScript : MonoBehaviour {

	public int selectedCharNum;

	void Start () {
		InitInGameData ();
		CheckSelectedCharacter ();
	}

	void InitInGameData() {
		EncryptedPlayerPrefs.SetInt ("totalAmountOfGoldInThisGame", 0);
		EncryptedPlayerPrefs.SetInt ("totalAmountOfScoreInThisGame", 0);
		EncryptedPlayerPrefs.SetFloat ("totalAmountOfTimeInThisGame", 0f);
		EncryptedPlayerPrefs.SetInt ("totalAmountOfKillsInThisGame", 0);
		EncryptedPlayerPrefs.SetInt ("totalAmountOfHitsInThisGame", 0);
		EncryptedPlayerPrefs.SetInt ("numOfOneStarInThisGame", 0);
		EncryptedPlayerPrefs.SetInt ("numOfTwoStarsInThisGame", 0);
		EncryptedPlayerPrefs.SetInt ("numOfThreeStarsInThisGame", 0);
		EncryptedPlayerPrefs.SetString ("continued", "false");
	}

	void CheckSelectedCharacter() {

		// This runs on every start, so the value on this component replaces any selection saved
		// earlier.
		EncryptedPlayerPrefs.SetInt ("selectedCharNum", selectedCharNum);
	}
}
