/*
 * Displays one mission. MissionManagerScript fills the public data fields and activates the slot.
 * Start then builds the PlayerPrefs keys from index, fills the labels, chooses which reward block
 * to show and decides whether the goal is met. The Get button appears only for met missions and
 * becomes a disabled "Cleared!" button once the reward key holds "gotReward". Collecting a reward
 * pays it out, stores that key and asks the mission anchor to recount pending rewards.
 */
using UnityEngine;


public class MissionSlotScript : MonoBehaviour
{
	public int index;

	public string kind;

	public int condition;

	public int rewardOfCoin;

	public int rewardOfBBQ;

	public string title;

	public string explanation;

	/// <summary>
	/// Once set true by SetAccomplished or OnGetReward, this flag is never set back to false here.
	/// </summary>
	public bool isAccomlished;

	public int curStatus;

	public UILabel _uiLabelOfTitle;

	public UILabel _uiLabelOfExplanation;

	public GameObject coinRewardContent;

	public UILabel _labelOfCoinAmount;

	public GameObject bbqRewardContent;

	public UILabel _labelOfBBQAmount;

	public UILabel _labelOfCurStatus;

	public UIImageButton _btnOfGet;

	public UISprite _spriteOfBtnGet;

	public UILabel _lableOfBtnGet;

	private string missionKeyOfReward;

	private string missionKeyOfAccomplished;

	private void Start()
	{
		// The three-digit padding matches MissionManagerScript's keys, so both read the same
		// reward state; for example, index 12 gives "rewardOfMission012".
		this.missionKeyOfReward = "rewardOfMission" + this.index.ToString("000");
		this.missionKeyOfAccomplished = "accomplishmentOfMission" + this.index.ToString("000");
		this.SetValues();
		this.ShowReward();
		this.SetAccomplished();
		this.EnableGetButton();
	}

	private void Update()
	{
	}

	private void SetValues()
	{
		this._uiLabelOfTitle.text = string.Empty + this.title;
		this._uiLabelOfExplanation.text = string.Empty + this.explanation;
		this._labelOfCoinAmount.text = string.Empty + this.rewardOfCoin.ToString("N0");
		this._labelOfBBQAmount.text = string.Empty + this.rewardOfBBQ.ToString("N0");
		// The status label reads "current/target" with N0 grouping; for example, 1234 orc kills
		// against 2000 shows "1,234/2,000" in an English culture. Stage missions show myFinalLevel
		// + 1, and equip missions always show "0/1".
		if (this.kind == "stage")
		{
			this._labelOfCurStatus.text = (EncryptedPlayerPrefs.GetInt("myFinalLevel") + 1).ToString("N0") + "/" + this.condition.ToString("N0");
		}
		else if (this.kind == "killOrcs")
		{
			this._labelOfCurStatus.text = EncryptedPlayerPrefs.GetInt("orcKillCount").ToString("N0") + "/" + this.condition.ToString("N0");
		}
		else if (this.kind == "record")
		{
			this._labelOfCurStatus.text = EncryptedPlayerPrefs.GetInt("bestScoreOfTotal").ToString("N0") + "/" + this.condition.ToString("N0");
		}
		else if (this.kind == "equip")
		{
			this._labelOfCurStatus.text = "0/1";
		}
		else if (this.kind == "upgrade00")
		{
			this._labelOfCurStatus.text = EncryptedPlayerPrefs.GetInt("0000Level").ToString("N0") + "/" + this.condition.ToString("N0");
		}
		else if (this.kind == "upgrade01")
		{
			this._labelOfCurStatus.text = EncryptedPlayerPrefs.GetInt("0001Level").ToString("N0") + "/" + this.condition.ToString("N0");
		}
		else if (this.kind == "upgrade02")
		{
			this._labelOfCurStatus.text = EncryptedPlayerPrefs.GetInt("0002Level").ToString("N0") + "/" + this.condition.ToString("N0");
		}
		else if (this.kind == "upgrade03")
		{
			this._labelOfCurStatus.text = EncryptedPlayerPrefs.GetInt("0003Level").ToString("N0") + "/" + this.condition.ToString("N0");
		}
		else if (this.kind == "upgrade04")
		{
			this._labelOfCurStatus.text = EncryptedPlayerPrefs.GetInt("0004Level").ToString("N0") + "/" + this.condition.ToString("N0");
		}
	}

	private void ShowReward()
	{
		// Only one reward block is shown: coins when rewardOfCoin is positive, otherwise BBQ, even
		// if both amounts are positive.
		if (this.rewardOfCoin > 0)
		{
			this.coinRewardContent.SetActive(true);
			this.bbqRewardContent.SetActive(false);
		}
		else
		{
			this.coinRewardContent.SetActive(false);
			this.bbqRewardContent.SetActive(true);
		}
	}

