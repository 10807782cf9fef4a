using System.Collections;
using UnityEngine;

///<summary>
///인게임의 흐름을 관리하는 클래스
///</summary>
public class InGameProceduleScript : MonoBehaviour {

	[HideInInspector]
	public enum InGameRoutine : int{//inGameFSM의 상태 종류
		Setup,//처음 서는 상태, 인게임에서 사용할 캐릭터, 몬스터 설정 등을 하는 상태
		Ready,//카운트다운 후 인게임 진행하는 상태
		Play,//상태 인게임 진행하는 상태
		Pause,//게임을 정지시킨 상태
		GameOver,//게임 오버 상태
		Clear,//게임 클리어 상태
		UpdateRecord,//게임에서의 기록이 갱신된 상태
		Finish,//게임이 끝난 상태
		Continue//게임오버 직전에 유저에게 주어지는 컨티뉴 여부를 선택하는 기회
	}; 

	///<summary>
	///보호형 미션임을 체크
	///</summary>
	public bool protectingMission;
	///<summary>
	///메인 캐릭터 3WAY(3명의 캐릭터)배열
	///</summary>
	public GameObject[] mainChracterPrefab;
	///<summary>
	///클라이언트 캐릭터 3WAY배열
	///</summary>
	public GameObject[] clientChracterPrefab;
	///<summary>
	///메인 캐릭터 결정
	///</summary>
	[HideInInspector]
	public bool mainCharacterSet;
	///<summary>
	///클라이언트 캐릭터 결정
	///</summary>
	[HideInInspector]
	public bool clientChracterSet;
	///<summary>
	///메인 캐릭터 선택
	///</summary>
	public int mainChracterNumber;
	///<summary>
	///클라이언트 캐릭터 선택
	///</summary>
	public int clientChracterNumber;
	
	///<summary>
	///부활 이팩트
	///</summary>
	public GameObject ressurectionShock;
	///<summary>
	///몬스터 스포너 스크립트
	///</summary>
	private MonsterSpawnerScript _monsterSpawnerScr;

	//////////////인게임 GUI/////////////
	public GameObject startSignalGUI;//인게임 시작 시, Ready! 등의 GUI
	public GameObject joypadGUI;//인게임 진행 시, 조이패드가 포함된 GUI
	public GameObject pauseGUI;//게임 중지 옵션 등이 포함된 GUI
	public GameObject gameOverGUI;//게임 오버 시 하단 이동, 상점, GiveUp등이 포함된 GUI
	public GameObject victorySignalGUI;//클리어 판정 후, Victory! 등의 GUI
	public GameObject clearGUI;//게임 클리어 시 Mission Complete, 재시작, 이동, 상점이 포함된 GUI
	public GameObject recordGUI;//플레이 중 수집되는 레코드를 나타내는 인게임 상단 GUI
	public GameObject ContinueGUI;//컨티뉴 여부를 선택하는 GUI

	public GameObject MainCamera;
	///////////////////////////////////////

	/// <summary> 인게임의 상태 (초기상태: Setup)</summary>
	[HideInInspector]
	public InGameRoutine _inGameRoutine;

	///<summary>
	///인게임 준비상태에서 Ready!가 뜬 카운트가 끝나는 시간
	///</summary>
	public float readyDuration = 2.5f;

	///<summary>
	///게임 오버 시 GameOver GUI까지 화면에 지속되는 시간
	///</summary>
	public float gameOverSleepTime = 1.5f;

	///<summary>
	///클리어 판정 후, Victory! 라는 문구가 축하 이팩트와 함께 뜨는 시간
	///</summary>
	public float victorySignalDuration = 2.5f;
	///<summary>
	///클리어 판정 후, Victory! 라는 문구가 뜬 뒤 GameClear GUI가 등장하기 까지 대기시간
	///</summary>
	public float gameClearSleepTime = 3f;

	///<summary>
	///게임이 정지(일시정지) 되었는지 체크
	///</summary>
	bool gamePaused;

	///<summary>
	///게임오버했는지 체크
	///</summary>
	[HideInInspector]
	public bool gameOver;

	///<summary>
	///게임 클리어했는지 체크
	///</summary>
	[HideInInspector]
	public bool gameClear;

	///<summary>
	///게임오버 or 클리어 팡파레를 연주 했는지 체크
	///</summary>
	bool isFanparePlayed;
	///<summary>
	///게임오버 or 클리어 로직을 수행했는지체크
	///</summary>
	bool done;

	///<summary>
	///현재 레벨에 해당하는 컨티뉴 비용
	///</summary>
	public int continueCost;

