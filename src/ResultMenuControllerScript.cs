/*
 * Plays the end-of-level result screen as a timed sequence. Start hides every element, caches the
 * labels and launches ResultMenuFSM. That coroutine checks _itsState every frame and starts the
 * coroutine for the current state, so a state that lasts several frames starts several copies.
 * Each copy waits for its tween and then moves _itsState on, and the updated and isScoreSubmited
 * flags keep one-time work from repeating. The order runs from fading the shade, through the main
 * panel, the filled-in records and the total score, to the OK and share buttons; the NewRecord
 * state does nothing here.
 */
using UnityEngine;
using System.Collections;

public class ResultMenuControllerScript : MonoBehaviour {
	//bring spirits
	InGameRecordScript _inGameRecord;
	//bring game objects
	public GameObject shade;
	public GameObject mainPanel;
	public GameObject totalScore;
	public GameObject detailedRecords;
	public GameObject okBtn;
	public GameObject shareBtn;
	public GameObject androidShareBtn;
	public GameObject totalScoreLabel;
	public GameObject totalGoldLabel;
	public GameObject totalTimeLabel;
	public GameObject totalKillsLabel;
	public GameObject totalHitsLabel;
	public GameObject numOfOneStarLabel;
	public GameObject numOfTowStarsLabel;
	public GameObject numOfThreeStarsLabel;
	public GameObject bestScoreSprite;
	//bring components
	UILabel _uiLabelOfTotalScore;
	UILabel _uiLabelOfTotalGold;
	UILabel _uiLabelOfTotalTime;
	UILabel _uiLabelOfTotalKills;
	UILabel _uiLabelOfTotalHits;
	UILabel _uiLabelOfNumOfOneStar;
	UILabel _uiLabelOfNumOfTwoStars;
	UILabel _uiLabelOfNumOfThreeStars;
	//FSM initialization
	enum ItsState {FadeOutScreen, ShowMainPanel, UpdateDetailedScores, ShowDetailedRecords, ShowTotalScore, NewRecord, ShowOkBtn};
	/// <summary>
	/// Starts at FadeOutScreen, the enum's first value, which begins the sequence.
	/// </summary>
	ItsState _itsState;
	//declare variables
	bool updated;
	public float fadeOutOfShadeDuration = 1.5f;
	public float fadeInOfMainPanelDuration = 0.5f;
	public float fadeInOfDetailedRecordsDuration = 0.5f;
	public float fadeInOfTotalScoreDuration = 0.5f;
	public float fadeInOfNewRecordDuration = 0.5f;
	public float fadeInOfOkBtnDuration = 0.2f;

	void Start ()
	{
		// Requires a scene object named GameMaster carrying InGameRecordScript.
		_inGameRecord = GameObject.Find("GameMaster").GetComponent<InGameRecordScript>();
		//deactivate victory elements
		shade.SetActive(false);
		mainPanel.SetActive(false);
		totalScore.SetActive(false);
		detailedRecords.SetActive(false);
		okBtn.SetActive(false);
		shareBtn.SetActive(false);
		androidShareBtn.SetActive(false);
		bestScoreSprite.SetActive(false);
		//bring uilabels
		_uiLabelOfTotalScore = totalScoreLabel.GetComponent<UILabel>();
		_uiLabelOfTotalGold = totalGoldLabel.GetComponent<UILabel>();
		_uiLabelOfTotalTime = totalTimeLabel.GetComponent<UILabel>();
		_uiLabelOfTotalKills = totalKillsLabel.GetComponent<UILabel>();
		_uiLabelOfTotalHits = totalHitsLabel.GetComponent<UILabel>();
		_uiLabelOfNumOfOneStar = numOfOneStarLabel.GetComponent<UILabel>();
		_uiLabelOfNumOfTwoStars = numOfTowStarsLabel.GetComponent<UILabel>();
		_uiLabelOfNumOfThreeStars = numOfThreeStarsLabel.GetComponent<UILabel>();

		// Cached here; the field is declared near the end of the class.
		_psfs = gameObject.GetComponent<PostScoreOnFacebookScript>();
		StartCoroutine(ResultMenuFSM());
	}

	IEnumerator ResultMenuFSM ()
	{
		while (true)
		{
			switch (_itsState)
			{
				case ItsState.FadeOutScreen:
					StartCoroutine(FadeOutScreen());
					break;
				case ItsState.ShowMainPanel:
					StartCoroutine(ShowMainPanel());
					break;
				case ItsState.UpdateDetailedScores:
					StartCoroutine(UpdateDetailedScores());
					break;
				case ItsState.ShowDetailedRecords:
					StartCoroutine(ShowDetailRecords());
					break;
				case ItsState.ShowTotalScore:
					StartCoroutine(ShowTotalScore());
					break;
				case ItsState.NewRecord:
				break;
				case ItsState.ShowOkBtn:
					StartCoroutine(ShowOKBtn());
					break;
			}
			// Yielding 0 resumes next frame, so a state lasting N frames starts N copies of its
			// coroutine.
			yield return 0;
		}
	}

