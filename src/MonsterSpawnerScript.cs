/*
 * Runs a stage's monster waves through a coroutine started in Start, which steps a four-state
 * machine once per frame. It first reads the current level's tab-separated stage text into
 * per-wave arrays, then waits for play to begin, then spawns monsters at points on each side of
 * the character until that wave's counts are used up. Between waves it waits either for the live
 * monster count to fall to a threshold or for a timer to pass one. After the last wave it sets the
 * game-clear flag once no spawned monster remains. The live count rises with each spawn and falls
 * only through DecreaseNumberOfMob, and Update advances the timer.
 */
using UnityEngine;
using System.Collections;

public class MonsterSpawnerScript : MonoBehaviour {

	//Releated to timer
    private float timeFromLastSpawn;

	//Object that should be spawned
	public GameObject footman;
	public GameObject spearman;
	public GameObject archer;
	public GameObject mage;
	public GameObject hyena;
	public GameObject knight;
	public GameObject ogre;
	public GameObject dragoon;
	public GameObject shieldman;
    /// <summary>
    /// Set once InitMags has sized the per-wave arrays; StageTXTParser fills the arrays only on a
    /// pass where this is already true.
    /// </summary>
    private bool magInit = false;
    public bool infinityWave = false;

	/// <summary>
	/// Transform of the scene object named MainCharacterPosition; spawn points are measured from
	/// its x and take its z.
	/// </summary>
	private Transform bodyGuard;

    
	/// <summary>
	/// Recomputed by SetSpawnPosition on every spawning frame, so spawns follow the character as it
	/// moves.
	/// </summary>
	private Vector3 leftSpawnPoint;
	private Vector3 rightSpawnPoint;

	/// <summary>
	/// Distance along x from the character at which monsters appear, unless that side's end marker
	/// is closer.
	/// </summary>
	public float spawnDistance = 5f;
	/// <summary>
	/// x of the EndOfLeftSide and EndOfRightSide scene objects, read once in Start; the left spawn
	/// x never exceeds the left end and the right spawn x never falls below the right end.
	/// </summary>
	private float endOfLeftSideX;
	private float endOfRightSideX;

	/// <summary>
	/// One stage file per level, indexed by the saved currentLevel; each non-empty line describes
	/// one wave.
	/// </summary>
	public TextAsset[] stageTXT;

	private System.IO.StringReader sr ;
	private string[] waveContent;

    /// <summary>
    /// Number of waves in the chosen stage file (its non-empty lines), set on each parse; the last
    /// wave index is one less.
    /// </summary>
    public int lastWaveNumber = 0;
    /// <summary>
    /// Index of the wave being prepared, spawned or waited on; within this class only
    /// CheckSpawnCondition moves it forward.
    /// </summary>
    public int curWaveNumber = 0;
    /// <summary>
    /// Monsters spawned and not yet reported gone: each Instantiate adds one and
    /// DecreaseNumberOfMob subtracts one.
    /// </summary>
    private int curNumOfMonster = 0;

    private bool allowToNextWave = false;

    /// <summary>
    /// Copied into each spawned monster's AIControlScript at spawn time, so changing it affects
    /// later spawns only.
    /// </summary>
    public bool twoTargets = false;
    public bool targetDead = false;

	/// <summary>
	/// numCondotion starts the next wave once the live count is at or below the wave's
	/// degreeOfCondition; timerCondition starts it once that many seconds have passed.
	/// </summary>
	public enum KindOfCondition {
		numCondotion,
		timerCondition
	};

    public KindOfCondition[] _kindOfCondition;

	/// <summary>
	/// Per-wave threshold from column 1 of the stage line: a monster count for number waves and
	/// seconds for timer waves.
	/// </summary>
	public float[] degreeOfCondition;
	/// <summary>
	/// Per-wave counts of monsters still to spawn on the left side (the right-side arrays follow),
	/// one array per kind. Spawning decrements them, so after a wave they hold zeros rather than
	/// the file's values.
	/// </summary>
	public int[] leftMagOfFootman;
	public int[] leftMagOfSpearman;
	public int[] leftMagOfArcher;
	public int[] leftMagOfMage;
	public int[] leftMagOfHyena;
	public int[] leftMagOfKnight;
	public int[] leftMagOfOgre;
	public int[] leftMagOfDragoon;
	public int[] leftMagOfShieldman;

