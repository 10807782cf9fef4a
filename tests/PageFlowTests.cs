/*
 * Tests for scene flow: Logo, Notice, Main, the loading page, and the exit dialog. Each test steps
 * a TestGame in time with "wait" commands and checks Host.scene. The last test also runs the game
 * as a separate process fed commands on standard input.
 */
using System;
using UnityEngine;
using Xunit;

public class PageFlowTests {

	/// <summary>
	/// A full-charge notification scheduled before launch is cancelled while the Logo scene is up
	/// (at 2.4 s). At 2.6 s the Notice scene loads, unless doNotShowAgain is "true", in which case
	/// Main loads instead.
	/// </summary>
	[Fact]
	public void LogoCancelsTheFullChargeNotificationThenLoadsTheNoticeOrTheMainPage() {
		using (TestGame g = new TestGame()) {
			AndroidNotificationManager.ScheduleLocalNotification("Wandering Mercenary", "BBQ has charged fully! Come back and Play!", 60);
			g.Do("wait 2.4");
			Assert.Equal("Logo", Host.scene);
			Assert.Empty(AndroidNotificationManager.scheduled);
			g.Do("wait 0.2");
			Assert.Equal("Notice", Host.scene);

			EncryptedPlayerPrefs.SetString("doNotShowAgain", "true");
			GameHost.Start(g.prefs);
			g.Do("wait 2.6");
			Assert.Equal("Main", Host.scene);
		}
	}

	/// <summary>
	/// A timed Notice is still showing 7.5 s after start and gives way to Main within 0.2 s more,
	/// without writing doNotShowAgain. The ToMainPage route leaves doNotShowAgain set to "true".
	/// </summary>
	[Fact]
	public void NoticeLoadsTheMainPageAfterItsTimeOrAtOnceWhenSkipped() {
		using (TestGame g = new TestGame()) {
			g.Do("wait 2.6", "wait 4.9");
			Assert.Equal("Notice", Host.scene);
			g.Do("wait 0.2");
			Assert.Equal("Main", Host.scene);
			Assert.False(EncryptedPlayerPrefs.HasKey("doNotShowAgain"));

			GameHost.Start(g.prefs);
			g.ToMainPage();
			Assert.Equal("Main", Host.scene);
			Assert.Equal("true", EncryptedPlayerPrefs.GetString("doNotShowAgain"));
		}
	}

	[Fact]
	public void LoadingPageFillsItsBarWhileARandomStageLoads() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			g.Do("send StartBtn CheckGameCoin", "wait 0.8");
			Assert.Contains("LoadingText: Loading...", g.Screen());
			UISlider bar = TestGame.Get<UISlider>("LoadingBar");
			bool partlyFilled = false;
			// Steps one frame at a time, for at most 100 frames, while still in Main, recording
			// whether the bar was ever strictly between empty and full.
			for (int i = 0; i < 100 && Host.scene == "Main"; i++) {
				Host.Frame();
				if (Host.scene == "Main" && bar.gameObject.activeSelf) partlyFilled |= bar.foreground.localScale.x > 0f && bar.foreground.localScale.x < 1f;
			}
			Assert.True(partlyFilled);
			// The stage that loads is any member of Scenes.stages.
			Assert.Contains(Host.scene, Scenes.stages);
		}
	}

	/// <summary>
	/// Escape opens the exit menu, and answering NO closes it and stays in Main.
	/// </summary>
	[Fact]
	public void ExitDialogKeepsPlayingOnNoAndEndsTheProcessOnYes() {
		using (TestGame g = new TestGame()) {
			g.ToMainPage();
			g.Do("key Escape");
			Assert.Contains("dialog: Exit Menu", g.Screen());
			g.Do("answer NO", "wait 0.1");
			Assert.DoesNotContain("dialog:", g.Screen());
			Assert.Equal("Main", Host.scene);
		}
		// A new temp prefs file gives the child process a fresh save; the file is deleted at the
		// end.
		string prefs = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");
		System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("dotnet", "\"" + System.IO.Path.Combine(AppContext.BaseDirectory, "example.dll") + "\" --prefs \"" + prefs + "\"");
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(start)) {
			// Waits past the logo and skips the notice to reach Main, then answers YES to the exit
			// dialog. The trailing "screen" command should never be answered.
			p.StandardInput.WriteLine("wait 3");
			p.StandardInput.WriteLine("send Notice OnLoadLevelImmediately");
			p.StandardInput.WriteLine("wait 0.2");
			p.StandardInput.WriteLine("key Escape");
			p.StandardInput.WriteLine("answer YES");
			p.StandardInput.WriteLine("screen");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			Assert.True(p.WaitForExit(30000));
			// With no "scene:" line in the output and a non-zero exit code, the process is shown
			// to have ended at the YES answer, within 30 s.
			Assert.DoesNotContain("scene:", output);
			Assert.NotEqual(0, p.ExitCode);
		}
		System.IO.File.Delete(prefs);
	}
}
