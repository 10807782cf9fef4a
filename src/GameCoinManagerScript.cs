/*
 * Regenerates a capped stock of BBQ over real time and shows the count and a countdown on two
 * labels. Start runs a coroutine that performs one state step per frame. Init loads the saved
 * regen start, Setup grants coins earned since then, and Idle waits while the stock is full.
 * Countdown ticks the timer until it expires, which sends control through RefreshCoinMagazine back
 * to Setup. The count lives in GamerAssetScript and the regen start in EncryptedPlayerPrefs, so
 * both persist between runs.
 */
using UnityEngine;
using System.Collections;
using System;


public class GameCoinManagerScript : MonoBehaviour {
	
	/// <summary>
	/// Start of the current regen interval, in UTC with whole seconds; the next coin is due
	/// intervalOfCoinRegen minutes later.
	/// </summary>
	private DateTime timeCoinRegened;
	private DateTime timeToRegen;
	/// <summary>
	/// Time left until the next coin; once the due moment passes it is zero or negative, and its
	/// size then measures the extra time earned.
	/// </summary>
	private TimeSpan timeRemainedForRegen;
	public UILabel _labelOfNumOfBBQ;
	public UILabel _labelOfRemainedTime;
	public int maxNumOfCoin = 7;
	public double intervalOfCoinRegen = 15;
	private bool paused;
	
	public CoinMagazineState _coinMagazineState;
	public CoinManagerState _coinManagerState;
	
	public enum CoinMagazineState{
		Empty,
		Full,
		NotEmptyNotFull
	};
	
	public enum CoinManagerState{
		Init,
		Setup,
		Idle,
		Countdown,
		RefreshCoinMagazine,
		CheckCoinMagazine
	};
	
	/// <summary>
	/// yield return 0 resumes on the next frame, so one state step runs per frame, and each state
	/// method picks the next state itself. RefreshCoinMagazine reuses StateSetup, and that state is
	/// still set while the grant logic runs.
	/// </summary>
	IEnumerator GameCoinManagerFSM () {
		while (true) {
			switch (_coinManagerState) {
			case CoinManagerState.Init:
				StateInit();
				break;
			case CoinManagerState.Setup:
				StateSetup();
				break;
			case CoinManagerState.Idle:
				StateIdle();
				break;
			case CoinManagerState.Countdown:
				StateCountDown();
				break;
			case CoinManagerState.RefreshCoinMagazine:
				StateSetup();
				break;
			}
			yield return 0;
		}
	}
	
	
	void StateInit(){
		InitTimes();
		CalculateRemainedTime();
		ShowNumberOfCoin(GamerAssetScript.bbqs);
		_coinManagerState = CoinManagerState.Setup;
	}
	
	
	void StateSetup(){
		
		CheckCoinMagazine();
		RefreshNumOfCoin();
		ShowNumberOfCoin(GamerAssetScript.bbqs);
		_coinManagerState = CoinManagerState.Idle;
		
	}
	
	void StateIdle(){
		
		CheckCoinMagazine();
		ShowRemainedTime(timeRemainedForRegen);
		ShowNumberOfCoin(GamerAssetScript.bbqs);
		
		if (_coinMagazineState != CoinMagazineState.Full) {
			_coinManagerState = CoinManagerState.Countdown;
		}
		
	}
	
	void StateCountDown(){
		CalculateRemainedTime();
		ShowRemainedTime(timeRemainedForRegen);
		ShowNumberOfCoin(GamerAssetScript.bbqs);
	}
	
	void StateRefreshNumOfCoin(){
		RefreshNumOfCoin();
	}
	
	
	void Start () {
		GamerAssetScript.gameCoinRegenInterval = intervalOfCoinRegen;
		GamerAssetScript.maxBBQ = maxNumOfCoin;
		_coinManagerState = CoinManagerState.Init;
		StartCoroutine(GameCoinManagerFSM());
	}
	
	void InitTimes(){
		// With no saved key, timeCoinRegened keeps DateTime's default minimum value, which makes
		// the first remaining time far negative and lets Setup fill a stock that isn't full up to
		// the cap.
		if (EncryptedPlayerPrefs.HasKey("latestRegenYear")) {
			
			timeCoinRegened = new DateTime(
				EncryptedPlayerPrefs.GetInt("latestRegenYear"),
				EncryptedPlayerPrefs.GetInt("latestRegenMonth"),
				EncryptedPlayerPrefs.GetInt("latestRegenDay"),
				EncryptedPlayerPrefs.GetInt("latestRegenHour"),
				EncryptedPlayerPrefs.GetInt("latestRegenMinute"),
				EncryptedPlayerPrefs.GetInt("latestRegenSecond")
				);
		}
		
		
	}
	