    public int[] rightMagOfFootman;
	public int[] rightMagOfSpearman;
	public int[] rightMagOfArcher;
	public int[] rightMagOfMage;
	public int[] rightMagOfHyena;
	public int[] rightMagOfKnight;
	public int[] rightMagOfOgre;
	public int[] rightMagOfDragoon;
	public int[] rightMagOfShieldman;

    private int currentLv = 0;

    /// <summary>
    /// States walked by WaveFSM: GetTable parses, NewWaveStarts waits for play, Spawning releases
    /// monsters, and SpawnEnds waits to advance or to clear the stage.
    /// </summary>
    private enum WaveState{
        GetTable,
        NewWaveStarts,
        Spawning,
        SpawnEnds
    }

    private WaveState _waveState;


    /// <summary>
    /// Runs one state step per frame. Spawning releases at most one monster of each kind per side
    /// per frame, so a wave with 3 left footmen and 1 right archer takes 3 frames.
    /// CheckMagsOfMonsters therefore sees all zeros only on the frame after the last spawn.
    /// </summary>
    private IEnumerator WaveFSM(){
        while(true){
            switch(_waveState){
                case WaveState.GetTable:
                    StageTXTParser();
                    break;
                case WaveState.NewWaveStarts :
                    PrepareForNewWave();
                    break;
                case WaveState.Spawning :
                    SetSpawnPosition();
                    CheckMagsOfMonsters();
                 	DoSpawnOnTheLeft();
                 	DoSpawnOnTheRight();
                    break;
                case WaveState.SpawnEnds :
                    CheckTheEndOfAllWaves();
                    break;

            }
            yield return 0;
        }
    }

    /// <summary>
    /// StartCoroutine runs WaveFSM up to its first yield at once, so InitMags has already sized
    /// _kindOfCondition by the time Update first reads it. The three named scene objects must
    /// exist, or Find returns null and Start fails.
    /// </summary>
    void Start () {
		GameObject mainCharPosition = GameObject.Find("MainCharacterPosition");
		bodyGuard = mainCharPosition.transform;

		endOfLeftSideX = GameObject.Find("EndOfLeftSide").transform.position.x;
	 	endOfRightSideX = GameObject.Find("EndOfRightSide").transform.position.x;
	    
        curWaveNumber = 0;
	    _waveState = WaveState.GetTable;

	    StartCoroutine(WaveFSM());
	}
    
    /// <summary>
    /// The wave timer advances only while the current wave is a timer wave.
    /// </summary>
    void Update(){

        if (_kindOfCondition[curWaveNumber] == KindOfCondition.timerCondition){
            WaveTimer();
        }
        
        // Pressing M saves the last stage index as the current level; it takes effect only on a
        // later parse, because this component parses its stage once.
        if(Input.GetKeyDown(KeyCode.M)){
            EncryptedPlayerPrefs.SetInt("currentLevel", stageTXT.Length-1);
            
        }
    }

