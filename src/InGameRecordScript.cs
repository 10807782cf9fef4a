using UnityEngine;

///<summary>
///클리어 기록을 처리하는 클래스
///</summary>
public class InGameRecordScript : MonoBehaviour {
		
	private InGameProceduleScript _igp;


	///<summary> 
	///빠른 클리어 시간
	///</summary>
	public int minClearTime; 

	/// <summary> 
	/// 늦은 클리어 시간
	/// </summary>
	public int maxClearTime;


	///<summary> 
	///클리어 기록이 갱신된 경우
	///</summary>
	[HideInInspector]
	public bool newRecord;

	///<summary>
	///총 몹 킬 횟수
	///</summary>
	[HideInInspector]
	public int kills;

	///<summary>/// 총 몹으로부터 얻은 골드
	///</summary>
	[HideInInspector]
	public int goldFromMob;

	///<summary> /// 총 맞은 횟수
	///</summary>
	[HideInInspector]
	public int myNumOfBeaten;

	/// <summary> 임시 총 맞은 횟수 (실시간 체크 가능하게끔 해주는 중간 매개체) </summary>
	private int tempMyNumOfBeaten;


	/// <summary> 
	/// 걸린 시간
	/// </summary>
	[HideInInspector]
	public float myClearTime;
	private float tempMyClearTime;


	///<summary> 
	///획득 점수 계신하는데 쓰이는 백분 점수
	///</summary>
	[HideInInspector]
	public int percentScore;

	///<summary> 
	///클리어해서 얻은 골드
	///</summary>
	[HideInInspector]
	public int goldByClear;

	/// <summary> 
	/// 최종 스타 수
	/// </summary>
	[HideInInspector]
	public int numOfStar;


	///<summary>
	///최소 맞은 횟수
	///</summary>
	public int minNumOfBeaten;

	/// <summary>
	/// 최대 맞은 횟수
	/// </summary>
	public int maxNumOfBeaten;

	/// <summary>
	/// 클리어 시간 비중
	/// </summary>
	public float ratioOfClearTime;

	/// <summary>
	/// 맞은 횟수 비중
	/// </summary>
	public float ratioOfBeaten;

	/// <summary>
	/// 기본 점수
	/// </summary>
	public float baseScore;	


	///<summary> 
	///몹으로부터 획득하는 점수
	///</summary>
	public int scoreFromMob;

	///<summary> 
	///현재 레벨에서 획득할 수 있는 최대 점수
	///</summary>
	public int maxScoreOfThisLevel;

	///<summary> 
	///한 레벨 클리어 필수 보상 금액
	///</summary>
	public int clearRewardOfGold;

	///<summary> 
	///한 레벨 클리어 필수 보상 점수
	///</summary>
	public int scoreByClear;

	///<summary> 
	///이번 게임에서 획득한 점수
	///</summary>
	public int scoreOfThisGame;	


	///<summary> 
	///레벨 시작 직전에 소지한 골드
	///</summary>
	public int initialAmountOfGoldInThisLevel;

	///<summary> 
	///레벨 시작 직전에 획득한 점수
	///</summary>
	public int initialAmountOfScoreInThisLevel;

	///<summary> 
	///레벨 시작 직전에 걸린 시간
	///</summary>
	public float initialAmountOfTimeInThisLevel;

	///<summary>
	///레벨 시작 직전 총 맞은 횟수
	///</summary>
	public int initialAmountOfHitsInThisLevel;
	
	///<summary> 
	///게임 종료 후 Ranking 시스템에게 출발 신호를 보내는 bool값
	///</summary>
	public bool updated;


	private GameObject mainCharacter;
	private GameObject clientCharacter;	//보호 미션의 보호 대상(공주)

	private bool getCharacters;

	private HealthForNGUIScript _hfn;	//메인 캐릭터의 HP에 대해 정보를 얻어오는 인스턴스
	private HealthForNGUIScript _hfnOfPrincess;	//클라이언트 캐릭터의 HP에 대해 정보를 얻어오는 인스턴스
	

	private void Start(){
		_igp = gameObject.GetComponent<InGameProceduleScript>();

		InitRecords();
		ActiveScoreFoundation();
	}


	private void ActiveScoreFoundation(){
		ScoreFoundationScript _sf = gameObject.GetComponent<ScoreFoundationScript>();
		_sf.enabled = true;
	}


