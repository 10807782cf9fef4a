/*
 * Reads a tab-separated mission table from a text asset into parallel arrays, copies each row into
 * the matching mission slot and activates it. It then counts missions whose goal is met in
 * EncryptedPlayerPrefs but whose reward has not been taken, and that count drives a notification
 * sprite and number label. Start must parse before SetMissionSlots and counting run.
 * OnGetNumOfAccomplishment recounts from zero when a slot reports a collected reward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class MissionManagerScript : MonoBehaviour
{
	public TextAsset LevelBalancerTXT;

	private StringReader sr;

	public GameObject[] missionSlots;

	public int[] indexs;

	public string[] kinds;

	public int[] conditions;

	public int[] rewardOfCoins;

	public int[] rewardOfBBQs;

	public string[] titles;

	public string[] explanations;

	public bool showNotificationOnBtn;

	/// <summary>
	/// Accumulates across calls to GetNumOfAccomplishment, so it must be zeroed before a recount.
	/// </summary>
	public int numOfRewardToGet;

	public UILabel _numOfClear;

	public UISprite _uiSpriteOFNotification;

	private string missionKeyOfReward;

	private string missionKeyOfAccomplished;

	private MissionSlotScript[] _mss;

	private void Start()
	{
		// The parser coroutine has no yield before its final one, so StartCoroutine runs it to
		// completion here and the arrays are filled before SetMissionSlots reads them.
		base.StartCoroutine(this.MissionListTXTParser(this.LevelBalancerTXT, 7));
		this.SetMissionSlots();
		this.GetNumOfAccomplishment();
	}

	private IEnumerator MissionListTXTParser(TextAsset txtName, int numOfColumn)
	{
		this.sr = new StringReader(txtName.text);
		string txtSrc = this.sr.ReadToEnd();
		// Splitting on '\n' with empty entries removed means blank lines do not become missions;
		// each remaining line becomes one mission row.
		string[] aLine = txtSrc.Split(new char[]
		{
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		// InitProperties also runs synchronously up to its yield, so every array is sized to the
		// line count before values are written into it.
		base.StartCoroutine(this.InitProperties(aLine.Length));
		// Each row needs seven tab-separated columns in order: index, kind, condition, coin
		// reward, BBQ reward, title, explanation. The numeric columns go through int.Parse, which
		// throws on non-numeric text.
		string[,] values = new string[aLine.Length, numOfColumn];
		int i = 0;
		while (i < aLine.Length)
		{
			int k = 0;
			while (k < aLine[i].Split(new char[]
			{
				'\t'
			}).Length)
			{
				values[i, k] = aLine[i].Split(new char[]
				{
					'\t'
				})[k];
				k++;
			}
			i++;
		}
		i = 0;
		while (i < aLine.Length)
		{
			int k = 0;
			while (k < aLine[i].Split(new char[]
			{
				'\t'
			}).Length)
			{
				this.indexs[i] = int.Parse(values[i, 0]);
				this.kinds[i] = values[i, 1];
				this.conditions[i] = int.Parse(values[i, 2]);
				this.rewardOfCoins[i] = int.Parse(values[i, 3]);
				this.rewardOfBBQs[i] = int.Parse(values[i, 4]);
				this.titles[i] = values[i, 5];
				this.explanations[i] = values[i, 6];
				k++;
			}
			i++;
		}
		this.sr.Close();
		yield return 0;
	}

	private IEnumerator InitProperties(int numOfMission)
	{
		this.indexs = new int[numOfMission];
		this.kinds = new string[numOfMission];
		this.conditions = new int[numOfMission];
		this.rewardOfCoins = new int[numOfMission];
		this.rewardOfBBQs = new int[numOfMission];
		this.titles = new string[numOfMission];
		this.explanations = new string[numOfMission];
		this._mss = new MissionSlotScript[numOfMission];
		yield return 0;
	}

	private void SetMissionSlots()
	{
		// Iterates over the slots, not the rows, so the table must hold at least as many rows as
		// there are slots.
		for (int i = 0; i < this.missionSlots.Length; i++)
		{
			this._mss[i] = this.missionSlots[i].GetComponent<MissionSlotScript>();
			this._mss[i].index = this.indexs[i];
			this._mss[i].kind = this.kinds[i];
			this._mss[i].condition = this.conditions[i];
			this._mss[i].rewardOfCoin = this.rewardOfCoins[i];
			this._mss[i].rewardOfBBQ = this.rewardOfBBQs[i];
			this._mss[i].title = this.titles[i];
			this._mss[i].explanation = this.explanations[i];
			this.missionSlots[i].SetActive(true);
		}
	}

	private void GetNumOfAccomplishment()
	{
		for (int i = 0; i < this.missionSlots.Length; i++)
		{
			// Keys use the mission index padded to three digits; for example, index 7 gives
			// "rewardOfMission007". MissionSlotScript writes "gotReward" under that same key when
			// the reward is collected.
			this.missionKeyOfReward = "rewardOfMission" + this.indexs[i].ToString("000");
			this.missionKeyOfAccomplished = "accomplishmentOfMission" + this.indexs[i].ToString("000");
			if (this.kinds[i] == "stage")
			{
				// Stage goals compare myFinalLevel + 1 against the condition. With myFinalLevel 4
				// and condition 5, 5 >= 5 counts the mission unless its reward is already taken.
				if (EncryptedPlayerPrefs.GetInt("myFinalLevel") + 1 >= this.conditions[i] && !(EncryptedPlayerPrefs.GetString(this.missionKeyOfReward) == "gotReward"))
				{
					this.numOfRewardToGet++;
				}
			}
			else if (this.kinds[i] == "killOrcs")
			{
				if (EncryptedPlayerPrefs.GetInt("orcKillCount") >= this.conditions[i] && !(EncryptedPlayerPrefs.GetString(this.missionKeyOfReward) == "gotReward"))
				{
					this.numOfRewardToGet++;
					Debug.Log("showNotificationOnBtn = " + this.showNotificationOnBtn);
				}
			}
			else if (this.kinds[i] == "record")
			{
				if (EncryptedPlayerPrefs.GetInt("bestScoreOfTotal") >= this.conditions[i] && !(EncryptedPlayerPrefs.GetString(this.missionKeyOfReward) == "gotReward"))
				{
					this.numOfRewardToGet++;
				}
			}
			else if (this.kinds[i] == "equip")
			{
				if (EncryptedPlayerPrefs.GetString("anyEquipmentPurchased") == "true" && !(EncryptedPlayerPrefs.GetString(this.missionKeyOfReward) == "gotReward"))
				{
					this.numOfRewardToGet++;
				}
			}
			else if (this.kinds[i] == "upgrade00")
			{
				if (EncryptedPlayerPrefs.GetInt("0000Level") >= this.conditions[i] && !(EncryptedPlayerPrefs.GetString(this.missionKeyOfReward) == "gotReward"))
				{
					this.numOfRewardToGet++;
				}
			}
			else if (this.kinds[i] == "upgrade01")
			{
				if (EncryptedPlayerPrefs.GetInt("0001Level") >= this.conditions[i] && !(EncryptedPlayerPrefs.GetString(this.missionKeyOfReward) == "gotReward"))
				{
					this.numOfRewardToGet++;
				}
			}
			else if (this.kinds[i] == "upgrade02")
			{
				if (EncryptedPlayerPrefs.GetInt("0002Level") >= this.conditions[i] && !(EncryptedPlayerPrefs.GetString(this.missionKeyOfReward) == "gotReward"))
				{
					this.numOfRewardToGet++;
				}
			}
			else if (this.kinds[i] == "upgrade03")
			{
				if (EncryptedPlayerPrefs.GetInt("0003Level") >= this.conditions[i] && !(EncryptedPlayerPrefs.GetString(this.missionKeyOfReward) == "gotReward"))
				{
					this.numOfRewardToGet++;
				}
			}
			else if (this.kinds[i] == "upgrade04" && EncryptedPlayerPrefs.GetInt("0004Level") >= this.conditions[i] && !(EncryptedPlayerPrefs.GetString(this.missionKeyOfReward) == "gotReward"))
			{
				this.numOfRewardToGet++;
			}
			// The badge is updated inside the loop, so after the last slot it shows the total. A
			// kind that matches none of the branches adds nothing.
			if (this.numOfRewardToGet > 0)
			{
				this._uiSpriteOFNotification.gameObject.SetActive(true);
				this._numOfClear.gameObject.SetActive(true);
				this._numOfClear.text = string.Empty + this.numOfRewardToGet;
			}
			else
			{
				this._uiSpriteOFNotification.gameObject.SetActive(false);
				this._numOfClear.gameObject.SetActive(false);
			}
		}
	}

	private void OnGetNumOfAccomplishment()
	{
		// Resetting first keeps the recount from adding to the previous total; MissionSlotScript
		// sends this message after storing a collected reward.
		this.numOfRewardToGet = 0;
		this.GetNumOfAccomplishment();
	}
}