    /// <summary>
    /// Picks the stage file and needs two frames: the first call only sizes the arrays through
    /// InitMags and leaves the state at GetTable, and the second parses every line and moves to
    /// NewWaveStarts. Each line is tab-separated: column 0 is number or timer, column 1 the
    /// threshold, and columns 2 to 19 the left and right counts for footman, spearman, archer,
    /// mage, hyena, knight, ogre, dragoon and shieldman, in that order.
    /// </summary>
    private void StageTXTParser() {
        if(EncryptedPlayerPrefs.GetInt("currentLevel") > stageTXT.Length-1){
            // Levels past the last stage loop over the final ten stage files: with 30 files, level
            // 35 gives 30 - 10 + (5 % 10) = 25 and level 40 gives 20. Fewer than ten files would
            // yield a negative index.
            int infModResult = 10;
            currentLv = stageTXT.Length - infModResult + ((EncryptedPlayerPrefs.GetInt("currentLevel") - (stageTXT.Length )) % infModResult);
        } else {
            currentLv = EncryptedPlayerPrefs.GetInt("currentLevel");
        }
            
        //StringReader 로 textAsset 을 읽어옴.
        sr = new System.IO.StringReader(stageTXT[currentLv].text);
        //전체 내용을 한번에 읽어옴.
        string line = sr.ReadToEnd();  
        //&#xA 가 웨이브 구분자다. 즉 web view에 줄넘김이 된다는 뜻. 
        string[] tempWaveContent = line.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        // Empty lines, including one left by a trailing newline, are dropped above, so this equals
        // the number of waves.
        lastWaveNumber = tempWaveContent.Length;

        if (!magInit) {
            InitMags ();
        }  else {

        // Holds up to 20 columns per line. An unknown condition word is logged and leaves that
        // wave's kind at its previous value, and a non-numeric count makes int.Parse throw.
        string[,] splittedData = new string[tempWaveContent.Length,20];
        for (int i = 0;i < tempWaveContent.Length ; i++){
            for (int j = 0 ; j < tempWaveContent[i].Split('\t').Length ; j++){
                splittedData[i,j] = tempWaveContent[i].Split('\t')[j];
            }
        }

        for (int i = 0; i < tempWaveContent.Length ; i++){
            for (int j = 0 ; j < tempWaveContent[i].Split('\t').Length ; j++){

                if (splittedData[i,0] == "number") {
                    _kindOfCondition[i] = KindOfCondition.numCondotion;
                } else if (splittedData[i,0] == "timer") {
                    _kindOfCondition[i] = KindOfCondition.timerCondition;
                } else {
                    Debug.Log("Unexpected Error is occured, " + splittedData[i,0]);
                }

                // Invariant culture makes a value such as 1.5 parse the same on devices whose
                // locale uses a decimal comma.
                degreeOfCondition[i] = float.Parse (splittedData[i,1], System.Globalization.CultureInfo.InvariantCulture);

                leftMagOfFootman[i] =  int.Parse(splittedData[i,2]);
                rightMagOfFootman[i] = int.Parse(splittedData[i,3]);
                
                leftMagOfSpearman[i] =  int.Parse(splittedData[i,4]);
                rightMagOfSpearman[i] = int.Parse(splittedData[i,5]);

                leftMagOfArcher[i] =  int.Parse(splittedData[i,6]);
                rightMagOfArcher[i] = int.Parse(splittedData[i,7]);

                leftMagOfMage[i] =  int.Parse(splittedData[i,8]);
                rightMagOfMage[i] = int.Parse(splittedData[i,9]);

                leftMagOfHyena[i] =  int.Parse(splittedData[i,10]);
                rightMagOfHyena[i] = int.Parse(splittedData[i,11]);

                leftMagOfKnight[i] =  int.Parse(splittedData[i,12]);
                rightMagOfKnight[i] = int.Parse(splittedData[i,13]);

                leftMagOfOgre[i] =  int.Parse(splittedData[i,14]);
                rightMagOfOgre[i] = int.Parse(splittedData[i,15]);
                
                leftMagOfDragoon[i] =  int.Parse(splittedData[i,16]);
                rightMagOfDragoon[i] = int.Parse(splittedData[i,17]);

                leftMagOfShieldman[i] =  int.Parse(splittedData[i,18]);
                rightMagOfShieldman[i] = int.Parse(splittedData[i,19]);
            }
        }
        //사용한 stream 스토리지 비우기.
        sr.Close();

        _waveState = WaveState.NewWaveStarts;

        }
    }

	/// <summary>
	/// Allocates every per-wave array at the wave count just read, zero-filled; reassigning them
	/// replaces any values set in the inspector.
	/// </summary>
	void InitMags() {

		_kindOfCondition = new KindOfCondition[lastWaveNumber];
		degreeOfCondition = new float[lastWaveNumber];;

		leftMagOfFootman = new int[lastWaveNumber];
		rightMagOfFootman = new int[lastWaveNumber];
		leftMagOfSpearman = new int[lastWaveNumber];
		rightMagOfSpearman = new int[lastWaveNumber];
		leftMagOfArcher = new int[lastWaveNumber];
		rightMagOfArcher = new int[lastWaveNumber];
		leftMagOfMage = new int[lastWaveNumber];
		rightMagOfMage = new int[lastWaveNumber];
		leftMagOfHyena = new int[lastWaveNumber];
		rightMagOfHyena = new int[lastWaveNumber];
		leftMagOfKnight = new int[lastWaveNumber];
		rightMagOfKnight = new int[lastWaveNumber];
		leftMagOfOgre = new int[lastWaveNumber];
		rightMagOfOgre = new int[lastWaveNumber];
		leftMagOfDragoon = new int[lastWaveNumber];
		rightMagOfDragoon = new int[lastWaveNumber];
		leftMagOfShieldman = new int[lastWaveNumber];
		rightMagOfShieldman = new int[lastWaveNumber];

        magInit = true;
	}

