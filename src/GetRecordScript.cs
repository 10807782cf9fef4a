/*
 * Copies the running clear time, gold and score from the GameMaster's record component into three
 * labels every frame.
 */
using UnityEngine;

public class GetRecordScript : MonoBehaviour {
	
	public GameObject timer;
	public GameObject gold;
	public GameObject score;
	
	private UILabel timerLabel;	// attached timer label
	private UILabel goldLabel;	// attached gold label
	private UILabel scoreLebel;
	
	private GameObject gameMaster;
	private InGameRecordScript inGameRecord;
	private InGameProceduleScript inGameProcedule;
	
	/// <summary>
	/// Labels and GameMaster components are cached once, so an object named GameMaster must exist
	/// when this starts.
	/// </summary>
	void Start () {
		timerLabel = timer.GetComponent<UILabel>();
		goldLabel = gold.GetComponent<UILabel>();
		scoreLebel = score.GetComponent<UILabel>();
		
		gameMaster = GameObject.Find("GameMaster");
		inGameRecord = gameMaster.GetComponent<InGameRecordScript>();
		inGameProcedule = gameMaster.GetComponent<InGameProceduleScript>();
	}
	
	void Update () {
		// The timer label changes only during the Play routine and keeps its last value otherwise;
		// gold and score update every frame.
		if (inGameProcedule._inGameRoutine == InGameProceduleScript.InGameRoutine.Play) {
			DisplayTimer();
		}
		DisplayGold();
		DispalyScore();
	}
	
	void DisplayTimer(){
		// For 125.4 seconds, minute is 2 and second 5.4, shown as "02:05.4".
		int minute = (int) (inGameRecord.myClearTime/60);
		float second = (inGameRecord.myClearTime % 60);
		timerLabel.text = string.Empty + minute.ToString("00") + ":" + second.ToString("00.0");
	}
	
	void DisplayGold(){
		goldLabel.text = string.Empty + (inGameRecord.initialAmountOfGoldInThisLevel + inGameRecord.goldFromMob).ToString("N0");
	}
	
		
	void DispalyScore(){
		scoreLebel.text = string.Empty + (inGameRecord.initialAmountOfScoreInThisLevel + inGameRecord.scoreFromMob).ToString("N0");
	}
}