	void RefreshNumOfCoin(){
		TimeSpan zeroTimeSpan = new TimeSpan(0,0,0,0);
		bool isRemainZero = zeroTimeSpan >= timeRemainedForRegen;
		
		// Example with a 15 minute interval and 20 minutes overdue: regenedCoinNum is
		// (int)(20/15)+1 = 2 and restMinutes is 15-(20%15) = 10, so two coins are granted. From
		// Setup, the regen start is then set 5 minutes back, so the next coin is due in 10.
		if (_coinMagazineState != CoinMagazineState.Full && isRemainZero) {
			int regenedCoinNum = (int) (Math.Abs(timeRemainedForRegen.TotalMinutes)/intervalOfCoinRegen) + 1;
			double restMinutes = intervalOfCoinRegen - (Math.Abs(timeRemainedForRegen.TotalMinutes) % intervalOfCoinRegen);
			Debug.Log("restMinutes =" + restMinutes);
			// A grant that would pass the cap sets the stock to the cap and leaves the saved time
			// alone, since Idle runs no countdown while full.
			if (GamerAssetScript.bbqs + regenedCoinNum > maxNumOfCoin) {
				GamerAssetScript.SetBBQs(maxNumOfCoin);
				_coinManagerState = CoinManagerState.Idle;
			}else{
				
				
				// Setup keeps the partial progress of the current interval, while a refresh
				// reached from the live countdown starts the next interval now.
				if (_coinManagerState == CoinManagerState.Setup) {
					timeCoinRegened = GetCurrentTime().AddMinutes(-(intervalOfCoinRegen - restMinutes));
				}else if(_coinManagerState == CoinManagerState.RefreshCoinMagazine){
					timeCoinRegened = GetCurrentTime();
				}
				SaveLatestTime(timeCoinRegened);
				GamerAssetScript.AddBBQs (regenedCoinNum);
				_coinManagerState = CoinManagerState.Idle;
			}
			
		}
	}
	
	void CalculateRemainedTime () {
		CheckCoinMagazine();
		if (_coinMagazineState != CoinMagazineState.Full) {
			CaculateTimeToRegen();
			timeRemainedForRegen = timeToRegen.Subtract(GetCurrentTime());
			
			// if timeRemainedForRegen becomes zero, refresh magazine
			TimeSpan zeroTimeSpan = new TimeSpan(0,0,0,0);
			bool isRemainZero = zeroTimeSpan >= timeRemainedForRegen;
			if (isRemainZero) {
				_coinManagerState = CoinManagerState.RefreshCoinMagazine;
			}
		}
	}
	
	void CaculateTimeToRegen(){
		timeToRegen = timeCoinRegened.AddMinutes(intervalOfCoinRegen);
	}
	
	
	/// <summary>
	/// Zero or less is Empty, 1 to maxNumOfCoin-1 is NotEmptyNotFull, and maxNumOfCoin or more is
	/// Full.
	/// </summary>
	void CheckCoinMagazine(){
		if (GamerAssetScript.bbqs <= 0) {
			_coinMagazineState = CoinMagazineState.Empty;
		}else if(GamerAssetScript.bbqs > 0 && GamerAssetScript.bbqs < maxNumOfCoin){
			_coinMagazineState = CoinMagazineState.NotEmptyNotFull;
		}else{
			_coinMagazineState = CoinMagazineState.Full;
		}
	}
	
	/// <summary>
	/// Uses the cached magazine state, so CheckCoinMagazine must have run since the count last
	/// changed. Spending from a full stock starts the regen clock at that moment, because no
	/// countdown ran while full.
	/// </summary>
	void ConsumeACoin(){
		
		if (_coinMagazineState == CoinMagazineState.NotEmptyNotFull){
			GamerAssetScript.AddBBQs(-1);
		}else if(_coinMagazineState == CoinMagazineState.Full){
			SaveTimeCoinRegened();
			GamerAssetScript.AddBBQs(-1);
		}else if(_coinMagazineState == CoinMagazineState.Empty){
			Debug.Log("Out of BBQ.");
		}
	}
	
	void RegenCoins(int numberToBeAdded, GameCoinManagerScript.CoinManagerState _state){
		if (_coinMagazineState != CoinMagazineState.Full) {
			GamerAssetScript.AddBBQs(numberToBeAdded);
			_coinManagerState = _state;
		}else{
			Debug.Log("BBQ magazine is full");
		}
	}
	
	void  RegenCoinsForPurchasing(){
		if (_coinMagazineState != CoinMagazineState.Full) {
			GamerAssetScript.AddBBQs(1);
		}else{
		}
	}
	