    /// <summary>
    /// Called every frame while in NewWaveStarts, and the state holds until InGameProceduleScript
    /// reports Play. A timer wave's clock is zeroed on each of those frames, so it effectively
    /// starts counting when play begins.
    /// </summary>
    void PrepareForNewWave(){
               
        if (_kindOfCondition[curWaveNumber] == KindOfCondition.timerCondition){
                timeFromLastSpawn = 0f;
             
         }
         

        InGameProceduleScript _inGameProcScript = this.gameObject.GetComponent<InGameProceduleScript>();

        if (_inGameProcScript._inGameRoutine == InGameProceduleScript.InGameRoutine.Play){
            _waveState = WaveState.Spawning;
        }
    }

    /// <summary>
    /// Moves to SpawnEnds once the summed counts for the current wave reach zero; otherwise
    /// spawning continues this frame.
    /// </summary>
    void CheckMagsOfMonsters(){
        //Check mag.of all kinds of Monsters
        if ((leftMagOfFootman[curWaveNumber] + leftMagOfSpearman[curWaveNumber] + leftMagOfArcher[curWaveNumber] 
                        + leftMagOfMage[curWaveNumber] + leftMagOfHyena[curWaveNumber] + leftMagOfKnight[curWaveNumber] 
                        + leftMagOfOgre[curWaveNumber] + leftMagOfDragoon[curWaveNumber] + leftMagOfFootman[curWaveNumber] 
                        + leftMagOfSpearman[curWaveNumber] + leftMagOfArcher[curWaveNumber] + leftMagOfMage[curWaveNumber] 
                        + leftMagOfHyena[curWaveNumber] + leftMagOfKnight[curWaveNumber] + leftMagOfOgre[curWaveNumber]
                        + leftMagOfDragoon[curWaveNumber] + leftMagOfShieldman[curWaveNumber] + rightMagOfFootman[curWaveNumber] 
                        + rightMagOfSpearman[curWaveNumber] + rightMagOfArcher[curWaveNumber] + rightMagOfMage[curWaveNumber] 
                        + rightMagOfHyena[curWaveNumber] + rightMagOfKnight[curWaveNumber] + rightMagOfOgre[curWaveNumber] 
                        + rightMagOfDragoon[curWaveNumber] + rightMagOfFootman[curWaveNumber] + rightMagOfSpearman[curWaveNumber] 
                        + rightMagOfArcher[curWaveNumber] + rightMagOfMage[curWaveNumber] + rightMagOfHyena[curWaveNumber] 
                        + rightMagOfKnight[curWaveNumber] + rightMagOfOgre[curWaveNumber] + rightMagOfDragoon[curWaveNumber] 
                        + rightMagOfShieldman[curWaveNumber]) == 0){

        //If All mags of monsters are 0, spawning for this wave will be end that is Next state is SpawnEnds.

            _waveState = WaveState.SpawnEnds;
        }
    }


    /// <summary>
    /// On the last wave the state stays SpawnEnds, and gameClear is set on every frame in which no
    /// spawned monster remains; earlier waves go on to the advance check.
    /// </summary>
    void CheckTheEndOfAllWaves(){
        if (curWaveNumber >= (lastWaveNumber -1) ){
            if ( curNumOfMonster <= 0){
                InGameProceduleScript _inGameProcScript = this.transform.GetComponent<InGameProceduleScript>();
                _inGameProcScript.gameClear = true;
            } 

        } else {
            
            CheckSpawnCondition();
        }


    }

	/// <summary>
	/// Example: a number wave with degree 2 moves on once two or fewer monsters remain, and a timer
	/// wave with degree 8 moves on 8 seconds after it was prepared. Advancing returns to
	/// NewWaveStarts with the new index.
	/// </summary>
	void CheckSpawnCondition() {

		if (_kindOfCondition[curWaveNumber] == KindOfCondition.numCondotion) {
            if (curNumOfMonster <= degreeOfCondition[curWaveNumber]){
                curWaveNumber++;
                _waveState = WaveState.NewWaveStarts;
            }    

		} else if (_kindOfCondition[curWaveNumber] == KindOfCondition.timerCondition) {
            if (timeFromLastSpawn >= degreeOfCondition[curWaveNumber]){
                curWaveNumber++;
                _waveState = WaveState.NewWaveStarts;
            }
        
		} else {
			Debug.LogError("Unexpected error is occured.");
		}

	}

