// The stage scene's builder: the game master with its GUIs and end panels, the hero and the client,
// the level's markers, and the monster, coin, item and effect prefabs.
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// The index of each name is also the kind passed to Monster, and the spawner fields below are
	/// assigned in this same order, Footman first.
	/// </summary>
	static readonly string[] monsters = { "Footman", "Spearman", "Archer", "Mage", "Hyena", "Knight", "Ogre", "Dragoon", "Shieldman" };

	/// <summary>
	/// The object is made with Make, handed to Host.MakePrefab, and the object that comes back is
	/// tagged.
	/// </summary>
	static GameObject Prefab(string name, string tag = "Untagged") {
		GameObject go = Host.MakePrefab(Make(name));
		go.tag = tag;
		return go;
	}

	static GameObject Body(GameObject go) {
		go.AddComponent<Rigidbody>();
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>
	/// Returns its arguments as an array, so each balance table below fits in one call.
	/// </summary>
	static float[] Floats(params float[] values) { return values; }

	// A weapon that hurts what carries the tag when it touches it.
	static DamageSenderForBalisticScript Weapon(GameObject go, bool isAI, string tag, float damage, string kind) {
		DamageSenderForBalisticScript weapon = go.AddComponent<DamageSenderForBalisticScript>();
		weapon.isAI = isAI;
		weapon.colliderTag = tag;
		weapon.weaponDamage = damage;
		weapon.weaponKind = kind;
		return weapon;
	}

	// A character that weapons can touch, with its health and floating HP bar.
	static GameObject Character(GameObject go, string tag, HealthForNGUIScript.TypeOfChar type, GameObject hpBar, GameObject damageLabel) {
		go.tag = tag;
		go.AddComponent<BoxCollider>();
		HealthForNGUIScript health = go.AddComponent<HealthForNGUIScript>();
		health._typeOfChar = type;
		// Every character starts with 100 max HP. The HP bar and damage label are the shared
		// prefabs, passed in as their components.
		health.maxHP = 100f;
		health.hpBar = hpBar.GetComponent<UISlider>();
		health.damageLabel = damageLabel.GetComponent<UILabel>();
		return go;
	}

	/// <summary>
	/// Both stage names use this builder; they differ by the protecting-mission flag and by the
	/// scene the clear page loads. The order matters where a later part uses an earlier one: the HP
	/// bar and damage-label prefabs come first because every character takes them, the obstacle
	/// comes before the hero, and the hero comes before the joypad buttons that target it.
	/// </summary>
	public static void Stage() {
		GameObject hpBar = Prefab("HPBar");
		hpBar.AddComponent<UISlider>();
		hpBar.AddComponent<UIPanel>();
		hpBar.AddComponent<HPBarScript>().hpBarPos = new Vector3(0f, 1.2f, 0f);
		GameObject damageLabel = Body(Prefab("DamageLabel"));
		damageLabel.AddComponent<UILabel>();
		// The damage label is a physics body that destroys itself once its timer of 1 runs out.
		damageLabel.AddComponent<DestroyerScript>().autoDestroy = true;
		damageLabel.GetComponent<DestroyerScript>().timerForAutoDestroy = 1f;

		GameObject gm = Make("GameMaster");
		InGameProceduleScript procedure = gm.AddComponent<InGameProceduleScript>();
		InGameRecordScript record = gm.AddComponent<InGameRecordScript>();
		MonsterSpawnerScript spawner = gm.AddComponent<MonsterSpawnerScript>();
		gm.AddComponent<GUIMessageTransmitterScript>();
		// The score script is added switched off.
		gm.AddComponent<ScoreFoundationScript>().enabled = false;
		CoinDropPropertyScript coins = gm.AddComponent<CoinDropPropertyScript>();
		InstantItemPropertyScript items = gm.AddComponent<InstantItemPropertyScript>();
		gm.AddComponent<LevelBalancerScript>().LevelBalancerTXT = Text("LevelBalance.txt");
		gm.AddComponent<NotificationForInGameScript>();

		// The second stage scene is a protecting mission: the client comes beside the hero and the
		// monsters go for the nearer of the two.
		procedure.protectingMission = spawner.twoTargets = Host.scene == stages[1];
		record.minClearTime = 30;
		record.maxClearTime = 120;
		record.minNumOfBeaten = 0;
		record.maxNumOfBeaten = 10;
		record.ratioOfClearTime = 40f;
		record.ratioOfBeaten = 40f;
		// The two ratios of 40 and the base score of 20 add up to 100.
		record.baseScore = 20f;
		record.maxScoreOfThisLevel = 1000;
		record.clearRewardOfGold = 500;

		spawner.stageTXT = new TextAsset[10];
		// Ten files from Stage00.txt to Stage09.txt; the "00" format pads the index, so 7 gives
		// Stage07.txt.
		for (int i = 0; i < 10; i++) spawner.stageTXT[i] = Text("Stage" + i.ToString("00") + ".txt");
		GameObject[] kinds = new GameObject[9];
		for (int i = 0; i < 9; i++) kinds[i] = Monster(monsters[i], i, hpBar, damageLabel);
		spawner.footman = kinds[0];
		spawner.spearman = kinds[1];
		spawner.archer = kinds[2];
		spawner.mage = kinds[3];
		spawner.hyena = kinds[4];
		spawner.knight = kinds[5];
		spawner.ogre = kinds[6];
		spawner.dragoon = kinds[7];
		spawner.shieldman = kinds[8];

		// Two coin prefabs: CoinSmall is worth 10 gold and CoinBig 50.
		coins.coins = new GameObject[] { Coin("CoinSmall", 10), Coin("CoinBig", 50) };
		coins.basicProbOfGoldDrop = 60f;
		// All nine kinds get weight 40. The quantity array and the odds array are single instances
		// assigned to all nine fields, so they are shared rather than copied.
		coins.weightValueOfSwordsman = coins.weightValueOfSpearman = coins.weightValueOfArcher = 40f;
		coins.weightValueOfMage = coins.weightValueOfHyena = coins.weightValueOfKnight = 40f;
		coins.weightValueOfOgre = coins.weightValueOfDragoon = coins.weightValueOfShieldman = 40f;
		int[] quantity = { 1, 2 };
		coins.coinQuantityRangeForSwordsman = coins.coinQuantityRangeForSpearman = coins.coinQuantityRangeForArcher = quantity;
		coins.coinQuantityRangeForMage = coins.coinQuantityRangeForHyena = coins.coinQuantityRangeForKnight = quantity;
		coins.coinQuantityRangeForOgre = coins.coinQuantityRangeForDragoon = coins.coinQuantityRangeForShieldman = quantity;
		// Two odds, the same count as the coin prefabs, summing to 100.
		int[] odds = { 70, 30 };
		coins.probOfEachCoinsForSwordsman = coins.probOfEachCoinsForspearman = coins.probOfEachCoinsForArcher = odds;
		coins.probOfEachCoinsForMage = coins.probOfEachCoinsForHyena = coins.probOfEachCoinsForKnight = odds;
		coins.probOfEachCoinsForOgre = coins.probOfEachCoinsForDragoon = coins.probOfEachCoinsForShieldman = odds;

		// The obstacle prefab carries a life-bar child at (0, 1, 0), and the hero's
		// MakingObstaclesScript receives it.
		GameObject obstacle = Prefab("Obstacle");
		obstacle.AddComponent<ObstacleScript>();
		GameObject lifeBar = Make("ObstacleLifeBar", obstacle);
		lifeBar.AddComponent<UISlider>();
		lifeBar.AddComponent<ObstacleLifeTimerScript>().pos = new Vector3(0f, 1f, 0f);
		items.instantItemsTXT = Text("InstantItems.txt");
		// Each item prefab is a physics body tagged Item and carries its kind.
		items.instantItems = new GameObject[] {
			InstantItem("HealingPotion", InstantItemScript.KindOfInstantItem.Healing),
			InstantItem("CoolTimePotion", InstantItemScript.KindOfInstantItem.DecreasingCoolTime),
			InstantItem("ObstaclePotion", InstantItemScript.KindOfInstantItem.MakingObstacles),
		};

		procedure.mainChracterPrefab = new GameObject[] { Hero(hpBar, damageLabel, obstacle) };
		// The client starts hidden at x=24, one unit from the hero's 25, at the same z of 2.5.
		GameObject client = Character(At(Make("Client", null, false), 24f, 0f, 2.5f), "ClientCharacter", HealthForNGUIScript.TypeOfChar.ClientCharacter, hpBar, damageLabel);
		// The client takes hits and dies as the hero does, but stays where it is placed.
		client.AddComponent<CharacterControlScript>().moveSpeed = 0f;
		HealingByInstantItemScript clientHealing = client.AddComponent<HealingByInstantItemScript>();
		clientHealing.effect = Effect("ClientTakenEffect", client);
		clientHealing.effect_healing = Effect("ClientHealingEffect", client);
		procedure.clientChracterPrefab = new GameObject[] { client };

		procedure.startSignalGUI = Label("ReadySignal", null, "Ready!").gameObject;
		GameObject joypad = Make("Joypad");
		// The direction bar is a UIScrollBar, so the drag and release commands can drive it.
		Make("DirectionBar", joypad).AddComponent<UIScrollBar>().gameObject.AddComponent<DirectionBarScript>();
		// The attack and skill buttons target the hero object directly, while pause goes to the
		// game master.
		Button("AttackBtn", joypad, procedure.mainChracterPrefab[0], "OnAttack");
		Button("PauseBtn", joypad, gm, "ActionPause");
		Button("Skill01Button", joypad, procedure.mainChracterPrefab[0], "FireRockWave");
		procedure.joypadGUI = joypad;
		procedure.pauseGUI = Make("PauseMenu");
		Label("PausedText", procedure.pauseGUI, "Paused");
		// Resume sends the same ActionPause that PauseBtn sends.
		Button("ResumeBtn", procedure.pauseGUI, gm, "ActionPause");
		procedure.gameOverGUI = Make("GameOverGUI");
		Label("GameOverText", procedure.gameOverGUI, "Defeated...");
		procedure.victorySignalGUI = Label("VictorySignal", null, "Victory!").gameObject;
		// The next level stays in this kind of stage: a protecting one reads the client's saved HP.
		procedure.clearGUI = ClearGUI(LoadingPage(false, new string[] { Host.scene }));
		// The record page starts hidden and is listed in the game master's EnableObjectScript.
		GameObject recordGUI = Make("RecordGUI", null, false);
		gm.AddComponent<EnableObjectScript>().theObject = new GameObject[] { recordGUI };
		GetRecordScript records = recordGUI.AddComponent<GetRecordScript>();
		records.timer = Label("Time", recordGUI).gameObject;
		records.gold = Label("StageGold", recordGUI).gameObject;
		records.score = Label("StageScore", recordGUI).gameObject;
		procedure.recordGUI = recordGUI;
		procedure.ContinueGUI = Make("ContinueGUI");
		ContinueGUIControlScript continueGUI = procedure.ContinueGUI.AddComponent<ContinueGUIControlScript>();
		continueGUI.panel = Panel("ContinuePanel", procedure.ContinueGUI);
		Label("ContinueQuestion", continueGUI.panel, "Continue?");
		continueGUI.CostOfContinue = Label("ContinueCost", continueGUI.panel);
		// Revive and decline both go to the game master, as OnReviveCharacter and OnGameOver.
		Button("ReviveBtn", continueGUI.panel, gm, "OnReviveCharacter");
		Button("DeclineBtn", continueGUI.panel, gm, "OnGameOver");
		// The shock starts hidden as a child of the game master, with a collider and 200 damage.
		GameObject shock = Make("RessurectionShock", gm, false);
		shock.AddComponent<BoxCollider>();
		RessurectionShockScript shockScript = shock.AddComponent<RessurectionShockScript>();
		shockScript.weaponDamage = 200f;
		shockScript.weaponKind = "Shock";
		procedure.ressurectionShock = shock;
		procedure.MainCamera = Make("Main Camera");

		LevelNumberShowerScript levelNumber = Make("LevelNumberShower").AddComponent<LevelNumberShowerScript>();
		levelNumber.levelNumber = Label("LevelNumber", levelNumber.gameObject).gameObject;
		Make("CheckPointUnlocked").AddComponent<CheckpointUnlockNotificationScript>().notification = Label("CheckpointNotice", null, "", false).gameObject;
		GameObject warning = Prefab("MeteorWarning");
		warning.AddComponent<UISprite>();
		warning.AddComponent<DestroyerScript>().autoDestroy = true;
		Make("MeteorWarner").AddComponent<MeteorWarningScript>().warning = warning.GetComponent<UISprite>();
		// The CoinCatcher is found by its tag and sits at (20, 6, 0).
		At(Make("CoinCatcher"), 20f, 6f, 0f).tag = "CoinCatcher";
		GameObject terrain = Make("Terrain");
		terrain.tag = "Terrain";
		terrain.AddComponent<BoxCollider>();
		Make("MainCharacterPosition").AddComponent<MainCharacterFollowerScript>();
		// The level's edges are at x=50 and x=0, so the hero's start at x=25 is midway between
		// them.
		At(Make("EndOfLeftSide"), 50f, 0f, 2.5f);
		At(Make("EndOfRightSide"), 0f, 0f, 2.5f);
		Meteor();
		ResultPanel();
	}

	/// <summary>
	/// The score is (kind+1)*10, so Footman is worth 10 and Shieldman 90. Each AIBalancingScript
	/// table has three entries, as levelRange has, and each MonsterBalancerScript table has six.
	/// </summary>
	static GameObject Monster(string name, int kind, GameObject hpBar, GameObject damageLabel) {
		GameObject m = Character(Prefab(name), "Enemy", HealthForNGUIScript.TypeOfChar.EnemyCharacter, hpBar, damageLabel);
		AIControlScript ai = m.AddComponent<AIControlScript>();
		ai.score = (kind + 1) * 10;
		AIBalancingScript balancing = m.AddComponent<AIBalancingScript>();
		balancing.levelRange = new int[] { 1, 5, 10 };
		balancing.reconnaissanceSpeed = Floats(1f, 1.2f, 1.5f);
		balancing.maxSpeed = Floats(3f, 3.5f, 4f);
		balancing.distanceToRun = Floats(4f, 4f, 4f);
		balancing.intervalToNextAction = Floats(1.5f, 1.2f, 1f);
		balancing.intervalRangeOfAction = Floats(0.5f, 0.4f, 0.3f);
		MonsterBalancerScript monsterBalancer = m.AddComponent<MonsterBalancerScript>();
		monsterBalancer.intervals = Floats(1.5f, 1.4f, 1.3f, 1.2f, 1.1f, 1f);
		monsterBalancer.intervalRanges = Floats(0.5f, 0.5f, 0.4f, 0.4f, 0.3f, 0.3f);
		// The block area is a child collider given to EnemyBlockControlScript.
		m.AddComponent<EnemyBlockControlScript>().blockArea = Make("BlockArea", m).AddComponent<BoxCollider>();
		m.AddComponent<EffectControlScript>().isAI = true;
		DashEffectScript dash = m.AddComponent<DashEffectScript>();
		dash._acs = ai;
		dash._dashEffect = Make("DashTrail", m).AddComponent<TrailRenderer>();
		GameObject weapon = Make("MonsterWeapon", m);
		weapon.AddComponent<BoxCollider>();
		// The monster's blade hurts what is tagged Player for 35.
		Weapon(weapon, true, "Player", 35f, "Blade");
		m.AddComponent<CoinDropScript>();
		m.AddComponent<InstantItemDropScript>();
		m.AddComponent<DestroyMeshAndMaterialScript>();
		// The mesh and the sound sit on a Body child, not on the monster itself.
		GameObject body = Make("Body", m);
		body.AddComponent<MeshRenderer>();
		body.AddComponent<MeshFilter>();
		body.AddComponent<AudioSource>();
		return m;
	}

	static GameObject Coin(string name, int gold) {
		GameObject coin = Body(Prefab(name, "Coin"));
		CoinScript script = coin.AddComponent<CoinScript>();
		script.amountOfGold = gold;
		script.coinBounceSound = Clip("coinBounce");
		return coin;
	}

	static GameObject InstantItem(string name, InstantItemScript.KindOfInstantItem kind) {
		GameObject item = Body(Prefab(name, "Item"));
		item.AddComponent<InstantItemScript>()._kindOfIstantItem = kind;
		return item;
	}

	/// <summary>
	/// The hero starts hidden at (25, 0, 2.5), tagged Player.
	/// </summary>
	static GameObject Hero(GameObject hpBar, GameObject damageLabel, GameObject obstacle) {
		GameObject hero = Character(At(Make("Hero", null, false), 25f, 0f, 2.5f), "Player", HealthForNGUIScript.TypeOfChar.MainCharacter, hpBar, damageLabel);
		hero.AddComponent<CharacterControlScript>();
		hero.AddComponent<EffectControlScript>();
		hero.AddComponent<SkillRockWaveScript>().rockWave = RockWave();
		hero.AddComponent<DecreasingCooltimeByInstantItemScript>().effect = Effect("CoolTimeEffect", hero);
		HealingByInstantItemScript healing = hero.AddComponent<HealingByInstantItemScript>();
		healing.effect = Effect("TakenEffect", hero);
		healing.effect_healing = Effect("HealingEffect", hero);
		MakingObstaclesScript obstacles = hero.AddComponent<MakingObstaclesScript>();
		obstacles.obstacle = obstacle;
		obstacles.effect_taken = Effect("ObstacleTakenEffect", hero);
		string[] kinds = { "Weapon", "Shield" };
		int[] counts = { 3, 2 };
		// One EquipmentCreatorScript for each kind, with 3 weapon and 2 shield children, the same
		// counts as the shop's weapon and shield slots. The children are named like HeroWeapon0
		// and HeroShield1 and start hidden.
		for (int k = 0; k < 2; k++) {
			EquipmentCreatorScript creator = hero.AddComponent<EquipmentCreatorScript>();
			creator.enableFunction = true;
			creator.isCharacter = true;
			creator.kindOfEquipment = kinds[k];
			creator.weapon = new GameObject[counts[k]];
			for (int i = 0; i < counts[k]; i++) creator.weapon[i] = Make("Hero" + kinds[k] + i, hero, false);
		}
		GameObject weapon = Make("HeroWeapon", hero);
		weapon.AddComponent<BoxCollider>();
		// The hero's sword hurts what is tagged Enemy for 50.
		Weapon(weapon, false, "Enemy", 50f, "Sword");
		return hero;
	}

	// The hero's skill: a wave that hurts the first monster it touches and is gone after a while.
	static GameObject RockWave() {
		GameObject wave = Prefab("RockWave");
		wave.AddComponent<BoxCollider>();
		// The wave hits for 100, is removed after a hit, and otherwise destroys itself when its
		// timer of 3 runs out.
		Weapon(wave, false, "Enemy", 100f, "RockWave").isDestroyedAtferHit = true;
		DestroyerScript destroyer = wave.AddComponent<DestroyerScript>();
		destroyer.autoDestroy = true;
		destroyer.timerForAutoDestroy = 3f;
		return wave;
	}

	static GameObject ClearGUI(GameObject loadingPage) {
		GameObject clear = Make("ClearGUI");
		// The rank script and the menu script share the same three star panels.
		ClearRankScript rank = clear.AddComponent<ClearRankScript>();
		rank.oneStar = Panel("OneStar", clear).GetComponent<UIPanel>();
		rank.twoStars = Panel("TwoStars", clear).GetComponent<UIPanel>();
		rank.threeStars = Panel("ThreeStars", clear).GetComponent<UIPanel>();
		Label("OneStarText", rank.oneStar.gameObject, "*");
		Label("TwoStarsText", rank.twoStars.gameObject, "**");
		Label("ThreeStarsText", rank.threeStars.gameObject, "***");
		ClearMenuControlScript menu = clear.AddComponent<ClearMenuControlScript>();
		menu.mainPanel = Panel("ClearMainPanel", clear);
		Label("MissionComplete", menu.mainPanel, "Mission Complete!");
		menu._uiLabelForBonusScore = Label("BonusScore", menu.mainPanel);
		menu._uiLabelForBonusGold = Label("BonusGold", menu.mainPanel);
		menu._uiLabelForDiscribe = Label("NextLevelCountdown", menu.mainPanel);
		Label("ClearReward", menu.mainPanel).gameObject.AddComponent<ClearRewardScript>();
		menu.oneStar = rank.oneStar.gameObject;
		menu.twoStars = rank.twoStars.gameObject;
		menu.threeStars = rank.threeStars.gameObject;
		menu.fadeOut = Panel("ClearFadeOut", clear);
		menu.timerSlider = Make("NextLevelTimer", menu.mainPanel);
		menu.timerSlider.AddComponent<UISlider>();
		// The menu waits 3 before moving on. The clear page's DisplayLoadingPageScript holds the
		// loading page passed in.
		menu.timeToGoToNextLv = 3f;
		clear.AddComponent<DisplayLoadingPageScript>().loadingScreen = loadingPage;
		return clear;
	}

	static void Meteor() {
		// One meteor is placed hidden at (25, 8, 2.5), above the hero's start.
		GameObject meteor = Body(At(Make("Meteor", null, false), 25f, 8f, 2.5f));
		DropMeteorScript drop = meteor.AddComponent<DropMeteorScript>();
		drop.meteorShootingSound = Clip("meteorShooting");
		drop.meteorCrashSound = Clip("meteorCrash");
		DestroyerScript destroyer = meteor.AddComponent<DestroyerScript>();
		// The meteor is destroyed when it hits terrain and uses the ground-hit prefab as its
		// effect.
		destroyer.collidedTerrainDestroy = true;
		GameObject groundHit = Prefab("GroundHitEffect");
		groundHit.AddComponent<ParticleSystem>();
		destroyer.groundHitEffect = groundHit;
		// It hurts what is tagged Player for 30 and cannot be blocked.
		Weapon(meteor, true, "Player", 30f, "Meteor").isUnblockable = true;
	}

	static void ResultPanel() {
		GameObject result = Make("ResultPanel", null, false);
		ResultMenuControllerScript menu = result.AddComponent<ResultMenuControllerScript>();
		result.AddComponent<PostScoreOnFacebookScript>();
		menu.shade = Panel("ResultShade", result);
		menu.mainPanel = Panel("ResultMainPanel", result);
		menu.totalScore = Panel("ResultTotalScore", result);
		menu.totalScoreLabel = Label("TotalScore", menu.totalScore).gameObject;
		menu.detailedRecords = Panel("ResultDetails", result);
		menu.totalGoldLabel = Label("TotalGold", menu.detailedRecords).gameObject;
		menu.totalTimeLabel = Label("TotalTime", menu.detailedRecords).gameObject;
		menu.totalKillsLabel = Label("TotalKills", menu.detailedRecords).gameObject;
		menu.totalHitsLabel = Label("TotalHits", menu.detailedRecords).gameObject;
		menu.numOfOneStarLabel = Label("OneStarCount", menu.detailedRecords).gameObject;
		menu.numOfTowStarsLabel = Label("TwoStarsCount", menu.detailedRecords).gameObject;
		menu.numOfThreeStarsLabel = Label("ThreeStarsCount", menu.detailedRecords).gameObject;
		menu.bestScoreSprite = Make("BestScoreBadge", result);
		menu.bestScoreSprite.AddComponent<UISprite>();
		Label("BestScoreText", menu.bestScoreSprite, "New best score!");
		menu.okBtn = Button("ResultOkBtn", result);
		// The OK button's list holds only Main. Its fade panel is made hidden at the scene root.
		LoadLevelOfRandomBGScript back = menu.okBtn.AddComponent<LoadLevelOfRandomBGScript>();
		back.listOfBG = new string[] { "Main" };
		back.loadingScreen = Panel("ResultFade", null, false);
		menu.shareBtn = Button("ShareBtn", result);
		menu.androidShareBtn = Button("AndroidShareBtn", result);
	}
}