	///<summary>
	///Play 시작 전 클래스를 초기화
	///</summary>
	private void InitRecords(){

		// This key holds the score at the start of each level, kept per level number so a
		// checkpoint restart can go back to it.
		string _cache = "highestScoreAtBeginOf" + EncryptedPlayerPrefs.GetInt("currentLevel");
		int _levelCap = 30;

		if(EncryptedPlayerPrefs.GetInt("currentLevel") < _levelCap){
			// Only raises the stored value. Here initialAmountOfScoreInThisLevel still holds its
			// value from before this call, such as the Inspector value on first Start.
			if(initialAmountOfScoreInThisLevel > EncryptedPlayerPrefs.GetInt(_cache)){
				EncryptedPlayerPrefs.SetInt(_cache ,initialAmountOfScoreInThisLevel);
			}
		}
		// Level 0 is treated as a new run, so the per-run counters start from zero.
		if(EncryptedPlayerPrefs.GetInt("currentLevel") == 0){
			kills = 0;
			goldFromMob = 0;;
			myNumOfBeaten = 0;; //처음으로 시작하는 레벨인 경우, 코인 획득 갯수와 보스 맞은 횟수를 초기화
			myClearTime = 0; 
			percentScore = 0;
			goldByClear = 0;
			numOfStar = 0;
		}
		initialAmountOfGoldInThisLevel = EncryptedPlayerPrefs.GetInt("totalAmountOfGoldInThisGame");


		// A checkpoint start takes the saved score for this level. Otherwise it continues from the
		// run total.
		if(EncryptedPlayerPrefs.GetString("fromCheckPoint") == "true"){//체크 포인트로 부터의 진행인 경우
			initialAmountOfScoreInThisLevel = EncryptedPlayerPrefs.GetInt(_cache);
		}else{
			initialAmountOfScoreInThisLevel = EncryptedPlayerPrefs.GetInt("totalAmountOfScoreInThisGame");//체크 포인트로 부터의 진행이 아닌 경우
		}
		initialAmountOfTimeInThisLevel = EncryptedPlayerPrefs.GetFloat("totalAmountOfTimeInThisGame");
		initialAmountOfHitsInThisLevel = EncryptedPlayerPrefs.GetInt("totalAmountOfHitsInThisGame");
	}//end InitRecords

	
	private void Update(){
		// Time only counts while playing, and not during Ready, Pause or Continue.
		if(_igp._inGameRoutine == InGameProceduleScript.InGameRoutine.Play){			
			RecordClearTime();
		}
	}


	///<summary>
	///레벨 도중 몹 킬 횟수를 수집 할 수 있게끔 도와주는 메소드
	///</summary>
	private void RecordKills(){
		++kills;
	}
	
	
	///<summary>
	///QuestProgress 스크립트로 부터 획득한 골드를 반환 받아 총 획득한 골드를 구할 수 있게 해주는 메소드 
	///</summary>
	///<param name="gold"> QuestProgress스크립트에 명시한 각 몬스터 별 획득 골드 </param>
	private void RecordGoldFromMob(int gold){
		goldFromMob += gold;		
	}


	///<summary>
	///레벨 시작 직후 부터 플레이어가 몬스터 공격으로 부터 맞은 횟수를 측정하는 메소드
	///</summary>
	private void RecordNumOfBeaten(){ 
		++myNumOfBeaten;
		tempMyNumOfBeaten = myNumOfBeaten;
	}


	///<summary>
	///레벨 시작 직후 부터 유저 플레이 타임을 재는 메소드
	///</summary>
	private void RecordClearTime(){
		myClearTime += Time.deltaTime; 
		tempMyClearTime = myClearTime;
	}


	/// <summary>
	/// 몬스터 킬 시 특정 양의 스코어를 획득할 수 있게 해주는 메소드
	/// </summary>
	/// <param name="theScore">몬스터 킬로 획득하는 점수</param>
	private void RecordScoreFormMonsterKilling(int theScore){
		scoreFromMob += theScore;
	}