    void WaveTimer(){

        timeFromLastSpawn += Time.deltaTime;
    }

    /// <summary>
    /// Left x is the smaller of character x + spawnDistance and endOfLeftSideX, and right x is the
    /// larger of character x - spawnDistance and endOfRightSideX; y is forced to 0 and z comes from
    /// the character. With x = 3, distance 5, left end 6 and right end -4, the points land at x = 6
    /// and x = -2.
    /// </summary>
    void SetSpawnPosition(){

		float farLeftPos = bodyGuard.position.x + spawnDistance;
		float farRightPos = bodyGuard.position.x - spawnDistance;

  		if(endOfLeftSideX <= farLeftPos ){
  			leftSpawnPoint = bodyGuard.position;
			leftSpawnPoint.y = 0;
			leftSpawnPoint.x = endOfLeftSideX;

		} else {
			
			leftSpawnPoint = bodyGuard.position;
			leftSpawnPoint.y = 0;
			leftSpawnPoint.x = bodyGuard.position.x + spawnDistance;
		}  

		if(endOfRightSideX >= farRightPos){
			rightSpawnPoint = bodyGuard.position;
			rightSpawnPoint.y = 0;
			rightSpawnPoint.x = endOfRightSideX;

		}else {

			rightSpawnPoint = bodyGuard.position;
			rightSpawnPoint.y = 0;
			rightSpawnPoint.x = bodyGuard.position.x - spawnDistance;
		}
    }

	/// <summary>
	/// Releases one monster, at leftSpawnPoint, for each kind that still has a left count in this
	/// wave, in the listed order. Each clone's AIControlScript gets the spawner's twoTargets, and
	/// each spawn lowers its count and raises curNumOfMonster. Every prefab must carry an
	/// AIControlScript, or GetComponent returns null and the assignment throws.
	/// </summary>
	void DoSpawnOnTheLeft() {
		//footman
		if ( leftMagOfFootman[curWaveNumber] > 0) {
			GameObject footmanGo = (GameObject)Instantiate(footman, leftSpawnPoint, Quaternion.identity);
			var goot = footmanGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			leftMagOfFootman[curWaveNumber]--;
            curNumOfMonster++;
		}
		//spearman
		if ( leftMagOfSpearman[curWaveNumber] > 0) {
			GameObject spearmanGo = (GameObject)Instantiate(spearman, leftSpawnPoint, Quaternion.identity);
			var goot = spearmanGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			leftMagOfSpearman[curWaveNumber]--;
            curNumOfMonster++;
		}
		//archer
		if ( leftMagOfArcher[curWaveNumber] > 0) {
			GameObject archerGo = (GameObject)Instantiate(archer, leftSpawnPoint, Quaternion.identity);
			var goot = archerGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			leftMagOfArcher[curWaveNumber]--;
            curNumOfMonster++;
		}
		//mage
		if ( leftMagOfMage[curWaveNumber] > 0) {
			GameObject mageGo = (GameObject)Instantiate(mage, leftSpawnPoint, Quaternion.identity);
			var goot = mageGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			leftMagOfMage[curWaveNumber]--;
            curNumOfMonster++;
		}
		//hyena
		if ( leftMagOfHyena[curWaveNumber] > 0) {
			GameObject hyenaGo = (GameObject)Instantiate(hyena, leftSpawnPoint, Quaternion.identity);
			var goot = hyenaGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			leftMagOfHyena[curWaveNumber]--;
            curNumOfMonster++;
		}
		//knight
		if ( leftMagOfKnight[curWaveNumber] > 0) {
			GameObject knightGo = (GameObject)Instantiate(knight, leftSpawnPoint, Quaternion.identity);
			var goot = knightGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			leftMagOfKnight[curWaveNumber]--;
            curNumOfMonster++;
		}
		//ogre
		if ( leftMagOfOgre[curWaveNumber] > 0) {
			GameObject ogreGo = (GameObject)Instantiate( ogre, leftSpawnPoint, Quaternion.identity);
			var goot = ogreGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			leftMagOfOgre[curWaveNumber]--;
            curNumOfMonster++;
		}
		//dragoon
		if ( leftMagOfDragoon[curWaveNumber] > 0) {
			GameObject dragoonGo = (GameObject)Instantiate( dragoon, leftSpawnPoint, Quaternion.identity);
			var goot = dragoonGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			leftMagOfDragoon[curWaveNumber]--;
            curNumOfMonster++;
		}
		//shieldman
		if ( leftMagOfShieldman[curWaveNumber] > 0) {
			GameObject shieldmanGo = (GameObject)Instantiate( shieldman, leftSpawnPoint, Quaternion.identity);
			var goot = shieldmanGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			leftMagOfShieldman[curWaveNumber]--;
            curNumOfMonster++;
		}
	}


