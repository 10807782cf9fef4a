// Helpers for the tests: a fresh run of the game on its own prefs file, driven through the same
// host calls as the example's commands.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TestGame : IDisposable {
	public readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");

	// What the engine logs as errors, such as an exception that stops a coroutine.
	readonly StringWriter errors = new StringWriter();

	public TestGame() {
		Console.SetError(errors);
		GameHost.Start(prefs);
	}

	public string Do(params string[] commands) {
		string answer = "";
		foreach (string c in commands) answer += GameHost.Execute(c);
		return answer;
	}

	public string Screen() { return GameHost.Screen(); }

	public static GameObject Find(string name) { return GameHost.FindAny(name); }

	public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	public static object Field(object target, string field) {
		return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}

	// From the logo through the notice to the main page.
	public void ToMainPage() { Do("wait 3", "send Notice OnLoadLevelImmediately", "wait 0.2"); }

	// From the main page's start button to the first stage's play.
	public void ToStagePlay() {
		ToMainPage();
		StartAt(0);
	}

	// The start touch with the stage card of that level centred, then the wait to its play; the
	// loading page picks that stage scene.
	public void StartAt(int level, string wait = "wait 5", string stage = "StageBG1") {
		Get<LoadingPageScript>("LoadingScreen").listOfBG = new string[] { stage };
		Do("drag StageDraggablePanel " + (-200 * level), "send StartBtn CheckGameCoin", wait);
	}

	public void Dispose() {
		Host.Reset();
		File.Delete(prefs);
		Assert.Equal("", errors.ToString());
	}
}
