/*
 * Tests for the main page: first-launch seeding, BBQ regeneration, start, shops, missions, rate
 * pop-up and panels. Each test builds a TestGame, drives it with text commands through Do and
 * reads the displayed labels through Screen. It also reads and writes EncryptedPlayerPrefs
 * directly to set up or check saved state. GameHost.Start(g.prefs) restarts the game on the same
 * saved prefs, which is how the tests check that a value survives a relaunch.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class MainPageTests {

	/// <summary>
	/// Stores the regeneration timestamp as six separate int prefs, one per field from year to
	/// second, so a test can place the last regeneration any number of minutes in the past; callers
	/// pass UTC times.
	/// </summary>
	static void SaveRegenTime(DateTime t) {
		EncryptedPlayerPrefs.SetInt("latestRegenYear", t.Year);
		EncryptedPlayerPrefs.SetInt("latestRegenMonth", t.Month);
		EncryptedPlayerPrefs.SetInt("latestRegenDay", t.Day);
		EncryptedPlayerPrefs.SetInt("latestRegenHour", t.Hour);
		EncryptedPlayerPrefs.SetInt("latestRegenMinute", t.Minute);
		EncryptedPlayerPrefs.SetInt("latestRegenSecond", t.Second);
	}

	/// <summary>
	/// A fresh save starts with 1,500 gold and 7 BBQ. On relaunch the gold set to 40 is kept rather
	/// than re-seeded, while the per-run score and the "continued" flag are cleared on every visit.
	/// </summary>
	[Fact]
	public void FirstLaunchSeedsGoldAndBBQOnceAndEveryVisitResetsTheRunCounters() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			Assert.Contains("Gold: 1,500", g.Screen());
			Assert.Contains("NumOfBBQ: x7", g.Screen());
			EncryptedPlayerPrefs.SetInt("totalAmountOfGold", 40);
			EncryptedPlayerPrefs.SetInt("totalAmountOfScoreInThisGame", 99);
			EncryptedPlayerPrefs.SetString("continued", "true");

			GameHost.Start(g.prefs);
			g.ToMainPage();
			Assert.Contains("Gold: 40", g.Screen());
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("totalAmountOfScoreInThisGame"));
			Assert.Equal("false", EncryptedPlayerPrefs.GetString("continued"));
		}
	}

	/// <summary>
	/// With 2 BBQ saved 32 minutes ago the count becomes 4. Pausing schedules the full-charge
	/// notification and resuming empties the schedule again. At 6 BBQ, 16 minutes add one more,
	/// giving 7, which displays as Max.
	/// </summary>
	[Fact]
	public void BBQRegeneratesAcrossARestartAndPausingSchedulesTheFullChargeNotification() {
		using (TestGame g = new TestGame()) {
			EncryptedPlayerPrefs.SetString("haveBeenPlayed", "true");
			EncryptedPlayerPrefs.SetInt("currentNumOfBBQ", 2);
			SaveRegenTime(DateTime.UtcNow.AddMinutes(-32));
			g.ToMainPage();
			// Two whole intervals of 15 minutes have passed: two more, 13 minutes to the next.
			Assert.Equal(4, GamerAssetScript.bbqs);
			Assert.Contains("NumOfBBQ: x4", g.Screen());
			Assert.Matches("TimeToNextBBQ: 1[23]:[0-5][0-9]", g.Screen());

			// The notification line only appears while paused; the resume step checks that it is
			// taken off the schedule.
			g.Do("pause");
			Assert.Contains("notification: Wandering Mercenary! - BBQ has charged fully! Come back and Play!", g.Screen());
			g.Do("resume");
			Assert.Empty(AndroidNotificationManager.scheduled);

			GamerAssetScript.SetBBQs(6);
			SaveRegenTime(DateTime.UtcNow.AddMinutes(-16));
			GameHost.Start(g.prefs);
			g.ToMainPage();
			Assert.Equal(7, GamerAssetScript.bbqs);
			Assert.Contains("TimeToNextBBQ: Max", g.Screen());
		}
	}

	/// <summary>
	/// The first press of Start spends one BBQ (7 to 6) and locks both the Start and Exit buttons,
	/// so a second press is refused.
	/// </summary>
	[Fact]
	public void StartSpendsABBQAndWithoutOneShowsTheOutOfBBQNotice() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			g.Do("send StartBtn CheckGameCoin");
			Assert.Equal(6, GamerAssetScript.bbqs);
			Assert.Equal("StartBtn can't be touched now", g.Do("send StartBtn CheckGameCoin"));
			Assert.False(TestGame.Find("ExitBtn").collider.enabled);
			Assert.Equal(6, GamerAssetScript.bbqs);

			GamerAssetScript.SetBBQs(0);
			// The timestamp is now, so no BBQ regenerates and the count stays at 0 for the
			// out-of-BBQ path.
			SaveRegenTime(DateTime.UtcNow);
			GameHost.Start(g.prefs);
			g.ToMainPage();
			g.Do("send StartBtn CheckGameCoin", "wait 1");
			Assert.Contains("NoticeOfOutOfBBQText: Out of BBQ!", g.Screen());
			// After the one-second wait the notice has finished scaling up to 1, and the scene has
			// not changed to a stage.
			Assert.Equal(1f, TestGame.Find("NoticeOfOutOfBBQMain").transform.localScale.x);
			Assert.Equal("Main", Host.scene);
			g.Do("send NoticeOfOutOfBBQOk OnClick");
			Assert.False(TestGame.Find("NoticeOfOutOfBBQ").activeSelf);
		}
	}

	/// <summary>
	/// The Stage 1 hit takes HP from 100 to 65, which shows a run started from the saved state gets
	/// full HP even though currentHP was saved as 0.
	/// </summary>
	[Fact]
	public void StartPlaysTheCentredCardsCheckpointAtFullHPUpToTheLastLevelReached() {
		using (TestGame g = new TestGame()) {
			// As after a defeat at Stage 2: its HP saved at 0, the score at its beginning kept.
			EncryptedPlayerPrefs.SetInt("myFinalLevel", 1);
			EncryptedPlayerPrefs.SetInt("currentLevel", 1);
			EncryptedPlayerPrefs.SetFloat("currentHP", 0f);
			EncryptedPlayerPrefs.SetInt("highestScoreAtBeginOf1", 1140);
			g.ToStagePlay();
			Assert.Contains("LevelNumber: Stage 1", g.Screen());
			g.Do("hit MonsterWeapon Hero");
			Assert.Equal(65f, TestGame.Get<HealthForNGUIScript>("Hero").currentHP);

			// The third card is past the last level reached, so it plays Stage 2.
			GameHost.Start(g.prefs);
			g.ToMainPage();
			// Card index 2 is past myFinalLevel 1, so the run starts at level 1 (Stage 2) and
			// takes its starting score from highestScoreAtBeginOf1.
			g.StartAt(2);
			Assert.Contains("LevelNumber: Stage 2", g.Screen());
			Assert.Contains("StageScore: 1,140", g.Screen());
			Assert.Equal(100f, TestGame.Get<HealthForNGUIScript>("Hero").currentHP);
		}
	}

	/// <summary>
	/// Weapon 2 stays locked until Stage 3 and its button is inactive, so sending it a click fails
	/// with the "no active object" message.
	/// </summary>
	[Fact]
	public void EquipmentShopLocksBuysAndEquipsOnePerKind() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			g.Do("open EquipmentShop", "wait 0.1");
			Assert.Contains("Weapon2UnlockAt: Stage 3", g.Screen());
			Assert.Equal("no active object named Weapon2Btn", g.Do("send Weapon2Btn OnClick"));

			EncryptedPlayerPrefs.SetInt("totalAmountOfGold", 100);
			// 100 gold is not enough, so the purchase is refused, the gold is untouched and the
			// purchase state is not written.
			g.Do("send Weapon1Btn OnClick", "wait 0.5");
			Assert.Equal(100, GamerAssetScript.coins);
			Assert.Contains("NoticeOfLackOfGoldText: Not enough gold.", g.Screen());
			Assert.NotEqual("purchased", EncryptedPlayerPrefs.GetString("Weapon001PurchaseState"));

			EncryptedPlayerPrefs.SetInt("totalAmountOfGold", 1500);
			// The lack-of-gold notice has to be dismissed before the second purchase attempt; this
			// time 1,500 drops to 1,000, so Weapon 1 costs 500.
			g.Do("send NoticeOfLackOfGoldOk OnClick", "send Weapon1Btn OnClick", "wait 0.1");
			Assert.Equal(1000, GamerAssetScript.coins);
			Assert.Equal("purchased", EncryptedPlayerPrefs.GetString("Weapon001PurchaseState"));
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("Weapon"));
			Assert.Contains("Weapon1Equipped: Equipped", g.Screen());
			Assert.DoesNotContain("Weapon0Equipped", g.Screen());
			// The purchase also raises the mission badge to 1.
			Assert.Contains("MissionBadgeCount: 1", g.Screen());
			// Switching to the shield tab hides the weapon labels and shows that Shield 1 unlocks
			// at Stage 2.
			g.Do("send ShieldTab OnClick", "wait 0.1");
			Assert.Contains("Shield1UnlockAt: Stage 2", g.Screen());
			Assert.DoesNotContain("Weapon1Equipped", g.Screen());

			// After a relaunch the equipped weapon is read back from prefs, both in the shop and
			// on the hero's model in a stage.
			GameHost.Start(g.prefs);
			g.ToMainPage();
			g.Do("open EquipmentShop", "wait 0.1");
			Assert.Equal(1, TestGame.Get<EquipmentManagerScript>("WeaponManager").numOfEquipedEquipment);
			Assert.Contains("Weapon1Equipped: Equipped", g.Screen());
			g.ToStagePlay();
			Assert.True(TestGame.Find("HeroWeapon1").activeSelf);
			Assert.False(TestGame.Find("HeroWeapon0").activeSelf);
		}
	}

	/// <summary>
	/// myFinalLevel 1 unlocks Shield 1 (its button exists and has no unlock label) while Weapon 2
	/// is still locked. Marking the notice as seen removes it, and that persists across a relaunch.
	/// </summary>
	[Fact]
	public void UnlockNoticeShowsUntilSeen() {
		using (TestGame g = new TestGame()) {
			EncryptedPlayerPrefs.SetInt("myFinalLevel", 1);
			g.ToMainPage();
			Assert.Contains("NewEquipment: New equipment unlocked!", g.Screen());
			g.Do("open EquipmentShop", "wait 0.1", "send ShieldTab OnClick");
			Assert.NotNull(GameObject.Find("Shield1Btn"));
			Assert.DoesNotContain("Shield1UnlockAt", g.Screen());
			Assert.True(TestGame.Find("Weapon2Locked").activeSelf);
			g.Do("send EquipmentUnlockNotifier OnMakeUnlockNOtificationSeen");
			Assert.DoesNotContain("NewEquipment", g.Screen());
			GameHost.Start(g.prefs);
			g.ToMainPage();
			Assert.DoesNotContain("NewEquipment", g.Screen());
		}
	}

	/// <summary>
	/// The first weapon upgrade costs 300 (1,500 to 1,200), stores level 1 in "0000Level", saves a
	/// 10% bonus and shows the level-up effect.
	/// </summary>
	[Fact]
	public void UpgradeSlotTakesGoldSavesTheBonusAndStopsAtTheTop() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			g.Do("open PanelOfItemShop", "wait 0.1");
			Assert.Contains("UpgradeWeaponExplanation: Attack +0% > +10%", g.Screen());
			g.Do("send UpgradeWeaponBtn OnClick");
			Assert.Equal(1200, GamerAssetScript.coins);
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("0000Level"));
			Assert.Equal(10f, EncryptedPlayerPrefs.GetFloat("currentWeaponBonus"));
			Assert.Contains("UpgradeWeaponExplanation: Attack +10% > +20%", g.Screen());
			Assert.True(TestGame.Find("LevelUpEffect").activeSelf);
			Assert.Contains("MissionBadgeCount: 1", g.Screen());

			EncryptedPlayerPrefs.SetInt("totalAmountOfGold", 1500);
			// From a reset 1,500 gold, two more upgrades spend exactly 1,500 and reach level 3,
			// which is the top. After that the button is locked and the level stays at 3.
			g.Do("send UpgradeWeaponBtn OnClick", "send UpgradeWeaponBtn OnClick");
			Assert.Equal(0, GamerAssetScript.coins);
			Assert.Contains("UpgradeWeaponExplanation: Fully Upgraded.", g.Screen());
			Assert.Equal("UpgradeWeaponBtn can't be touched now", g.Do("send UpgradeWeaponBtn OnClick"));
			Assert.Equal(3, EncryptedPlayerPrefs.GetInt("0000Level"));

			// The HP upgrade is tried with 0 gold left, so the lack-of-gold notice appears and
			// "0001Level" remains 0.
			g.Do("send UpgradeHPBtn OnClick", "wait 0.5");
			Assert.Contains("NoticeOfLackOfGoldText", g.Screen());
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("0001Level"));
		}
	}

	/// <summary>
	/// The item shop opens with the sword selected. Selecting the armor shows its effect going from
	/// 20% to 18% and a cost of 200.
	/// </summary>
	[Fact]
	public void ItemShopSelectsAnItemAndRaisesItsLevelUpToTheTop() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			g.Do("open ItemShopPanel", "wait 0.1");
			Assert.Contains("ItemName: Sword", g.Screen());
			g.Do("send ItemArmor OnClick", "wait 0.1");
			Assert.Contains("ItemName: Armor", g.Screen());
			Assert.Contains("ItemEffect: 20 % -> 18%", g.Screen());
			Assert.Contains("ItemCost: 200", g.Screen());

			g.Do("send ItemPurchaseBtn OnClick", "wait 0.1");
			// One armor purchase takes 200 gold and stores level 1 and the 18% effect. The second
			// purchase reaches level 2, the top, so the cost reads "-" and the button locks.
			Assert.Equal(1300, GamerAssetScript.coins);
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("0011Level"));
			Assert.Equal(18f, EncryptedPlayerPrefs.GetFloat("currentArmorEffect"));
			g.Do("send ItemPurchaseBtn OnClick", "wait 0.1");
			Assert.Contains("ItemCost: -", g.Screen());
			Assert.Contains("ItemPurchaseBtnText: Max Level", g.Screen());
			Assert.Equal("ItemPurchaseBtn can't be touched now", g.Do("send ItemPurchaseBtn OnClick"));
			Assert.Equal(2, EncryptedPlayerPrefs.GetInt("0011Level"));

			// A potion counts its quantity, and its top is the same rule.
			g.Do("send Options ShowMeTheMoney", "send ItemPotion OnClick", "wait 0.1");
			for (int i = 0; i < 4; i++) g.Do("send ItemPurchaseBtn OnClick", "wait 0.1");
			Assert.Equal(4, EncryptedPlayerPrefs.GetInt("12Quantity"));
			Assert.Contains("ItemPurchaseBtnText: Max Quantity", g.Screen());
			Assert.Equal("ItemPurchaseBtn can't be touched now", g.Do("send ItemPurchaseBtn OnClick"));
		}
	}

	/// <summary>
	/// myFinalLevel 1 and 5 orc kills make two missions collectable, so the badge shows 2.
	/// </summary>
	[Fact]
	public void CollectingAMissionAddsItsRewardOnceAndLowersTheBadge() {
		using (TestGame g = new TestGame()) {
			EncryptedPlayerPrefs.SetInt("myFinalLevel", 1);
			EncryptedPlayerPrefs.SetInt("orcKillCount", 5);
			g.ToMainPage();
			Assert.Contains("MissionBadgeCount: 2", g.Screen());
			g.Do("open MissionPanel", "wait 0.1");
			Assert.Contains("Mission2Status: 0/1,000", g.Screen());

			// Collecting both missions adds 500 gold in total (1,500 to 2,000) and 2 BBQ (7 to 9),
			// and clears the badge. Collecting Mission 0 again is refused and the gold stays at
			// 2,000.
			g.Do("send Mission0Get OnClick", "send Mission1Get OnClick");
			Assert.Equal(2000, GamerAssetScript.coins);
			Assert.Equal(9, GamerAssetScript.bbqs);
			Assert.Contains("AddedGold: +500", g.Screen());
			Assert.Contains("AddedBBQ: +2", g.Screen());
			Assert.Contains("Mission0GetText: Cleared!", g.Screen());
			Assert.DoesNotContain("MissionBadgeCount", g.Screen());
			Assert.Equal("Mission0Get can't be touched now", g.Do("send Mission0Get OnClick"));
			Assert.Equal(2000, GamerAssetScript.coins);
		}
	}

	/// <summary>
	/// Prices are shown without a "Connecting" label. An unpaid purchase of item 02 adds nothing;
	/// once Store is told to answer as paid, the same purchase adds 75,000 gold.
	/// </summary>
	[Fact]
	public void CoinShopShowsThePricesAndOnlyAPaidPurchaseAddsCoins() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			g.Do("open CoinShop", "wait 0.1");
			Assert.Contains("CoinPrice01: $0.99", g.Screen());
			Assert.Contains("CoinPrice04: $19.99", g.Screen());
			Assert.DoesNotContain("Connecting", g.Screen());

			g.Do("send CoinShop AddCoinForItem02");
			Assert.Equal(1500, GamerAssetScript.coins);
			Store.AnswerPaidForTest(true);
			g.Do("send CoinShop AddCoinForItem02");
			Assert.Equal(76500, GamerAssetScript.coins);

			g.Do("send CoinShop OnCloseIt");
			Assert.False(TestGame.Find("CoinShop").activeSelf);
		}
	}

	/// <summary>
	/// On a fresh save, where no stage has been played, no pop-up opens. After one played stage the
	/// rate pop-up opens.
	/// </summary>
	[Fact]
	public void RatePopUpOpensAfterAPlayedStageAndItsAnswerIsKept() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			Assert.Null(AndroidPopUp.open);

			EncryptedPlayerPrefs.SetInt("numOfPlayedStage", 1);
			GameHost.Start(g.prefs);
			g.ToMainPage();
			Assert.IsType<AndroidRateUsPopUp>(AndroidPopUp.open);
			// Answering REMIND saves that state and a reminder day two days ahead, stored as the
			// day of the month only.
			g.Do("answer REMIND");
			Assert.Equal("REMIND", EncryptedPlayerPrefs.GetString("ratingState"));
			Assert.Equal(DateTime.UtcNow.AddDays(2).Day, EncryptedPlayerPrefs.GetInt("dayToRemind"));

			// On the next launch the reminder day has not arrived, so no pop-up opens.
			GameHost.Start(g.prefs);
			g.ToMainPage();
			Assert.Null(AndroidPopUp.open);

			EncryptedPlayerPrefs.SetString("ratingState", "");
			GameHost.Start(g.prefs);
			// Reachability is set after the restart and before the main page loads, so the empty
			// rating state is checked while offline; no pop-up opens.
			Application.internetReachability = NetworkReachability.NotReachable;
			g.ToMainPage();
			Assert.Null(AndroidPopUp.open);
		}
	}

	/// <summary>
	/// Serves one page on a random local port from 40000 to 59999 on a background thread.
	/// GetHtmlFromUri returns the first 80 characters of the page; the served page is longer than
	/// that.
	/// </summary>
	[Fact]
	public void GetHtmlFromUriReadsTheHeadOfAPageOrGivesEmptyOnFailure() {
		HttpListener server = new HttpListener();
		int port = 40000 + new System.Random().Next(20000);
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		Thread serve = new Thread(() => {
			HttpListenerContext c = server.GetContext();
			byte[] page = Encoding.UTF8.GetBytes("<html><head><title>up</title></head><body>" + new string('x', 200) + "</body></html>");
			c.Response.OutputStream.Write(page, 0, page.Length);
			c.Response.Close();
		});
		serve.Start();
		RateThisAppScript rate = new GameObject("Rate").AddComponent<RateThisAppScript>();
		string head = rate.GetHtmlFromUri("http://127.0.0.1:" + port + "/");
		// Joining the thread before Stop makes sure the single response has been written first.
		serve.Join();
		server.Stop();
		Assert.StartsWith("<html><head><title>up</title></head>", head);
		Assert.Equal(80, head.Length);
		// Once the listener has stopped, the request fails and the method returns an empty string.
		Assert.Equal("", rate.GetHtmlFromUri("http://127.0.0.1:" + port + "/"));
		// No TestGame wraps this test, so the host is reset by hand.
		Host.Reset();
	}

	/// <summary>
	/// The Facebook link opens the page URL, ShowMeTheMoney sets gold to 999,999,999,
	/// ResetLeaderboard resets the placeholder leaderboard ID, and ResetData removes the saved
	/// prefs, leaving 0 gold.
	/// </summary>
	[Fact]
	public void FacebookLinkResetAndCheatButtons() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			g.Do("send FBLinkBtn LinkToFBPage");
			Assert.Contains("opened: https://www.facebook.com/examplegamepage", g.Screen());
			g.Do("send Options ShowMeTheMoney");
			Assert.Equal(999999999, GamerAssetScript.coins);
			g.Do("send Options ResetLeaderboard");
			Assert.Contains("YOUR_LEADERBOARD_ID", SA_Singleton<GooglePlayManager>.instance.resetLeaderboards);
			g.Do("send Options ResetData");
			Assert.False(EncryptedPlayerPrefs.HasKey("haveBeenPlayed"));
			Assert.Equal(0, GamerAssetScript.coins);
		}
	}

	/// <summary>
	/// The best score is shown with thousands grouping, and the credits list fades in to alpha 1
	/// within 0.3 s.
	/// </summary>
	[Fact]
	public void PanelsShowTheBestScoreResetTheirScrollAndGrowTheCentredCard() {
		using (TestGame g = new TestGame()) {
			EncryptedPlayerPrefs.SetInt("bestScoreOfTotal", 1234);
			g.ToMainPage();
			Assert.Contains("BestScore: 1,234", g.Screen());

			g.Do("open Credits", "wait 0.3");
			Assert.Contains("CreditsText: Thanks for playing!", g.Screen());
			Assert.Equal(1f, TestGame.Get<UIPanel>("CreditsList").alpha);

			g.Do("open MissionPanel", "wait 0.1");
			TestGame.Find("MissionList").transform.localPosition = new Vector3(0f, 300f, 0f);
			// Closing and reopening the mission panel resets its list from the scrolled 300 back
			// to the origin.
			g.Do("close MissionPanel", "open MissionPanel");
			Assert.Equal(Vector3.zero, TestGame.Find("MissionList").transform.localPosition);

			g.Do("wait 0.5");
			// The centred card is scaled to 1.1 and the others to 1. Dragging by -200 centres the
			// second card, which then takes the 1.1 scale.
			Assert.Equal(1.1f, TestGame.Find("StageCard1").transform.localScale.x, 2);
			Assert.Equal(1f, TestGame.Find("StageCard2").transform.localScale.x, 2);
			g.Do("drag StageDraggablePanel -200", "wait 1");
			Assert.Equal(1f, TestGame.Find("StageCard1").transform.localScale.x, 2);
			Assert.Equal(1.1f, TestGame.Find("StageCard2").transform.localScale.x, 2);
		}
	}
}