	/// <summary>
	/// Mirror of DoSpawnOnTheLeft using the right-side counts and rightSpawnPoint.
	/// </summary>
	void DoSpawnOnTheRight() {
		//footman
		if ( rightMagOfFootman[curWaveNumber] > 0) {
			GameObject footmanGo = (GameObject)Instantiate( footman, rightSpawnPoint, Quaternion.identity);
			var goot = footmanGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;

			rightMagOfFootman[curWaveNumber]--;
            curNumOfMonster++;
		}
		//spearman
		if ( rightMagOfSpearman[curWaveNumber] > 0) {
			GameObject spearmanGo = (GameObject)Instantiate( spearman, rightSpawnPoint, Quaternion.identity);
			var goot = spearmanGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;

			rightMagOfSpearman[curWaveNumber]--;
            curNumOfMonster++;
		}
		//archer
		if ( rightMagOfArcher[curWaveNumber] > 0) {
			GameObject archerGo = (GameObject)Instantiate( archer, rightSpawnPoint, Quaternion.identity);
			var goot = archerGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;

			rightMagOfArcher[curWaveNumber]--;
            curNumOfMonster++;
		}
		//mage
		if ( rightMagOfMage[curWaveNumber] > 0) {
			GameObject mageGo = (GameObject)Instantiate( mage, rightSpawnPoint, Quaternion.identity);
			var goot = mageGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			rightMagOfMage[curWaveNumber]--;
            curNumOfMonster++;
		}
		//hyena
		if ( rightMagOfHyena[curWaveNumber] > 0) {
			GameObject hyenaGo = (GameObject)Instantiate( hyena, rightSpawnPoint, Quaternion.identity);
			var goot = hyenaGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			rightMagOfHyena[curWaveNumber]--;
            curNumOfMonster++;
		}
		//knight
		if ( rightMagOfKnight[curWaveNumber] > 0) {
			GameObject knightGo = (GameObject)Instantiate( knight, rightSpawnPoint, Quaternion.identity);
			var goot = knightGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			rightMagOfKnight[curWaveNumber]--;
            curNumOfMonster++;
		}
		//ogre
		if ( rightMagOfOgre[curWaveNumber] > 0) {
			GameObject ogreGo = (GameObject)Instantiate( ogre, rightSpawnPoint, Quaternion.identity);
			var goot = ogreGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			rightMagOfOgre[curWaveNumber]--;
            curNumOfMonster++;
		}
		//dragoon
		if ( rightMagOfDragoon[curWaveNumber] > 0) {
			GameObject dragoonGo = (GameObject)Instantiate( dragoon, rightSpawnPoint, Quaternion.identity);
			var goot = dragoonGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			rightMagOfDragoon[curWaveNumber]--;
            curNumOfMonster++;
		}
		//shieldman
		if ( rightMagOfShieldman[curWaveNumber] > 0) {
			GameObject shieldmanGo = (GameObject)Instantiate( shieldman, rightSpawnPoint, Quaternion.identity);
			var goot = shieldmanGo.GetComponent<AIControlScript>();
			goot.twoTargets = twoTargets;
			rightMagOfShieldman[curWaveNumber]--;
            curNumOfMonster++;
		}
	}

    /// <summary>
    /// The only place the live count falls, so both the number condition and the final clear check
    /// depend on this being called once for each monster that is gone.
    /// </summary>
    void DecreaseNumberOfMob(){

        curNumOfMonster--;
    }

    /// <summary>
    /// Drops the prefab and stage text references when the spawner is destroyed.
    /// </summary>
    void OnDestroy(){
		footman = null;
		spearman = null;
		archer = null;
		mage = null;
		hyena = null;
		knight = null;
		ogre = null;
		dragoon = null;
		shieldman = null;

        stageTXT = null;
    }


}