	///<summary>
	///컨티뉴를 했는지 체크
	///</summary>
	bool continued;

	///<summary>
	///컨티뉴를 취소 했는지 체크
	///</summary>
	bool continueCanceled;

	
	
	///<summary>
	///FSM(Finite State Machine)을 이용한 인 게임 진행 루틴
	///</summary>
	///<example>
	///	Setup: 인게임 세팅(초기상태)
	///	Ready: 3, 2, 1! 문구 등장 후, 게임 시작
	///	Play: 인게임 진행
	///	Pause: 인게임을 일시정지하거나 다시 진행
	///	GameOver: 게임오버 처리
	///	Clear: 게임 클리어 처리
	///	Finish: 게임 종료 처리, 그 후, Result Screen으로 넘어감
	///</example>
	private IEnumerator  InGameFSM() {
		
		// Runs once per frame until the object is destroyed. Ready, GameOver, Clear and Continue
		// start a new coroutine on every frame they stay current, so those coroutines guard
		// repeated work with flags such as done and isFanparePlayed.
		while (true) {
			switch (_inGameRoutine) {
			case InGameRoutine.Setup:				
				ActionSetup();
				StateSetup();
				break;
			case InGameRoutine.Ready:				
				// StateReady and ActionReady both wait readyDuration, so the joypad turns on and
				// the start signal shows in the same frame. Ready lasts that long, so one pair is
				// started per frame until the first pair finishes.
				StartCoroutine(StateReady());
				StartCoroutine(ActionReady());
				break;
			case InGameRoutine.Play:
				StatePlay();
				break;
			case InGameRoutine.Pause:				
				ActionPause();
				break;
			case InGameRoutine.UpdateRecord:				
				StateUpdateRecord();
				break;
			case InGameRoutine.GameOver:				
				StartCoroutine(StateGameOver());
				break;
			case InGameRoutine.Clear:				
				StartCoroutine(StateClear());
				break;
			case InGameRoutine.Finish:				
				break;
			case InGameRoutine.Continue:
				StartCoroutine(StateContinue());
				break;
			}
			yield return 0;
		}
	}

	/// <summary> Setup 상태 적용 </summary>
	private void StateSetup(){

		// The spawner is disabled in Start and turned back on here, so monsters only spawn once
		// Setup has begun.
		if(!_monsterSpawnerScr.enabled){
			_monsterSpawnerScr.enabled = true;
		}
		

		// A protecting mission needs both the main and the client character placed before the
		// countdown can start. Otherwise the main character alone is enough.
		if(protectingMission){
			if(mainCharacterSet && clientChracterSet){
				_inGameRoutine = InGameRoutine.Ready;
			}
		} else {
			if(mainCharacterSet){
				_inGameRoutine = InGameRoutine.Ready;
			}
		}
	}//end StateSetup