	///<summary>
	///몬스터 킬 수, 누적 금액, 맞은 횟수, 클리어 타임을 토대로 퍼센트 점수를 매기는 메소드
	///</summary>
	private void CalculatePercentageScore(){
		// Clamps time into the range min to max. At or under min it gives the full clear-time
		// share, and at or over max it gives none. With min 30, max 90 and a time of 60, the
		// factor is 1 - 30/60 = 0.5.
		if(myClearTime < minClearTime){
			tempMyClearTime = minClearTime;//클리어 시간이 최소값보다 짧으면 100점 기준과 일치하게끔 함.
		}else if(myClearTime > maxClearTime){//클리어 시간이 최대값보다 길면
			tempMyClearTime = maxClearTime;//0점 기준과 일치하게끔 함.
		}
		
		// Hits are clamped the same way. With min 0, max 10 and 4 hits, the factor is 0.6.
		if(myNumOfBeaten < minNumOfBeaten){//맞은 횟수가 최소값보다 적으면
			tempMyNumOfBeaten = minNumOfBeaten;//100점 기준과 일치하게끔 함.
		}else if(myNumOfBeaten > maxNumOfBeaten){//맞은 횟수가 최대값보다 많으면
			tempMyNumOfBeaten = maxNumOfBeaten; //0점 기준과 일치하게끔 함.
		}

		// Inside the range, tempMyClearTime was last updated each frame, so it matches
		// myClearTime.
		float _upperValueOfClearTime = tempMyClearTime - minClearTime;//공식에 따른 분자
		float _lowerValueOfClearTime = maxClearTime - minClearTime;//공식에 따른 분모
		
		float _upperValueOfBeaten = tempMyNumOfBeaten - minNumOfBeaten;//공식에 따른 분자
		float _lowerValueOfBeaten = maxNumOfBeaten - minNumOfBeaten;//공식에 따른 분모

		float ClearTimeToBeaten = (1 - (_upperValueOfClearTime/_lowerValueOfClearTime));
		float BeatenToBeaten = (1 - (_upperValueOfBeaten/_lowerValueOfBeaten));

		// With ratios 40 and 40, base 20, and the factors 0.5 and 0.6 above, the result is 20 + 24
		// + 20 = 64. The value drops its fraction when cast to int.
		percentScore = (int) (ClearTimeToBeaten * ratioOfClearTime + BeatenToBeaten * ratioOfBeaten + baseScore);
	}//end CalculatePercentaScore


	///<summary>
	///퍼센트 점수를 참조하여 현재 레벨 클리어로 부터 획득한 골드를 계산하는 메소드
	///</summary>
	private void GetClearGold(){
		// percentScore 64 on a reward of 500 gives 320 gold.
		goldByClear = (int)(clearRewardOfGold * (percentScore/100f));
	}


	///<summary>
	///퍼센트 점수를 참조하여 현재 레벨 클리어로 부터 획득한 점수를 계산하는 메소드
	///</summary>
	private void GetClearScore(){
		scoreByClear = (int)(maxScoreOfThisLevel * (percentScore/100f));
		if(_igp.protectingMission){
			// In a protecting mission, the bonus is up to 100 for the main character's HP and up
			// to 200 for the client's HP, both scaled by remaining HP. Otherwise the raw current
			// HP is added.
			scoreByClear += (int)(_hfn.currentHP * 100f / _hfn.maxHP) + (int)(_hfnOfPrincess.currentHP * 200f / _hfnOfPrincess.maxHP);
		}else{
			scoreByClear += (int)_hfn.currentHP;
		}
	}


