/*
 * On each Start, reads back the played flag, stores the selected character number and zeroes the
 * per-game statistics, so a new run starts from empty totals. Starting gold and BBQ counts are
 * seeded in EncryptedPlayerPrefs the first time only.
 */
using UnityEngine;


public class MainPageCommonInfoScript : MonoBehaviour
{
	private StageManagerScript _smScript;

	public bool haveBeenPlayed;

	public int stageNum;

	public string stageName;

	public int selectedCharNum;

	public int initialValueOfGold = 1500;

	public int initialValueOfBBQ = 5;

	private void Start()
	{
		// The key is absent only before the first run; writing it afterwards stops later starts
		// from resetting gold and BBQ.
		if (!EncryptedPlayerPrefs.HasKey("haveBeenPlayed"))
		{
			this.InitGamerAsset();
			EncryptedPlayerPrefs.SetString("haveBeenPlayed", "true");
		}
		this.haveBeenPlayed = bool.Parse(EncryptedPlayerPrefs.GetString("haveBeenPlayed"));
		this.CheckSelectedCharacter();
		this.InitInGameData();
	}

	private void InitGamerAsset()
	{
		EncryptedPlayerPrefs.SetInt("totalAmountOfGold", this.initialValueOfGold);
		EncryptedPlayerPrefs.SetInt("currentNumOfBBQ", this.initialValueOfBBQ);
	}

	private void InitInGameData()
	{
		// Unlike InitGamerAsset, this runs on every Start, so the per-game counters are cleared
		// each time this page loads.
		EncryptedPlayerPrefs.SetInt("totalAmountOfGoldInThisGame", 0);
		EncryptedPlayerPrefs.SetInt("totalAmountOfScoreInThisGame", 0);
		EncryptedPlayerPrefs.SetFloat("totalAmountOfTimeInThisGame", 0f);
		EncryptedPlayerPrefs.SetInt("totalAmountOfKillsInThisGame", 0);
		EncryptedPlayerPrefs.SetInt("totalAmountOfHitsInThisGame", 0);
		EncryptedPlayerPrefs.SetInt("numOfOneStarInThisGame", 0);
		EncryptedPlayerPrefs.SetInt("numOfTwoStarsInThisGame", 0);
		EncryptedPlayerPrefs.SetInt("numOfThreeStarsInThisGame", 0);
		EncryptedPlayerPrefs.SetString("continued", "false");
	}

	private void CheckSelectedCharacter()
	{
		EncryptedPlayerPrefs.SetInt("selectedCharNum", this.selectedCharNum);
	}
}