	/// <summary> Ready 상태를 readyDuration 동안 유지 </summary>
	IEnumerator StateReady(){
		// Goes to InGameRecordScript on the same object, which raises myFinalLevel and shows the
		// unlock notice on a new level.
		gameObject.SendMessage("OnGetMyFinalStageNumber", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(readyDuration);
		// Only the first of the pairs started during Ready starts the play.
		if(_inGameRoutine != InGameRoutine.Ready) yield break;

		_inGameRoutine = InGameRoutine.Play;
		joypadGUI.gameObject.SetActive(true);
		yield return 0;
	}//end StateReady

	
	/// <summary> Play 상태 적용 </summary>
	private void StatePlay(){	
		gameObject.SendMessage("StageStart", SendMessageOptions.DontRequireReceiver);		
	
		if(gameOver){
			// The continue offer is given once per saved "continued" flag. Once it reads "true",
			// defeat goes straight to GameOver.
			if(EncryptedPlayerPrefs.GetString("continued") != "true"){
				_inGameRoutine = InGameRoutine.Continue;
			}else
				_inGameRoutine = InGameRoutine.GameOver;
		}
		if(gameClear){
			_inGameRoutine = InGameRoutine.Clear;
		}
		
	}//end StatePlay


	IEnumerator StateContinue(){
		yield return new WaitForSeconds(gameOverSleepTime);
		// The cost grows by 300 every three levels. Levels 0 to 2 cost 300, levels 3 to 5 cost
		// 600, and level 7 costs 900.
		continueCost = ((EncryptedPlayerPrefs.GetInt("currentLevel")/3) * 300) + 300;
		if(EncryptedPlayerPrefs.GetString("continued") != "true"){
			// If the player can't afford the offer, it is skipped and the stage ends in defeat.
			// When the offer is declined, continueCanceled keeps the GUI from reopening while the
			// coroutines already queued finish.
			if(EncryptedPlayerPrefs.GetInt("totalAmountOfGold") >= continueCost){
				if(!continueCanceled){
					ContinueGUI.SetActive(true);
				}
			}else{
				_inGameRoutine = InGameRoutine.GameOver;
			}
		}
		yield return 0;	
	}


	/// <summary> GameOver 상태 적용 </summary>
	IEnumerator StateGameOver(){
		yield return new WaitForSeconds(gameOverSleepTime);

		// Many StateGameOver coroutines can be running at once. This flag and done make the BGM
		// and the score update happen only once.
		if(!isFanparePlayed){
			MainCamera.SendMessage("OnPlayDefeatBGM", SendMessageOptions.DontRequireReceiver);
			isFanparePlayed = true;
		}
			
		if(!done){
			gameObject.SendMessage("UpdateStageScore", SendMessageOptions.DontRequireReceiver);
			// moveValue is set to 0 on defeat and on clear alike, before the character is stopped.
			GUIMessageTransmitterScript _gmt = gameObject.GetComponent<GUIMessageTransmitterScript>();
			_gmt.moveValue = 0f;
			
			StartCoroutine(ActionGameOver());
			joypadGUI.gameObject.SetActive(false);
			gameOverGUI.gameObject.SetActive(true);
			recordGUI.gameObject.SetActive(false);
			done = true;
		}
		yield return 0;
	}//end StateGameOver

	/// <summary> Clear 상태 적용 </summary>
	IEnumerator StateClear(){
		// The rank is shown every frame while Clear is current. The BGM and the clear GUI are
		// still guarded so they run once.
		ClearRankScript clearRank = clearGUI.GetComponent<ClearRankScript>();
		clearRank.SendMessage("DisplayRank", SendMessageOptions.DontRequireReceiver);

		victorySignalGUI.gameObject.SetActive(true);

		if(!isFanparePlayed){
			MainCamera.SendMessage("OnPlayVictoryBGM", SendMessageOptions.DontRequireReceiver);
			isFanparePlayed = true;
		}
		
		yield return new WaitForSeconds(gameClearSleepTime);

		// Clear keeps starting a coroutine each frame, so done stops ActionClear from raising
		// currentLevel more than once.
		if(!done){
			gameObject.SendMessage("UpdateStageScore", SendMessageOptions.DontRequireReceiver);	
			GUIMessageTransmitterScript _gmt = gameObject.GetComponent<GUIMessageTransmitterScript>();
			_gmt.moveValue = 0f;
					
			StartCoroutine(ActionClear());
			clearGUI.gameObject.SetActive(true);
			done = true;
		}
		yield return 0;
	}//end StateClear
		

	private void StateUpdateRecord(){
		gameObject.SendMessage("UpdateStageScore", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Every stage GUI starts hidden. Each one is turned on only by the state that needs it.
	/// </summary>
	private void Start(){		
		startSignalGUI.gameObject.SetActive(false);
		joypadGUI.gameObject.SetActive(false);
		pauseGUI.gameObject.SetActive(false);
		gameOverGUI.gameObject.SetActive(false);
		victorySignalGUI.gameObject.SetActive(false);
		clearGUI.gameObject.SetActive(false);
		ContinueGUI.gameObject.SetActive(false);
		
		_monsterSpawnerScr = transform.GetComponent<MonsterSpawnerScript>();
		_monsterSpawnerScr.enabled = false;

		mainChracterNumber = 0;
		clientChracterNumber = 0;
		_inGameRoutine = InGameRoutine.Setup;
		StartCoroutine(InGameFSM());
	}//end Start


	private void ActionSetup(){
		gameObject.SendMessage("InitRecords", SendMessageOptions.DontRequireReceiver);		

		if(protectingMission){
			if(!mainCharacterSet){
				// Turns on the prefab instance already in the scene at the chosen index.
				// mainChracterNumber must be a valid index into the array, and Start sets it to 0.
				mainChracterPrefab[mainChracterNumber].SetActive(true);
				mainCharacterSet = true;
				gameObject.SendMessage("GetMainCharater", mainChracterPrefab[mainChracterNumber], SendMessageOptions.DontRequireReceiver);
			}
			// mainCharacterSet has just been set above, so the client is always activated
			// alongside the main character.
			if(mainCharacterSet){
				clientChracterPrefab[clientChracterNumber].SetActive(true);
				clientChracterSet = true;
				gameObject.SendMessage("GetClientCharater", clientChracterPrefab[clientChracterNumber], SendMessageOptions.DontRequireReceiver);
			}
		}else{
			mainChracterPrefab[mainChracterNumber].SetActive(true);
			mainCharacterSet = true;
			gameObject.SendMessage("GetMainCharater", mainChracterPrefab[mainChracterNumber], SendMessageOptions.DontRequireReceiver);
		}
	}//end ActionSetup


	private IEnumerator ActionReady(){
		yield return new WaitForSeconds(readyDuration);
		startSignalGUI.gameObject.SetActive(true);

		// fromCheckPoint only counts for the first start after loading from a checkpoint. It is
		// cleared once the countdown ends, after InitRecords has already read it.
		if(EncryptedPlayerPrefs.GetString("fromCheckPoint") == "true"){
				EncryptedPlayerPrefs.SetString("fromCheckPoint", "false");
		}
		yield return 0;
	}


	private void ActionPause(){
		// Pause is only toggled while the routine is Play. Once _inGameRoutine is Pause, this body
		// does nothing.
		if(_inGameRoutine==InGameRoutine.Play){//게임 진행 시
			if(gamePaused){
				// timeScale 0 also freezes WaitForSeconds and Time.deltaTime, so the clear timer
				// and any waiting state coroutines stop too.
				Time.timeScale = 1; //게임의 흐름을 정상으로 되돌림
	
				gamePaused = false;
	
				joypadGUI.gameObject.SetActive(true);
				pauseGUI.gameObject.SetActive(false);
			}else{
				Time.timeScale = 0;	//게임의 흐름을 중지
	
				gamePaused = true;

				joypadGUI.gameObject.SetActive(false);
				pauseGUI.gameObject.SetActive(true);
			}
		}
	}//end ActionPause()

	private IEnumerator ActionGameOver(){
		gameObject.SendMessage("StopMoving", SendMessageOptions.DontRequireReceiver);

		yield return 0;
	}	

	private IEnumerator ActionClear(){
		joypadGUI.gameObject.SetActive(false);
		// currentLevel is raised before the record script reads it in this frame's
		// UpdateStageScore. That script ran UpdateStageScore by message just before this coroutine
		// was started.
		EncryptedPlayerPrefs.SetInt("currentLevel", EncryptedPlayerPrefs.GetInt("currentLevel") + 1);
		gameObject.SendMessage("StopMoving", SendMessageOptions.DontRequireReceiver);

		yield return 0;
	}

	private void OnReviveCharacter(){
		// Revive happens at most once per stage. The saved "continued" flag also stops a second
		// offer in later stages until it is reset somewhere else.
		if(!continued){
			
			// The cost is taken without checking the balance again. StateContinue only shows the
			// GUI when the gold covers continueCost.
			EncryptedPlayerPrefs.SetInt("totalAmountOfGold", EncryptedPlayerPrefs.GetInt("totalAmountOfGold") - continueCost);
			gameOver = false;
			
			HealthForNGUIScript _hfn = mainChracterPrefab[mainChracterNumber].GetComponent<HealthForNGUIScript>();
			_hfn.currentHP = _hfn.maxHP;
			mainChracterPrefab[mainChracterNumber].SendMessage("OnSetStateToIdle", SendMessageOptions.DontRequireReceiver);
			
			if(protectingMission){
				HealthForNGUIScript _hfn2 = clientChracterPrefab[clientChracterNumber].GetComponent<HealthForNGUIScript>();
				_hfn2.currentHP = _hfn2.maxHP;
				clientChracterPrefab[clientChracterNumber].SendMessage("OnSetStateToIdle", SendMessageOptions.DontRequireReceiver);
			}
			
			MonsterSpawnerScript _mss = gameObject.GetComponent<MonsterSpawnerScript>();
			// Clearing targetDead lets the spawner go back to targeting the revived character.
			_mss.targetDead = false;
			ContinueGUI.SetActive(false);
			_inGameRoutine = InGameRoutine.Play;
			EncryptedPlayerPrefs.SetString("continued", "true");
			ressurectionShock.transform.position = mainChracterPrefab[mainChracterNumber].transform.position;
			ressurectionShock.gameObject.SetActive(true);
			continued = true;
		}
	}
	
	/// <summary>
	/// Called when the continue offer is declined.
	/// </summary>
	private void OnGameOver(){
		continueCanceled = true;
		ContinueGUI.SetActive(false);
		_inGameRoutine = InGameRoutine.GameOver;
	}
	
	private void OnDestroy(){
		mainChracterPrefab = null;
		clientChracterPrefab = null;
		_monsterSpawnerScr = null;
		startSignalGUI = null;
		joypadGUI = null;
		pauseGUI = null;
		gameOverGUI = null;
		victorySignalGUI = null;
		clearGUI = null;
	}

}//end class
