/*
 * Tests for the end of a stage: defeat, continue, clear rewards, star ranks and results. KillHero
 * and ClearStageOne drive a stage to a defeat or a clear with fixed sequences of hits. Each test
 * then reads the GUI text, InGameRecordScript fields and the saved prefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageEndTests {

	/// <summary>
	/// Counts the ShowLoading messages sent to the object it is attached to; the static count must
	/// be zeroed before use.
	/// </summary>
	class LoadingCounter : MonoBehaviour {
		public static int shown;
		void ShowLoading() { shown++; }
	}

	/// <summary>
	/// Three monster hits of 35 each take the hero from 100 to below 0. The 4.5 s wait lets the
	/// defeat GUI appear.
	/// </summary>
	static void KillHero(TestGame g) {
		g.Do("hit MonsterWeapon Hero", "hit MonsterWeapon Hero", "hit MonsterWeapon Hero", "wait 4.5");
	}

	/// <summary>
	/// Stage 1 has two footmen and then one spearman. Each takes two hero hits, and the 0.1 s waits
	/// let each death register before the next wave is hit.
	/// </summary>
	static void ClearStageOne(TestGame g) {
		g.Do("hit HeroWeapon Footman(Clone)", "hit HeroWeapon Footman(Clone)", "wait 0.1");
		g.Do("hit HeroWeapon Footman(Clone)", "hit HeroWeapon Footman(Clone)", "wait 0.1");
		g.Do("hit HeroWeapon Spearman(Clone)", "hit HeroWeapon Spearman(Clone)", "wait 0.1");
	}

	/// <summary>
	/// At Stage 1 continuing costs 300. Reviving takes the 300, restores HP to 100, returns the
	/// hero to Idle and hides the continue GUI.
	/// </summary>
	[Fact]
	public void DefeatOffersTheContinueOnceAndReviveTakesTheCostRestoresHPAndFiresTheShock() {
		using (TestGame g = new TestGame()) {
			g.ToStagePlay();
			KillHero(g);
			Assert.Contains("ContinueCost: -300", g.Screen());
			g.Do("send ReviveBtn OnClick");
			Assert.Equal(1200, GamerAssetScript.coins);
			Assert.Equal(100f, TestGame.Get<HealthForNGUIScript>("Hero").currentHP);
			Assert.Equal(CharacterControlScript.State.Idle, TestGame.Get<CharacterControlScript>("Hero")._followingState);
			Assert.False(TestGame.Find("ContinueGUI").activeSelf);
			// The resurrection shock kills the footman it touches and is then deactivated.
			g.Do("wait 0.1", "hit RessurectionShock Footman(Clone)");
			Assert.False(TestGame.Find("RessurectionShock").activeSelf);
			Assert.Single(Host.SceneObjects(), go => go.name == "Footman(Clone)" && go.GetComponent<HealthForNGUIScript>().currentHP <= 0);

			// The continue is offered only once per run. The second defeat goes straight to game
			// over and leaves the gold at 1,200.
			KillHero(g);
			Assert.DoesNotContain("ContinueCost", g.Screen());
			Assert.Contains("GameOverText: Defeated...", g.Screen());
			Assert.Equal(1200, GamerAssetScript.coins);
		}
	}

	/// <summary>
	/// On StageBG2 the client can die too, and its death offers the same continue as the hero's.
	/// Reviving restores the client to 100.
	/// </summary>
	[Fact]
	public void OnTheProtectingStageTheClientTakesHitsItsDeathEndsThePlayAndItsHPCountsInTheClear() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			g.StartAt(0, "wait 5", "StageBG2");
			HealthForNGUIScript hero = TestGame.Get<HealthForNGUIScript>("Hero"), client = TestGame.Get<HealthForNGUIScript>("Client");
			Assert.True(hero.gameObject.activeSelf && client.gameObject.activeSelf);
			g.Do("hit MonsterWeapon Client", "hit MonsterWeapon Client", "hit MonsterWeapon Client", "wait 4.5");
			Assert.Contains("ContinueCost: -300", g.Screen());
			g.Do("send ReviveBtn OnClick");
			Assert.Equal(100f, client.currentHP);

			// A probability of 10000 makes the first monster's death drop a healing potion.
			TestGame.Get<InstantItemPropertyScript>("GameMaster").probOfHealingPotionInEachStage[0] = 10000;
			g.Do("hit MonsterWeapon Client", "hit MonsterWeapon Hero");
			Assert.Contains("DamageLabel(Clone): -35", g.Screen());
			ClearStageOne(g);
			g.Do("hit HealingPotion(Clone) Hero", "wait 5");
			// After the potion and the clear, both the hero and the client end at 90 HP.
			Assert.Equal(90f, hero.currentHP);
			Assert.Equal(90f, client.currentHP);
			InGameRecordScript record = TestGame.Get<InGameRecordScript>("GameMaster");
			// Five hits were taken in total: three on the client before the revive and two
			// afterwards.
			Assert.Equal(5, record.myNumOfBeaten);
			// The clear score adds up to 100 for the hero's HP and up to 200 for the client's.
			Assert.Equal(record.percentScore * 10 + 90 + 180, record.scoreByClear);
			// The client's HP is saved for the next stage under "currentHPOfPrincess".
			Assert.Equal(90f, EncryptedPlayerPrefs.GetFloat("currentHPOfPrincess"));
		}
	}

	/// <summary>
	/// The client's HP after the Stage 1 clear (65) carries into Stage 2 on the same background.
	/// </summary>
	[Fact]
	public void AProtectingRunGoesOnToTheProtectingStageWithTheClientAtItsHPFromTheClear() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			g.StartAt(0, "wait 5", "StageBG2");
			g.Do("hit MonsterWeapon Client");
			ClearStageOne(g);
			g.Do("wait 14");
			Assert.Equal("StageBG2", Host.scene);
			Assert.Contains("LevelNumber: Stage 2", g.Screen());
			Assert.Equal(65f, TestGame.Get<HealthForNGUIScript>("Client").currentHP);
			// The empty return from Do shows that a footman exists to be hit, and no continue
			// prompt appears from that hit.
			Assert.Equal("", g.Do("hit HeroWeapon Footman(Clone)", "wait 2"));
			Assert.DoesNotContain("Continue?", g.Screen());
		}
	}

	/// <summary>
	/// The cost is 300 at level 0 and 600 at level 4. The continue is offered at exactly 600 gold
	/// and not at 599.
	/// </summary>
	[Fact]
	public void ContinueCostGrowsEveryThreeLevelsAndIsOnlyOfferedWhenGoldCoversIt() {
		using (TestGame g = new TestGame()) {
			EncryptedPlayerPrefs.SetInt("myFinalLevel", 4);
			g.ToMainPage();
			EncryptedPlayerPrefs.SetInt("totalAmountOfGold", 600);
			g.StartAt(4);
			KillHero(g);
			Assert.Contains("ContinueCost: -600", g.Screen());
			// Declining keeps the gold and saves the run's 3 hits and an HP of 0.
			g.Do("send DeclineBtn OnClick", "wait 2");
			Assert.Contains("GameOverText: Defeated...", g.Screen());
			Assert.Equal(600, GamerAssetScript.coins);
			Assert.Equal(3, EncryptedPlayerPrefs.GetInt("totalAmountOfHitsInThisGame"));
			Assert.Equal(0f, EncryptedPlayerPrefs.GetFloat("currentHP"));

			GameHost.Start(g.prefs);
			g.ToMainPage();
			EncryptedPlayerPrefs.SetInt("totalAmountOfGold", 599);
			g.StartAt(4);
			KillHero(g);
			Assert.DoesNotContain("ContinueCost", g.Screen());
			Assert.Contains("GameOverText: Defeated...", g.Screen());
		}
	}

	/// <summary>
	/// A full clear of Stage 1 earns three stars and a 500 gold bonus (1,500 to 2,000), raises
	/// currentLevel to 1 and counts one played stage.
	/// </summary>
	[Fact]
	public void ClearingShowsTheStarsSavesTheRewardsRaisesTheLevelAndLoadsTheNextWithItsCheckpointNotice() {
		using (TestGame g = new TestGame()) {
			g.ToStagePlay();
			ClearStageOne(g);
			// The clear GUI comes 3 s after the clear.
			g.Do("wait 5");
			Assert.Contains("ThreeStarsText: ***", g.Screen());
			Assert.Contains("BonusGold: + 500", g.Screen());
			Assert.Contains("ClearReward: 500", g.Screen());
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("currentLevel"));
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("numOfThreeStarsInThisGame"));
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("numOfPlayedStage"));
			Assert.Equal(2000, GamerAssetScript.coins);
			// 40 from the three monsters, 1,000 for a full percent score and 100 for the hero's HP.
			Assert.Equal(1140, EncryptedPlayerPrefs.GetInt("totalAmountOfScoreInThisGame"));
			Assert.Equal(1140, EncryptedPlayerPrefs.GetInt("bestScoreOfTotal"));
			LoadingCounter.shown = 0;
			// Attached after the clear so that the ShowLoading message sent before the next level
			// loads is counted; it arrives exactly once.
			TestGame.Find("ClearGUI").AddComponent<LoadingCounter>();
			g.Do("wait 2");
			Assert.Matches("NextLevelCountdown: To the next level in  [1-3] Seconds?\\.", g.Screen());
			g.Do("wait 6");
			Assert.Equal("StageBG1", Host.scene);
			Assert.Equal(1, LoadingCounter.shown);
			Assert.Contains("LevelNumber: Stage 2", g.Screen());
			Assert.Contains("CheckpointNotice: Stage 2  Checkpoint Unlocked!", g.Screen());
			// Reaching Stage 2 records it as the last level reached and stores the score at its
			// start for the checkpoint.
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("myFinalLevel"));
			Assert.Equal(1140, EncryptedPlayerPrefs.GetInt("highestScoreAtBeginOf1"));
		}
	}

	/// <summary>
	/// Forces a 74 s clear with four hits taken, then sets gameClear directly.
	/// </summary>
	[Fact]
	public void PercentScoreGivesTheStarsTheClearGoldAndTheClearScore() {
		using (TestGame g = new TestGame()) {
			g.ToStagePlay();
			g.Do("wait 2");
			InGameRecordScript record = TestGame.Get<InGameRecordScript>("GameMaster");
			record.myClearTime = 74f;
			for (int i = 0; i < 4; i++) g.Do("send GameMaster RecordNumOfBeaten");
			g.Do("wait 0.02");
			TestGame.Get<InGameProceduleScript>("GameMaster").gameClear = true;
			g.Do("wait 3.2");
			// Time 74 of 30..120 gives 0.51 of 40, 4 hits of 0..10 give 0.6 of 40, plus a base of 20.
			Assert.Equal(64, record.percentScore);
			// Clear gold is 5 per percent point (64 × 5 = 320). Clear score is 10 per point plus
			// 100 for the hero's full HP (640 + 100 = 740).
			Assert.Equal(320, record.goldByClear);
			Assert.Equal(740, record.scoreByClear);
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("numOfTwoStarsInThisGame"));

			GameObject clear = TestGame.Find("ClearGUI");
			// Checks each rank boundary: below 60 gives one star, 60 to 79 gives two, and 80 and
			// above gives three. All stars are hidden before each call so that only the newly
			// shown one remains.
			foreach (int percent in new int[] { 59, 60, 79, 80 }) {
				foreach (string star in new string[] { "OneStar", "TwoStars", "ThreeStars" }) TestGame.Find(star).SetActive(false);
				record.percentScore = percent;
				clear.SendMessage("DisplayRank");
				string shown = new string[] { "OneStar", "TwoStars", "ThreeStars" }.Single(star => TestGame.Find(star).activeSelf);
				Assert.Equal(percent < 60 ? "OneStar" : percent < 80 ? "TwoStars" : "ThreeStars", shown);
			}
		}
	}

	/// <summary>
	/// While signed in, a run with one footman kill (10 points) and a defeat shows its totals, a
	/// new-best badge and a leaderboard submission of 10. The OK button returns to Main.
	/// </summary>
	[Fact]
	public void ResultsShowTheRunTotalsTheBestScoreBadgeAndSubmitTheScoreWhenSignedIn() {
		using (TestGame g = new TestGame()) {
			g.ToStagePlay();
			GooglePlayConnection.state = GPConnectionState.STATE_CONNECTED;
			g.Do("hit HeroWeapon Footman(Clone)", "hit HeroWeapon Footman(Clone)", "wait 0.1");
			KillHero(g);
			g.Do("send DeclineBtn OnClick", "wait 2", "open ResultPanel", "wait 6");
			Assert.Contains("TotalKills: 1", g.Screen());
			Assert.Contains("TotalHits: 3", g.Screen());
			Assert.Contains("TotalScore: 10", g.Screen());
			Assert.Contains("BestScoreText: New best score!", g.Screen());
			Assert.Contains("score submitted: YOUR_LEADERBOARD_ID 10", g.Screen());
			g.Do("send ResultOkBtn ChooseBGRandomly", "wait 1");
			Assert.Equal("Main", Host.scene);

			// With the best score raised to 5,000, a run scoring 0 shows neither the badge nor a
			// submission.
			EncryptedPlayerPrefs.SetInt("bestScoreOfTotal", 5000);
			GameHost.Start(g.prefs);
			g.ToStagePlay();
			KillHero(g);
			g.Do("send DeclineBtn OnClick", "wait 2", "open ResultPanel", "wait 6");
			Assert.Contains("TotalScore: 0", g.Screen());
			Assert.DoesNotContain("BestScoreText", g.Screen());
			Assert.DoesNotContain("score submitted", g.Screen());
		}
	}
}