	///<summary>
	///최종적으로 계산된 총 획득 골드, 획득한 총 점수, 퍼센트 점수를 업데이트하는 메소드
	///</summary>
	private void UpdateStageScore(){
		// The percent, gold and score are worked out on every call. The saved totals below are
		// written only once per stage, guarded by updated.
		CalculatePercentageScore();
		GetClearGold();
		GetClearScore();

		if(!updated){
			GetCharracterHP();
			EncryptedPlayerPrefs.SetFloat("totalAmountOfTimeInThisGame", initialAmountOfTimeInThisLevel + myClearTime);
			EncryptedPlayerPrefs.SetInt("totalAmountOfKillsInThisGame", EncryptedPlayerPrefs.GetInt("totalAmountOfKillsInThisGame") + kills);
			EncryptedPlayerPrefs.SetInt("totalAmountOfHitsInThisGame", initialAmountOfHitsInThisLevel + myNumOfBeaten);
			// Stars and gold are only given on Clear. Defeat keeps the gold and score from mobs
			// but drops the clear rewards. Under 60 gives one star, 80 or more gives three stars,
			// and anything else gives two.
			if(_igp._inGameRoutine == InGameProceduleScript.InGameRoutine.Clear){
				if(percentScore<60){
					EncryptedPlayerPrefs.SetInt("numOfOneStarInThisGame", EncryptedPlayerPrefs.GetInt("numOfOneStarInThisGame") + 1);
				}else if(percentScore>=80){
					EncryptedPlayerPrefs.SetInt("numOfThreeStarsInThisGame", EncryptedPlayerPrefs.GetInt("numOfThreeStarsInThisGame") + 1);
				}else{
					EncryptedPlayerPrefs.SetInt("numOfTwoStarsInThisGame", EncryptedPlayerPrefs.GetInt("numOfTwoStarsInThisGame") + 1);
				}
	
				// Adds goldByClear to the saved total, which is also the balance a continue is
				// paid from.
				EncryptedPlayerPrefs.SetInt("totalAmountOfGold", EncryptedPlayerPrefs.GetInt("totalAmountOfGold") + goldByClear); //클리어로 획득한 골드를 EncryptedPlayerPrefs에 저장
				EncryptedPlayerPrefs.SetInt("totalAmountOfGoldInThisGame", initialAmountOfGoldInThisLevel + goldFromMob + goldByClear);
				EncryptedPlayerPrefs.SetInt("totalAmountOfScoreInThisGame", initialAmountOfScoreInThisLevel + scoreFromMob + scoreByClear);
				IncreaseNumOfPlayedStage(); 
			}else{
				EncryptedPlayerPrefs.SetInt("totalAmountOfGoldInThisGame", initialAmountOfGoldInThisLevel + goldFromMob);
				EncryptedPlayerPrefs.SetInt("totalAmountOfScoreInThisGame", initialAmountOfScoreInThisLevel + scoreFromMob);
			}
	
			// Compares the run total just written against the best total ever reached.
			if( EncryptedPlayerPrefs.GetInt("totalAmountOfScoreInThisGame") > EncryptedPlayerPrefs.GetInt("bestScoreOfTotal") ){
				EncryptedPlayerPrefs.SetInt("bestScoreOfTotal", EncryptedPlayerPrefs.GetInt("totalAmountOfScoreInThisGame"));
				newRecord = true;
			}
		}
		updated = true;
	}//end UpdateStageScore

	///<summary>
	///메인 캐릭터 얻기
	///</summary>
	///<param name="character"> InGameProceduleScript에서 mainCharacter 오브젝트를 들고옴 </param>
	private void GetMainCharater(GameObject character){
		
		mainCharacter = character; //메인 캐릭터 게임 오브젝트
		_hfn = mainCharacter.GetComponent<HealthForNGUIScript>(); //플레이어의 HP 프로그래스바
	}

	
	///<summary>
	///클라이언트 캐릭터 얻기
	///</summary>
	private void GetClientCharater(GameObject character){
		clientCharacter = character;
		_hfnOfPrincess = clientCharacter.GetComponent<HealthForNGUIScript>();
	}


	///<summary>
	///캐릭터들의 남아있는 체력을 측정
	///</summary>
	private void GetCharracterHP(){
		EncryptedPlayerPrefs.SetFloat("currentHP", _hfn.currentHP);
		if(_igp.protectingMission){
			EncryptedPlayerPrefs.SetFloat("currentHPOfPrincess", _hfnOfPrincess.currentHP);		
		}
	}

	
	///<summary>
	///스테이지를 플레이한 수를 증가시켜줌(QuestManager에서 Quest.cs에 명시된 정보들을 참조)
	///</summary>
	private void IncreaseNumOfPlayedStage(){
		EncryptedPlayerPrefs.SetInt("numOfPlayedStage", EncryptedPlayerPrefs.GetInt("numOfPlayedStage") + 1);		
	}


	///<summary>
	///플레이어의 최대 스테이지 레벨을 알아내는 함수
	///</summary>
	private void OnGetMyFinalStageNumber(){

		int _levelCap = 30;

		// Levels at or above 30 never unlock a new checkpoint.
		if(EncryptedPlayerPrefs.GetInt("currentLevel") < _levelCap){
			if(EncryptedPlayerPrefs.GetInt("currentLevel") > EncryptedPlayerPrefs.GetInt("myFinalLevel")){
				// Sends a message to the scene object named "CheckPointUnlocked", which must exist
				// whenever a new level is reached.
				GameObject.Find("CheckPointUnlocked").SendMessage("OnShowUnlockNotification", EncryptedPlayerPrefs.GetInt("currentLevel"), SendMessageOptions.DontRequireReceiver);
				EncryptedPlayerPrefs.SetInt("myFinalLevel", EncryptedPlayerPrefs.GetInt("currentLevel"));
			}
		}
	}


	private void OnDestroy(){
		_igp = null;
		mainCharacter = null;
		clientCharacter = null;
		_hfn = null;
		_hfnOfPrincess = null;
	}

}//end Class
