/*
 * Schedules an Android local notification for the moment the currency counted in
 * GamerAssetScript.bbqs will be back at its maximum, and cancels it when the app regains focus.
 * The last regeneration moment is rebuilt from six saved date fields, and the full-charge moment
 * adds one regen interval, in minutes, for each missing unit.
 */
using UnityEngine;

public class NotificationForInGameScript : MonoBehaviour {

	private System.DateTime timeCoinRegened;
	public int maxNumOfCoin = 7;
	private double intervalOfCoinRegen = 10;
	private System.TimeSpan timeRemainedForRegen;
	private System.TimeSpan timeRemainedToFullCharge;

	void Start () {
		intervalOfCoinRegen = GamerAssetScript.gameCoinRegenInterval;
		maxNumOfCoin = GamerAssetScript.maxBBQ;
		GetLastRegenTime();
	}
    
    //Calculate
	void GetLastRegenTime(){
        // Without the saved year key, timeCoinRegened keeps its earlier value, which is the
        // default DateTime if it was never set.
        if (EncryptedPlayerPrefs.HasKey("latestRegenYear")){
		timeCoinRegened = new System.DateTime(EncryptedPlayerPrefs.GetInt("latestRegenYear"),
		EncryptedPlayerPrefs.GetInt("latestRegenMonth"),
		EncryptedPlayerPrefs.GetInt("latestRegenDay"),
		EncryptedPlayerPrefs.GetInt("latestRegenHour"),
		EncryptedPlayerPrefs.GetInt("latestRegenMinute"),
		EncryptedPlayerPrefs.GetInt("latestRegenSecond"));
        }
	}

	/// <summary>
	/// Drops sub-second precision so the comparison is in whole seconds, like the saved regen time
	/// built from six integer fields.
	/// </summary>
	System.DateTime  GetCurrentTime(){
		System.DateTime now = System.DateTime.UtcNow;
		System.DateTime currentTime = new System.DateTime(now.Year,
		now.Month,
		now.Day,
		now.Hour,
		now.Minute,
		now.Second);

		return currentTime;
	}

	/// <summary>
	/// Example: a maximum of 7, 4 held and an interval of 10 give the last regen time plus 30
	/// minutes.
	/// </summary>
	System.DateTime TimeTofullyCharge(){

		int lackOfCoin = maxNumOfCoin - GamerAssetScript.bbqs;
		return timeCoinRegened.AddMinutes( lackOfCoin * intervalOfCoinRegen);
	}

	void OnApplicationPause(bool pauseStatus){
		GetLastRegenTime();
		// A notification is scheduled only when the app goes away and full charge is still in the
		// future. The delay is passed in whole seconds.
		if(pauseStatus && TimeTofullyCharge() > GetCurrentTime()){
		timeRemainedToFullCharge = TimeTofullyCharge().Subtract(GetCurrentTime());
        //Send notification for full charge
        AndroidNotificationManager.ScheduleLocalNotification("Wandering Mercenary", "BBQ has charged fully! Come back and Play!", (int) timeRemainedToFullCharge.TotalSeconds);
		}
	}

	void OnApplicationFocus(bool focusStatus){
		if (focusStatus){
			AndroidNotificationManager.CanselLocalNotification("Wandering Mercenary", "BBQ has charged fully! Come back and Play!");
		}

	}

}