	/// <summary>
	/// Only the Minutes and Seconds parts are shown, so whole hours drop out; 14 minutes 5 seconds
	/// shows "14:05".
	/// </summary>
	void ShowRemainedTime(TimeSpan remainedTime){
		CheckCoinMagazine();
		if (_coinMagazineState != CoinMagazineState.Full) {
			_labelOfRemainedTime.text = string.Empty + remainedTime.Minutes.ToString("N0") + ":" + remainedTime.Seconds.ToString("00");
		}else{
		  _labelOfRemainedTime.text = "Max";
		}
	}
	
	void ShowNumberOfCoin(int numOfCoin){
		_labelOfNumOfBBQ.text = "x" + numOfCoin;
	}
	
	/// <summary>
	/// Drops the milliseconds so computed times match the whole-second values kept in prefs.
	/// </summary>
	DateTime GetCurrentTime(){
		DateTime now = DateTime.UtcNow;
		DateTime dt = new DateTime(now.Year,now.Month,now.Day,now.Hour,now.Minute,now.Second);
		return dt;
	}
	
	void SaveTimeCoinRegened(){
		SaveLatestTime(DateTime.UtcNow);
		
		timeCoinRegened = new DateTime(
			EncryptedPlayerPrefs.GetInt("latestRegenYear"),
			EncryptedPlayerPrefs.GetInt("latestRegenMonth"),
			EncryptedPlayerPrefs.GetInt("latestRegenDay"),
			EncryptedPlayerPrefs.GetInt("latestRegenHour"),
			EncryptedPlayerPrefs.GetInt("latestRegenMinute"),
			EncryptedPlayerPrefs.GetInt("latestRegenSecond")
			);
	}

	void SaveTimeToRegen(){
		EncryptedPlayerPrefs.SetInt("timeToRegenYear", EncryptedPlayerPrefs.GetInt("latestRegenYear"));
		EncryptedPlayerPrefs.SetInt("timeToRegenMonth", EncryptedPlayerPrefs.GetInt("latestRegenMonth"));
		EncryptedPlayerPrefs.SetInt("timeToRegenDay", EncryptedPlayerPrefs.GetInt("latestRegenDay"));
		EncryptedPlayerPrefs.SetInt("timeToRegenHour", EncryptedPlayerPrefs.GetInt("latestRegenHour"));
		EncryptedPlayerPrefs.SetInt("timeToRegenYMinute", EncryptedPlayerPrefs.GetInt("latestRegenMinute"));
		EncryptedPlayerPrefs.SetInt("timeToRegenSecond", EncryptedPlayerPrefs.GetInt("latestRegenSecond"));
	}
	
	void SaveLatestTime(DateTime time){
		EncryptedPlayerPrefs.SetInt("latestRegenYear",time.Year);
		EncryptedPlayerPrefs.SetInt("latestRegenMonth",time.Month);
		EncryptedPlayerPrefs.SetInt("latestRegenDay",time.Day);
		EncryptedPlayerPrefs.SetInt("latestRegenHour",time.Hour);
		EncryptedPlayerPrefs.SetInt("latestRegenMinute",time.Minute);
		EncryptedPlayerPrefs.SetInt("latestRegenSecond",time.Second);
	}
	
	// return only for push notification
	double GetTimeToFullyCharge(TimeSpan remainedTime){
		// Adds the current partial interval to one full interval for each further missing coin.
		// The minus one leaves out the coin already covered by remainedTime. With max 7, 4 in
		// stock, 300 seconds left and a 15 minute interval, this gives 300 + 2*15*60 = 2100
		// seconds.
		double result = remainedTime.TotalSeconds + ((maxNumOfCoin - 1 - GamerAssetScript.bbqs) * intervalOfCoinRegen * 60);
		return result;
	}
	
	void OnApplicationPause(bool pauseStatus){
		double time = GetTimeToFullyCharge(timeRemainedForRegen);
		// Only when the app goes away; a full stock gives zero or less, and then no notification
		// is scheduled.
		if (pauseStatus && time > TimeSpan.Zero.TotalSeconds) {
			AndroidNotificationManager.ScheduleLocalNotification("Wandering Mercenary!","BBQ has charged fully! Come back and Play!",(int)GetTimeToFullyCharge(timeRemainedForRegen));
		}
	}
	
	/// <summary>
	/// Cancels by the same title and text used when scheduling.
	/// </summary>
	void OnApplicationFocus(bool focusStatus){
		if (focusStatus) {
			AndroidNotificationManager.CanselLocalNotification("Wandering Mercenary!","BBQ has charged fully! Come back and Play!");
		}
	}
}