	/// <summary>
	/// Met missions hide the status label and show the button. The button is disabled and labelled
	/// "Cleared!" only once the reward key reads "gotReward"; otherwise it stays enabled for
	/// collection.
	/// </summary>
	public void EnableGetButton()
	{
		if (this.isAccomlished)
		{
			this._labelOfCurStatus.gameObject.SetActive(false);
			this._btnOfGet.gameObject.SetActive(true);
			if (EncryptedPlayerPrefs.GetString(this.missionKeyOfReward) == "gotReward")
			{
				this._btnOfGet.isEnabled = false;
				this._spriteOfBtnGet.spriteName = this._btnOfGet.disabledSprite;
				this._lableOfBtnGet.color = new Color(0f, 0.5f, 1f);
				this._lableOfBtnGet.text = "Cleared!";
			}
		}
		else
		{
			this._btnOfGet.gameObject.SetActive(false);
		}
	}

	private void OnGetReward()
	{
		// Looked up by name on each call; both SendMessage calls use DontRequireReceiver, so a
		// missing receiving method is ignored.
		GameObject gameObject = GameObject.Find("AnchorOfPlayerAssets");
		// Coins and BBQs are checked separately, so a mission with both amounts positive pays
		// both.
		if (this.rewardOfCoin > 0)
		{
			GamerAssetScript.AddCoins(this.rewardOfCoin);
			gameObject.SendMessage("OnAddingAmountOfGold", this.rewardOfCoin, SendMessageOptions.DontRequireReceiver);
		}
		if (this.rewardOfBBQ > 0)
		{
			GamerAssetScript.AddBBQs(this.rewardOfBBQ);
			gameObject.SendMessage("OnAddingAmountOfBBQ", this.rewardOfBBQ, SendMessageOptions.DontRequireReceiver);
		}
		// Stored before the recount message, which SendMessage delivers immediately, so the
		// manager's new count already excludes this mission.
		EncryptedPlayerPrefs.SetString(this.missionKeyOfReward, "gotReward");
		GameObject.Find("AnchorOfMission").SendMessage("OnGetNumOfAccomplishment", SendMessageOptions.DontRequireReceiver);
		this.isAccomlished = true;
		// EnableGetButton now sees the stored key and switches the button to its disabled
		// "Cleared!" state.
		this.EnableGetButton();
	}

	private void SetAccomplished()
	{
		// Uses the same goal tests as MissionManagerScript's counter, including the stage test on
		// myFinalLevel + 1. A met goal also writes "Accomplished" under the accomplished key,
		// while unknown kinds leave the flag unchanged.
		if (this.kind == "stage")
		{
			if (EncryptedPlayerPrefs.GetInt("myFinalLevel") + 1 >= this.condition)
			{
				EncryptedPlayerPrefs.SetString(this.missionKeyOfAccomplished, "Accomplished");
				this.isAccomlished = true;
			}
		}
		else if (this.kind == "killOrcs")
		{
			if (EncryptedPlayerPrefs.GetInt("orcKillCount") >= this.condition)
			{
				EncryptedPlayerPrefs.SetString(this.missionKeyOfAccomplished, "Accomplished");
				this.isAccomlished = true;
			}
		}
		else if (this.kind == "record")
		{
			if (EncryptedPlayerPrefs.GetInt("bestScoreOfTotal") >= this.condition)
			{
				EncryptedPlayerPrefs.SetString(this.missionKeyOfAccomplished, "Accomplished");
				this.isAccomlished = true;
			}
		}
		else if (this.kind == "equip")
		{
			if (EncryptedPlayerPrefs.GetString("anyEquipmentPurchased") == "true")
			{
				EncryptedPlayerPrefs.SetString(this.missionKeyOfAccomplished, "Accomplished");
				this.isAccomlished = true;
			}
		}
		else if (this.kind == "upgrade00")
		{
			if (EncryptedPlayerPrefs.GetInt("0000Level") >= this.condition)
			{
				EncryptedPlayerPrefs.SetString(this.missionKeyOfAccomplished, "Accomplished");
				this.isAccomlished = true;
			}
		}
		else if (this.kind == "upgrade01")
		{
			if (EncryptedPlayerPrefs.GetInt("0001Level") >= this.condition)
			{
				EncryptedPlayerPrefs.SetString(this.missionKeyOfAccomplished, "Accomplished");
				this.isAccomlished = true;
			}
		}
		else if (this.kind == "upgrade02")
		{
			if (EncryptedPlayerPrefs.GetInt("0002Level") >= this.condition)
			{
				EncryptedPlayerPrefs.SetString(this.missionKeyOfAccomplished, "Accomplished");
				this.isAccomlished = true;
			}
		}
		else if (this.kind == "upgrade03")
		{
			if (EncryptedPlayerPrefs.GetInt("0003Level") >= this.condition)
			{
				EncryptedPlayerPrefs.SetString(this.missionKeyOfAccomplished, "Accomplished");
				this.isAccomlished = true;
			}
		}
		else if (this.kind == "upgrade04" && EncryptedPlayerPrefs.GetInt("0004Level") >= this.condition)
		{
			EncryptedPlayerPrefs.SetString(this.missionKeyOfAccomplished, "Accomplished");
			this.isAccomlished = true;
		}
		// Runs for met and unmet missions alike, so the button always matches the current flag.
		this.EnableGetButton();
	}

	/// <summary>
	/// Re-checks goals whenever the slot is activated again, so progress made while it was hidden
	/// shows up.
	/// </summary>
	private void OnEnable()
	{
		this.SetAccomplished();
	}
}
