/*
 * Decides once per scene start whether to show an Android popup asking the player to rate the app,
 * and records the answer in EncryptedPlayerPrefs. Start launches CheckConnectionState, which sets
 * isConnected from Unity's reachability and then starts ShowRateIt. ShowRateIt picks Korean or
 * English texts, requires at least one played stage, and asks CheckRatingState whether the stored
 * state allows the popup. When the popup closes, OnRatePopUpClose stores the clicked button as
 * ratingState. For REMIND it also saves a reminder time split into six int keys, which
 * GetTimeToRemain rebuilds on a later run.
 */
using UnityEngine;
using System.Collections;
using System;

//This script is designed to run in android platform.
public class RateThisAppScript : MonoBehaviour {
	//Rating settings for korean

	string rateTitle = "Rate this game!";
	string rateTitleInEng = "Rate this game!";
	string rateTitleInKor = "평점을 남겨주세요!";
	string rateText = "If you enjoy this game, please take a moment to rate it. Thanks for your support!";
	string rateTextInEng = "If you enjoy 'Wandering Mercenary', please take a moment to rate it. Thanks for your support!";
	string rateTextInKor = "'떠돌이 용병'을 재미있게 즐기셨다면 평점을 등록해주세요! 감사합니다!";

	/// <summary>
	/// yes, later and no hold the button captions chosen by SetRatingLanguage. They stay null until
	/// it runs, so RateDialogPopUp must come after it, as ShowRateIt arranges.
	/// </summary>
	string yes;
	string yesTextInKor = "평점 주기!";
	string laterTextInKor = "다음에...";
	string noTextInKor = "싫어요.";

	string yesTextInEng = "Rate it!";
	string laterTextInEng = "Later";
	string noTextInEng = "No, Thanks";

	string later;
	string no;

	//Use AndroidMarket URI instead of iTunes URL!
	string rateUrl = "market://details?id=com.NorreTix.TheWanderingMercenaryPro";

	/// <summary>
	/// Defaults to false and is set only for the five ratingState values CheckRatingState tests, so
	/// any other stored string keeps the popup closed.
	/// </summary>
	bool allowToOpenRatingPopUp;
	DateTime timeToRemind;
	/// <summary>
	/// Days added to the current UTC time when the player picks REMIND; with 2, a choice made at
	/// 10:00:00 schedules the reminder for 10:00:00 two days later.
	/// </summary>
	public double timeSpanToShowAgain = 2;
	bool isConnected;

	void Start ()
	{
		StartCoroutine(CheckConnectionState());
	}

	IEnumerator ShowRateIt ()
	{
		// Without a reachable network nothing is shown and the coroutine just waits for the end of
		// the frame.
		if (isConnected)
		{
			SetRatingLanguage ();

			// Players who have not finished a stage yet never see the popup.
			if (EncryptedPlayerPrefs.GetInt("numOfPlayedStage") >= 1)
			{
				CheckRatingState ();

				if (allowToOpenRatingPopUp)
				{
					RateDialogPopUp ();
				}
			}
		}

		yield return new WaitForEndOfFrame();
	}

	void SetRatingLanguage ()
	{
		if (Application.systemLanguage == SystemLanguage.Korean)
		{
			rateTitle = rateTitleInKor;
			rateText = rateTextInKor;
			yes = yesTextInKor;
			later = laterTextInKor;
			no = noTextInKor;
		}
		else
		{
			rateTitle = rateTitleInEng;
			rateText = rateTextInEng;
			yes = yesTextInEng;
			later = laterTextInEng;
			no = noTextInEng;
		}
	}

	
	/// <summary>
	/// Rebuilds timeToRemind only when the year key exists; otherwise it keeps its current value,
	/// which for a fresh component is DateTime's default.
	/// </summary>
	void GetTimeToRemain ()
	{
		if (EncryptedPlayerPrefs.HasKey("yearToRemind"))
		{
			timeToRemind = new DateTime (EncryptedPlayerPrefs.GetInt("yearToRemind"),
                                         EncryptedPlayerPrefs.GetInt("monthToRemind"),
                                         EncryptedPlayerPrefs.GetInt("dayToRemind"),
                                         EncryptedPlayerPrefs.GetInt("hourToRemind"),
                                         EncryptedPlayerPrefs.GetInt("minuteToRemind"),
                                         EncryptedPlayerPrefs.GetInt("secondToRemind") );
		}
	}

	/// <summary>
	/// Removes the six reminder keys written by OnRatePopUpClose.
	/// </summary>
	void DeleteTime ()
	{
		EncryptedPlayerPrefs.DeleteKey("yearToRemind");
        EncryptedPlayerPrefs.DeleteKey("monthToRemind");
        EncryptedPlayerPrefs.DeleteKey("dayToRemind");
        EncryptedPlayerPrefs.DeleteKey("hourToRemind");
        EncryptedPlayerPrefs.DeleteKey("minuteToRemind");
        EncryptedPlayerPrefs.DeleteKey("secondToRemind");
	}