	//SHOW RESULT MENU
	//fade out the dark window to show victory window
	IEnumerator FadeOutScreen ()
	{
		shade.SetActive(true);
		// Tweens the shade's alpha to 0.2 over fadeOutOfShadeDuration, and the wait below matches
		// that length.
		TweenAlpha.Begin(shade, fadeOutOfShadeDuration, 0.2f);
		yield return new WaitForSeconds(fadeOutOfShadeDuration);
		// A copy that finishes after the state has moved on leaves it there.
		if (_itsState != ItsState.FadeOutScreen) yield break;
		_itsState = ItsState.ShowMainPanel;
		yield return 0;
	}
	//CHANGE VICTORY MENU BY USING FSM
	IEnumerator ShowMainPanel ()
	{
		mainPanel.SetActive(true);
		TweenAlpha.Begin(mainPanel, fadeInOfMainPanelDuration, 1.1f);
		yield return new WaitForSeconds(fadeInOfMainPanelDuration);
		if (_itsState != ItsState.ShowMainPanel) yield break;
		_itsState = ItsState.UpdateDetailedScores;
		yield return 0;
	}
	//UPDATE DETAILED SCORES HERE
	IEnumerator UpdateDetailedScores ()
	{
		// The state changes within the same call, before the first yield, so normally one copy
		// runs; the flag still keeps labels from being rewritten.
		if (!updated)
		{
			// Gold is this level's starting gold plus gold from mobs; N0 groups thousands with no
			// decimals.
			_uiLabelOfTotalGold.text = "" + (_inGameRecord.initialAmountOfGoldInThisLevel + _inGameRecord.goldFromMob).ToString("N0");
			// Example: 125.3 stored seconds gives minutes 2 and seconds 5.3, shown as 02:05.3.
			int minutes = (int)((EncryptedPlayerPrefs.GetFloat("totalAmountOfTimeInThisGame")) / 60);
			float seconds = EncryptedPlayerPrefs.GetFloat("totalAmountOfTimeInThisGame") % 60;
			_uiLabelOfTotalTime.text = "" + minutes.ToString("00")+":"+seconds.ToString("00.0");
			_uiLabelOfTotalKills.text = "" + EncryptedPlayerPrefs.GetInt("totalAmountOfKillsInThisGame").ToString("N0");
			_uiLabelOfTotalHits.text = "" + EncryptedPlayerPrefs.GetInt("totalAmountOfHitsInThisGame").ToString("N0");
			_uiLabelOfNumOfOneStar.text = "" + EncryptedPlayerPrefs.GetInt("numOfOneStarInThisGame").ToString("N0");
			_uiLabelOfNumOfTwoStars.text = "" + EncryptedPlayerPrefs.GetInt("numOfTwoStarsInThisGame").ToString("N0");
			_uiLabelOfNumOfThreeStars.text = "" + EncryptedPlayerPrefs.GetInt("numOfThreeStarsInThisGame").ToString("N0");
			updated = true;
		}

		_itsState = ItsState.ShowDetailedRecords;
		yield return 0;
	}
	//SHOW DETAILED RECORDS
	IEnumerator ShowDetailRecords ()
	{
		detailedRecords.SetActive(true);
		TweenAlpha.Begin(detailedRecords, fadeInOfDetailedRecordsDuration, 1.1f);
		yield return new WaitForSeconds(fadeInOfDetailedRecordsDuration);
		if (_itsState != ItsState.ShowDetailedRecords) yield break;
		_itsState = ItsState.ShowTotalScore;
		yield return 0;
	}

	[HideInInspector]
	public int finalScore;
	bool isScoreSubmited;
	//SHOW TOTAL SCORE
	IEnumerator ShowTotalScore ()
	{
		totalScore.SetActive(true);

		// The label shows this level's score sum, while the leaderboard gets the game total read
		// from prefs.
		finalScore = _inGameRecord.initialAmountOfScoreInThisLevel + _inGameRecord.scoreFromMob;
		_uiLabelOfTotalScore.text = "" + finalScore.ToString("N0");
		// Several copies of this coroutine can run while the state lasts, and the flag limits
		// submission to one.
		if (!isScoreSubmited)
		{
			OnSubmitScore (EncryptedPlayerPrefs.GetInt("totalAmountOfScoreInThisGame"));
			isScoreSubmited = true;
		}
		TweenAlpha.Begin(totalScore, fadeInOfTotalScoreDuration, 1.1f);
		// Holds 0.3 s past the tween, plus another 0.3 s when a new record shows its sprite.
		yield return new WaitForSeconds(fadeInOfTotalScoreDuration + 0.3f);
		if (_inGameRecord.newRecord)
		{
			bestScoreSprite.SetActive(true);
			yield return new WaitForSeconds(0.3f);
		}
		if (_itsState != ItsState.ShowTotalScore) yield break;
		_itsState = ItsState.ShowOkBtn;
		yield return 0;
	}
	//OK
	IEnumerator ShowOKBtn ()
	{
		// No state follows ShowOkBtn, so the FSM keeps starting this coroutine each frame.
		okBtn.SetActive(true);
		TweenAlpha.Begin(okBtn, fadeInOfOkBtnDuration, 1.1f);

		shareBtn.SetActive(true);
        TweenAlpha.Begin(shareBtn, fadeInOfOkBtnDuration, 1.1f);

		androidShareBtn.SetActive(true);
		TweenAlpha.Begin(androidShareBtn, fadeInOfOkBtnDuration, 1.1f);

		yield return 0;
	}


	PostScoreOnFacebookScript _psfs;

	const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	void OnSubmitScore (int score) {
		// Without a Google Play connection the score is not submitted and nothing retries it.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			SA_Singleton<GooglePlayManager>.instance.submitScoreById(LEADERBOARD_ID, score);
		}
	}
}
