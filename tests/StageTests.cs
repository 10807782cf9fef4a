/*
 * Tests for play inside a stage: waves, difficulty tables, movement, damage, effects, drops,
 * meteor, HUD and teardown. Alive, Kill and AtLevel are shared helpers. AtLevel relaunches with
 * myFinalLevel set so that the start card with the same index is playable. Assertions read
 * component fields directly, and after Destroy they rely on Unity objects comparing as false.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests {

	/// <summary>
	/// Counts only objects that are active in the hierarchy and whose own collider is still
	/// enabled.
	/// </summary>
	static GameObject[] Alive(string name) {
		return Host.SceneObjects().Where(go => go.name == name && go.activeInHierarchy && go.collider.enabled).ToArray();
	}

	/// <summary>
	/// Two hits of 50 kill a 100 HP monster. The 0.1 s wait lets the death be processed before the
	/// next step.
	/// </summary>
	static void Kill(TestGame g, string monster) {
		g.Do("hit HeroWeapon " + monster, "hit HeroWeapon " + monster, "wait 0.1");
	}

	// A new run from the checkpoint of that level, reached before.
	static void AtLevel(TestGame g, int level) {
		EncryptedPlayerPrefs.SetInt("myFinalLevel", level);
		GameHost.Start(g.prefs);
		g.ToMainPage();
		g.StartAt(level);
	}

	/// <summary>
	/// After 2 s the level label and the hero are up but not the ready signal. After 3 s more,
	/// "Ready!", the joypad and the Play routine appear.
	/// </summary>
	[Fact]
	public void StagePlacesTheHeroShowsTheLevelAndReadyThenPlaysAndPauseToggles() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			g.StartAt(0, "wait 2");
			Assert.Contains("LevelNumber: Stage 1", g.Screen());
			Assert.True(TestGame.Find("Hero").activeSelf);
			Assert.DoesNotContain("ReadySignal", g.Screen());
			g.Do("wait 3");
			Assert.Contains("ReadySignal: Ready!", g.Screen());
			Assert.True(TestGame.Find("Joypad").activeSelf);
			InGameProceduleScript procedure = TestGame.Get<InGameProceduleScript>("GameMaster");
			Assert.Equal(InGameProceduleScript.InGameRoutine.Play, procedure._inGameRoutine);

			// Pause sets the time scale to 0 and hides the joypad; resume sets it back to 1 and
			// shows the joypad again.
			g.Do("send PauseBtn OnClick");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(TestGame.Find("PauseMenu").activeSelf);
			Assert.False(TestGame.Find("Joypad").activeSelf);
			g.Do("send ResumeBtn OnClick");
			Assert.Equal(1f, Time.timeScale);
			Assert.True(TestGame.Find("Joypad").activeSelf);
		}
	}

	[Fact]
	public void WavesSpawnOnBothSidesAndTheLastWaveClearedClearsTheStage() {
		using (TestGame g = new TestGame()) {
			g.ToStagePlay();
			// The two footmen spawn on opposite sides of x = 25. The spearman spawns only after
			// both are dead, and its death sets gameClear.
			GameObject[] footmen = Alive("Footman(Clone)");
			Assert.Equal(2, footmen.Length);
			Assert.Single(footmen, f => f.transform.position.x > 25f);
			Assert.Single(footmen, f => f.transform.position.x < 25f);
			Assert.Empty(Alive("Spearman(Clone)"));
			Kill(g, "Footman(Clone)");
			Assert.Empty(Alive("Spearman(Clone)"));
			Kill(g, "Footman(Clone)");
			Assert.Single(Alive("Spearman(Clone)"));
			Assert.False(TestGame.Get<InGameProceduleScript>("GameMaster").gameClear);
			Kill(g, "Spearman(Clone)");
			Assert.True(TestGame.Get<InGameProceduleScript>("GameMaster").gameClear);

			// The M key sets currentLevel to 9.
			g.Do("key M");
			Assert.Equal(9, EncryptedPlayerPrefs.GetInt("currentLevel"));
		}
	}

	[Fact]
	public void TimerWaveAdvancesOnTimeAndLevelsPastTheTablesCycleTheLastTen() {
		using (TestGame g = new TestGame()) {
			// Level 11 maps to table level 1 and level 25 to table level 5, the level's remainder
			// by ten.
			AtLevel(g, 11);
			MonsterSpawnerScript spawner = TestGame.Get<MonsterSpawnerScript>("GameMaster");
			Assert.Equal(1, TestGame.Field(spawner, "currentLv"));
			// Under a timer condition, the archer arrives 5.2 s later even though the footman is
			// still alive.
			Assert.Equal(MonsterSpawnerScript.KindOfCondition.timerCondition, spawner._kindOfCondition[0]);
			Assert.Single(Alive("Footman(Clone)"));
			Assert.Empty(Alive("Archer(Clone)"));
			g.Do("wait 5.2");
			Assert.Single(Alive("Footman(Clone)"));
			Assert.Single(Alive("Archer(Clone)"));

			AtLevel(g, 25);
			Assert.Equal(5, TestGame.Field(TestGame.Get<MonsterSpawnerScript>("GameMaster"), "currentLv"));
		}
	}

	[Fact]
	public void DifficultyFollowsTheLevel() {
		using (TestGame g = new TestGame()) {
			// A phone whose decimal comma reads the table's 0.3 all the same.
			CultureInfo culture = CultureInfo.CurrentCulture;
			// Under German culture the decimal separator is a comma; the level 9 check reads the
			// table's 0.3 all the same. The culture is restored in finally even if the start
			// fails.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try { AtLevel(g, 3); } finally { CultureInfo.CurrentCulture = culture; }
			GameObject footman = Alive("Hyena(Clone)")[0];
			// At level 3 the hyena has 130 max HP, a speed of 3 and a 1.2 s interval between
			// actions.
			Assert.Equal(130f, footman.GetComponent<HealthForNGUIScript>().maxHP, 3);
			AIControlScript ai = footman.GetComponent<AIControlScript>();
			Assert.Equal(3f, ai.maxSpeed);
			Assert.Equal(1.2f, ai.intervalToNextAction);

			AtLevel(g, 9);
			ai = Alive("Mage(Clone)")[0].GetComponent<AIControlScript>();
			Assert.Equal(4f, ai.maxSpeed);
			Assert.Equal(1.5f, ai.reconnaissanceSpeed);
			Assert.Equal(1f, ai.intervalToNextAction);
			Assert.Equal(0.3f, ai.intervalRangeOfAction);
		}
	}

	[Fact]
	public void HeroWalksWithTheDirectionBarWhichSnapsBackOnRelease() {
		using (TestGame g = new TestGame()) {
			g.ToStagePlay();
			Transform hero = TestGame.Find("Hero").transform;
			float x = hero.position.x;
			// A full drag to 1 moves the hero 1.3 to 1.5 units in 0.5 s, and MainCharacterPosition
			// follows it.
			g.Do("drag DirectionBar 1", "wait 0.5");
			Assert.InRange(hero.position.x, x + 1.3f, x + 1.5f);
			float walked = hero.position.x;
			Assert.Equal(hero.position.x, TestGame.Find("MainCharacterPosition").transform.position.x, 3);
			// Releasing snaps the bar to its 0.5 centre, and the hero then stays where it is.
			g.Do("release DirectionBar", "wait 0.1");
			Assert.Equal(0.5f, TestGame.Get<UIScrollBar>("DirectionBar").value);
			walked = hero.position.x;
			g.Do("wait 0.5");
			Assert.Equal(walked, hero.position.x, 3);
			// Dragging to 0.2 walks the hero left and turns both it and MainCharacterPosition to
			// 180 degrees.
			g.Do("drag DirectionBar 0.2", "wait 0.5");
			Assert.InRange(hero.position.x, walked - 1.5f, walked - 1.3f);
			Assert.Equal(180f, hero.eulerAngles.y, 1);
			Assert.Equal(180f, TestGame.Find("MainCharacterPosition").transform.eulerAngles.y, 1);
		}
	}

	[Fact]
	public void WeaponContactsDamageMonstersAndTheHeroAndADeadMonsterCounts() {
		using (TestGame g = new TestGame()) {
			g.ToStagePlay();
			GameObject footman = Alive("Footman(Clone)")[0];
			g.Do("hit HeroWeapon Footman(Clone)", "wait 0.1");
			// One 50-point hit leaves the footman at half HP. Its own HP bar shows 0.5 and becomes
			// fully visible.
			Assert.Equal(50f, footman.GetComponent<HealthForNGUIScript>().currentHP);
			Assert.Contains("DamageLabel(Clone): -50", g.Screen());
			UISlider bar = Host.SceneObjects().First(go => go.name == "HPBar(Clone)" && go.GetComponent<HPBarScript>().target == footman).GetComponent<UISlider>();
			Assert.Equal(0.5f, bar.value);
			Assert.Equal(1f, bar.GetComponent<UIPanel>().alpha);

			// A blocking footman takes no damage until the weapon is made unblockable.
			footman.GetComponent<AIControlScript>()._aiState = AIControlScript.AIState.Blocking;
			g.Do("hit HeroWeapon Footman(Clone)");
			Assert.Equal(50f, footman.GetComponent<HealthForNGUIScript>().currentHP);
			TestGame.Get<DamageSenderForBalisticScript>("HeroWeapon").isUnblockable = true;
			g.Do("hit HeroWeapon Footman(Clone)", "wait 0.04");
			Assert.Equal(0f, footman.GetComponent<HealthForNGUIScript>().currentHP);
			// The HP bar is destroyed with the kill, and the kill adds 10 points and counts toward
			// orcKillCount. The dead footman's weapon collider is switched off, and the footman
			// itself is gone 1 s later.
			Assert.False(bar);
			InGameRecordScript record = TestGame.Get<InGameRecordScript>("GameMaster");
			Assert.Equal(1, record.kills);
			Assert.Equal(10, record.scoreFromMob);
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("orcKillCount"));
			Assert.False(footman.GetComponentsInChildren<DamageSenderForBalisticScript>()[0].collider.enabled);
			g.Do("wait 1");
			Assert.False(footman);

			// A monster hit takes 35 from the hero's 100 and counts one hit taken.
			g.Do("hit MonsterWeapon Hero", "wait 0.04");
			Assert.Equal(65f, TestGame.Get<HealthForNGUIScript>("Hero").currentHP);
			Assert.Equal(1, record.myNumOfBeaten);
		}
	}

	[Fact]
	public void SwingAndDashEffectsFollowTheirStates() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			g.StartAt(0, "");
			// Steps up to 500 frames until the first footman spawns.
			for (int i = 0; i < 500 && Alive("Footman(Clone)").Length == 0; i++) Host.Frame();
			AIControlScript ai = Alive("Footman(Clone)")[0].GetComponent<AIControlScript>();
			g.Do("wait 0.04");
			// A new footman dashes in with its trail on, and the dash has ended within 3 s.
			Assert.True(ai.dashNow);
			Assert.True(Alive("Footman(Clone)")[0].GetComponentsInChildren<TrailRenderer>()[0].enabled);
			g.Do("wait 3");
			Assert.False(ai.dashNow);

			EffectControlScript effect = TestGame.Get<EffectControlScript>("Hero");
			// An attack puts the hero into Attacking with the swing effect on; both are back to
			// Idle and off 0.5 s later.
			g.Do("send AttackBtn OnClick", "wait 0.1");
			Assert.Equal(CharacterControlScript.State.Attacking, TestGame.Get<CharacterControlScript>("Hero")._followingState);
			Assert.True(effect.swingEffect);
			g.Do("wait 0.5");
			Assert.Equal(CharacterControlScript.State.Idle, TestGame.Get<CharacterControlScript>("Hero")._followingState);
			Assert.False(effect.swingEffect);

			// A monster within reach swings now and then, the effect on only while it does.
			EffectControlScript monsterEffect = ai.GetComponent<EffectControlScript>();
			for (int i = 0; i < 3000 && ai._aiState != AIControlScript.AIState.Attacking; i++) Host.Frame();
			Assert.True(monsterEffect.swingEffect);
			for (int i = 0; i < 3000 && ai._aiState == AIControlScript.AIState.Attacking; i++) Host.Frame();
			Assert.False(monsterEffect.swingEffect);
		}
	}

	[Fact]
	public void DeadMonstersDropCoinsAndItemsThatWorkWhenTheyTouchTheHero() {
		using (TestGame g = new TestGame()) {
			g.ToStagePlay();
			InstantItemPropertyScript items = TestGame.Get<InstantItemPropertyScript>("GameMaster");
			// Drop odds run from 0 to 10000. The first kill drops healing and cool-time potions
			// but no obstacle potion; the second kill drops only the obstacle potion.
			items.probOfHealingPotionInEachStage[0] = 10000;
			items.probOfDecreasingCoolTimePotionInEachStage[0] = 10000;
			items.probOfMakingObstaclesPotionInEachStage[0] = 0;
			Kill(g, "Footman(Clone)");
			g.Do("wait 0.1");
			Assert.Null(TestGame.Find("ObstaclePotion(Clone)"));
			items.probOfHealingPotionInEachStage[0] = 0;
			items.probOfDecreasingCoolTimePotionInEachStage[0] = 0;
			items.probOfMakingObstaclesPotionInEachStage[0] = 10000;
			Kill(g, "Footman(Clone)");
			Assert.Single(Host.SceneObjects(), go => go.name == "HealingPotion(Clone)");
			Assert.Single(Host.SceneObjects(), go => go.name == "ObstaclePotion(Clone)");
			GameObject[] coins = Host.SceneObjects().Where(go => go.name.StartsWith("Coin") && go.name.EndsWith("(Clone)")).ToArray();
			Assert.NotEmpty(coins);
			int gold = coins[0].GetComponent<CoinScript>().amountOfGold;
			g.Do("hit " + coins[0].name + " Hero", "wait 0.04");
			// A coin adds its amountOfGold both to the saved gold and to the stage's gold label.
			Assert.Equal(1500 + gold, GamerAssetScript.coins);
			Assert.Contains("StageGold: " + gold, g.Screen());

			// A hit takes the hero to 65, and the healing potion brings it to 90.
			g.Do("hit MonsterWeapon Hero", "hit HealingPotion(Clone) Hero", "wait 0.04");
			Assert.Equal(90f, TestGame.Get<HealthForNGUIScript>("Hero").currentHP);
			SkillRockWaveScript skill = TestGame.Get<SkillRockWaveScript>("Hero");
			// Only one rock wave exists after two presses, and it appears at x = 26.
			g.Do("send Skill01Button OnClick", "send Skill01Button OnClick");
			GameObject wave = Assert.Single(Host.SceneObjects(), go => go.name == "RockWave(Clone)");
			Assert.Equal(26f, wave.transform.position.x, 3);
			g.Do("hit CoolTimePotion(Clone) Hero");
			// The cool-time potion lowers the skill's rest time to about 15.
			Assert.Equal(15f, skill.restTime, 1);
			GameObject spearman = Alive("Spearman(Clone)")[0];
			g.Do("hit RockWave(Clone) Spearman(Clone)", "wait 0.04");
			Assert.Equal(0f, spearman.GetComponent<HealthForNGUIScript>().currentHP);
			// The wave kills the spearman and is destroyed on contact.
			Assert.False(wave);
			g.Do("hit ObstaclePotion(Clone) Hero", "wait 1.5");
			// The obstacle's life bar is at half after 1.5 s, and the obstacle is gone after 2 s
			// more.
			Assert.Equal(0.5f, TestGame.Get<UISlider>("ObstacleLifeBar").value, 1);
			g.Do("wait 2");
			Assert.Null(TestGame.Find("Obstacle(Clone)"));
		}
	}

	[Fact]
	public void MeteorWarnsFollowsTheHeroAndFalls() {
		using (TestGame g = new TestGame()) {
			g.ToStagePlay();
			g.Do("open Meteor", "wait 0.1");
			Assert.NotNull(TestGame.Find("MeteorWarning(Clone)"));
			// While warning, the meteor tracks the hero leftward past x = 25 with no vertical
			// speed. After 1.1 s more it falls faster than 10 units per second.
			g.Do("drag DirectionBar 0", "wait 1");
			Transform meteor = TestGame.Find("Meteor").transform;
			Assert.True(meteor.position.x < 25f);
			Assert.Equal(0f, TestGame.Get<Rigidbody>("Meteor").velocity.y);
			g.Do("wait 1.1");
			Assert.True(TestGame.Get<Rigidbody>("Meteor").velocity.y < -10f);
			// Hitting the terrain spawns the ground-hit effect, and the meteor is removed 1 s
			// later.
			g.Do("hit Meteor Terrain", "wait 0.04");
			Assert.NotNull(TestGame.Find("GroundHitEffect(Clone)"));
			g.Do("wait 1");
			Assert.Null(TestGame.Find("Meteor"));
		}
	}

	[Fact]
	public void HudShowsTimeGoldAndScore() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			// Gold already earned in the run (700) is shown as the stage's gold. Killing one
			// footman makes the stage score 10, and the timer is still under 10 s.
			EncryptedPlayerPrefs.SetInt("totalAmountOfGoldInThisGame", 700);
			g.StartAt(0);
			g.Do("hit HeroWeapon Footman(Clone)", "hit HeroWeapon Footman(Clone)", "wait 0.1");
			Assert.Matches("Time: 00:0[0-9]\\.[0-9]", g.Screen());
			Assert.Contains("StageGold: 700", g.Screen());
			Assert.Contains("StageScore: 10", g.Screen());
		}
	}

	[Fact]
	public void TeardownStripsMeshesMaterialsAndSounds() {
		using (TestGame g = new TestGame()) {
			g.ToStagePlay();
			GameObject footman = Alive("Footman(Clone)")[0];
			// Mesh, material and audio source are captured before the kill, to check that each one
			// is destroyed with the monster.
			GameObject body = footman.GetComponentsInChildren<MeshRenderer>()[0].gameObject;
			Material material = body.GetComponent<MeshRenderer>().material;
			Mesh mesh = body.GetComponent<MeshFilter>().mesh;
			AudioSource sound = body.GetComponent<AudioSource>();
			Kill(g, "Footman(Clone)");
			g.Do("wait 1");
			Assert.False(footman);
			Assert.False(material);
			Assert.False(mesh);
			Assert.False(sound);
		}
	}
}