	void RateDialogPopUp ()
	{
		//Rating popup settings
		AndroidRateUsPopUp popup = AndroidRateUsPopUp.Create (rateTitle, rateText, rateUrl, yes, later, no);
		// The handler removes this listener itself once the popup reports completion.
		popup.addEventListener("complete", new DataEventHandlerFunction(OnRatePopUpClose));
	}

	void OpenRatingPage ()
	{
		AndroidNativeUtility.OpenAppRatingPage (rateUrl);
	}

	void CheckRatingState ()
	{
		GetTimeToRemain ();

		if (EncryptedPlayerPrefs.GetString ("ratingState") == "REMIND")
		{
			// Requires strictly later than the reminder: with a reminder at 12:00:00, the popup
			// stays closed at 12:00:00 and opens from 12:00:01.
			allowToOpenRatingPopUp = GetCurrentTime () > timeToRemind;
		}

		else if (EncryptedPlayerPrefs.GetString ("ratingState") == "DECLINE")
		{
			allowToOpenRatingPopUp = false;
		}

		else if (EncryptedPlayerPrefs.GetString ("ratingState") == "RATED")
		{
			allowToOpenRatingPopUp = false;
		}
		
		else if (EncryptedPlayerPrefs.GetString ("ratingState") == string.Empty)
		{
			// An empty or null state means no answer has been stored yet, so the popup may open.
			allowToOpenRatingPopUp = true;
		}

		else if (EncryptedPlayerPrefs.GetString ("ratingState") == null)
		{
			allowToOpenRatingPopUp = true;
		}
	}

	DateTime GetCurrentTime ()
	{
		// Rebuilds UTC now at whole-second precision, matching the second-level reminder stored in
		// prefs.
		DateTime currentTime = new DateTime (DateTime.UtcNow.Year,
                                             DateTime.UtcNow.Month,
                                             DateTime.UtcNow.Day,
                                             DateTime.UtcNow.Hour,
                                             DateTime.UtcNow.Minute,
                                             DateTime.UtcNow.Second);
		return currentTime;
	}

	/// <summary>
	/// Makes a blocking HTTP request and returns text only for a 2xx status; any exception returns
	/// an empty string.
	/// </summary>
	public string GetHtmlFromUri(string resource)
	{
		string html = string.Empty;
		System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(resource);

		try
		{
			using (System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)req.GetResponse())
			{
				// The upper bound is exclusive, so status 299 counts as a failure.
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;

				if (isSuccess)
				{
					using (System.IO.StreamReader sr = new System.IO.StreamReader(resp.GetResponseStream()))
					{
						char[] cs = new char[80];
						// A single Read fills at most 80 chars, and the loop appends every slot of
						// the buffer, including any the read left unfilled.
						sr.Read(cs, 0, cs.Length);

						foreach (char ch in cs)
						{
							html += ch;
						}
					}
				}
			}
		}

		catch
		{
			return string.Empty;
		}

		return html;
	}


	IEnumerator CheckConnectionState ()
	{
		// Carrier data and local network both count as connected; NotReachable sets false.
		switch (Application.internetReachability)
		{
			case NetworkReachability.ReachableViaCarrierDataNetwork:
				isConnected = true;
				break;
			case NetworkReachability.ReachableViaLocalAreaNetwork:
				isConnected = true;
				break;
			default:
				isConnected = false;
				break;
		}

		// Started only after isConnected is set, because ShowRateIt reads it immediately.
		StartCoroutine (ShowRateIt ());
		yield return new WaitForEndOfFrame();
	}

	void OnRatePopUpClose (CEvent e) {
		AndroidRateUsPopUp popup = e.dispatcher as AndroidRateUsPopUp;
		popup.removeEventListener ("complete", new DataEventHandlerFunction(OnRatePopUpClose));
		
		string buttonClicked = e.data.ToString ();
		// The raw button string is stored, and only REMIND, DECLINE and RATED are recognized
		// later.
		EncryptedPlayerPrefs.SetString ("ratingState", buttonClicked);
		
		if (buttonClicked == "REMIND")
		{
			// Example: REMIND chosen at 2024-style date d 23:30:00 with 2 days stores d+2
			// 23:30:00, field by field.
			DateTime tempTime = GetCurrentTime ().AddDays (timeSpanToShowAgain);
			EncryptedPlayerPrefs.SetInt("yearToRemind",  tempTime.Year);
            EncryptedPlayerPrefs.SetInt("monthToRemind", tempTime.Month);
            EncryptedPlayerPrefs.SetInt("dayToRemind",   tempTime.Day);
            EncryptedPlayerPrefs.SetInt("hourToRemind",  tempTime.Hour);
            EncryptedPlayerPrefs.SetInt("minuteToRemind", tempTime.Minute);
            EncryptedPlayerPrefs.SetInt("secondToRemind", tempTime.Second);
		}
	}
}
