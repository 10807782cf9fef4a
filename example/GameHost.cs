// The host: registers the scene builders, starts the game at its logo, and turns each typed
// command into what the engine or the player would do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Holds no fields of its own. Everything it reads or changes lives in Host, PlayerPrefs and the
/// plugin singletons, so Start has to run before the first Execute.
/// </summary>
public static class GameHost {

	/// <summary>
	/// Puts the saves and every shared piece of state back to a starting value before it registers
	/// the scene builders, so a second call begins a fresh run. Load comes last so that the pages
	/// Logo's script names, Notice and Main, are already registered when it loads.
	/// </summary>
	public static void Start(string prefsPath) {
		PlayerPrefs.path = prefsPath;
		PlayerPrefs.Reload();
		Host.Reset();
		AndroidPopUp.open = null;
		AndroidNotificationManager.scheduled.Clear();
		SA_Singleton<GooglePlayManager>.instance.submittedScores.Clear();
		SA_Singleton<GooglePlayManager>.instance.resetLeaderboards.Clear();
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		Store.AnswerPaidForTest(false);
		// The game starts online. The offline and online commands switch this same value.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.Register("Logo", Scenes.Logo);
		Host.Register("Notice", Scenes.Notice);
		Host.Register("Main", Scenes.MainPage);
		// Every stage name shares the one Stage builder, which reads Host.scene to tell the stages
		// apart.
		foreach (string stage in Scenes.stages) Host.Register(stage, Scenes.Stage);
		Host.Load("Logo");
	}

	/// <summary>
	/// Returns the text to print, or an empty string when there is nothing to report. Because the
	/// words come from Split, a quoted name such as "UI Root (2D)" stays one word.
	/// </summary>
	public static string Execute(string line) {
		List<string> words = Split(line);
		// A blank or all-space line does nothing and prints nothing.
		if (words.Count == 0) return "";
		string command = words[0];
		// name is null when the command stands alone, as pause or screen do.
		string name = words.Count > 1 ? words[1] : null;
		switch (command) {
		case "wait":
			// Parsed with the invariant culture, so "0.5" reads the same under any machine locale.
			Host.Run(float.Parse(name, CultureInfo.InvariantCulture));
			return "";
		case "send":
			// The optional fourth word goes through Value. For example, "send X F 3" passes the
			// int 3, "0.5" passes a float and "yes" passes the string.
			return Touch(name, words[2], words.Count > 3 ? Value(words[3]) : null);
		case "open":
		case "close":
			// FindAny also sees inactive objects, so a closed panel can be opened again.
			GameObject panel = FindAny(name);
			if (panel == null) return "no object named " + name;
			panel.SetActive(command == "open");
			return "";
		case "hit":
			// As in Touch, pending starts run before the contact is made.
			Host.StartPending();
			GameObject target = Touchable(name), other = Touchable(words[2]);
			// The message names whichever lookup failed, and the first one when both failed.
			if (target == null || other == null) return "no active object named " + (target == null ? name : words[2]);
			Host.Contact(target, other);
			return "";
		case "drag":
		case "release":
			GameObject bar = GameObject.Find(name);
			// A drag on an object that has a UIDraggablePanel moves only its local x and keeps y
			// and z. For example, "drag StageDraggablePanel -200" puts its x at -200.
			if (command == "drag" && bar != null && bar.GetComponent<UIDraggablePanel>() != null) {
				Vector3 at = bar.transform.localPosition;
				bar.transform.localPosition = new Vector3(float.Parse(words[2], CultureInfo.InvariantCulture), at.y, at.z);
				return "";
			}
			// release never takes the draggable branch, so it needs a scroll bar even on a
			// draggable panel.
			if (bar == null || bar.GetComponent<UIScrollBar>() == null) return "no scroll bar named " + name;
			UIScrollBar scrollBar = bar.GetComponent<UIScrollBar>();
			// drag sets the bar's value. release calls onDragFinished only when one is hooked up,
			// and otherwise it is silent.
			if (command == "drag") scrollBar.value = float.Parse(words[2], CultureInfo.InvariantCulture);
			else if (scrollBar.onDragFinished != null) scrollBar.onDragFinished();
			return "";
		case "key":
			// The key must be spelled exactly as a KeyCode member, such as Escape. One frame then
			// runs after the press.
			Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), name));
			Host.Frame();
			return "";
		case "pause":
		case "resume":
			// Both commands share Host.Focus: resume passes true and pause passes false.
			Host.Focus(command == "resume");
			return "";
		case "answer":
			if (AndroidPopUp.open == null) return "no dialog is open";
			// A missing answer is checked as the empty string, so it fails and the reply lists the
			// valid names.
			if (!Enum.IsDefined(typeof(AndroidDialogResult), name ?? "")) return "answer one of " + string.Join(", ", Enum.GetNames(typeof(AndroidDialogResult)));
			AndroidPopUp.open.Answer(name);
			return "";
		case "offline":
		case "online":
			// Every command here other than online, which means offline, sets NotReachable.
			Application.internetReachability = command == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			return "";
		case "screen":
			return Screen();
		}
		return "unknown command: " + command;
	}

	// A touch on a button: the message goes to the active object of that name, unless its collider
	// is switched off. As in the engine, the pending Starts run before the frame's input.
	static string Touch(string name, string message, object value) {
		Host.StartPending();
		GameObject go = GameObject.Find(name);
		if (go == null) return "no active object named " + name;
		// A collider that is switched off blocks the touch, but an object with no collider at all
		// can still be touched.
		if (go.collider != null && !go.collider.enabled) return name + " can't be touched now";
		// With RequireReceiver, Unity reports an error when no component on the object handles the
		// message.
		go.SendMessage(message, value, SendMessageOptions.RequireReceiver);
		return "";
	}

	/// <summary>
	/// Tries int before float, so "10" becomes the int 10 and "10.5" the float 10.5. A word that
	/// parses as neither comes back as the string itself.
	/// </summary>
	static object Value(string word) {
		int i;
		float f;
		if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		return word;
	}

	// The first active object of that name whose collider is on.
	static GameObject Touchable(string name) {
		return Host.SceneObjects().Find(go => go.name == name && go.activeInHierarchy && (go.collider == null || go.collider.enabled));
	}

	public static GameObject FindAny(string name) {
		// Includes inactive objects. When names repeat, the first match in Host.SceneObjects order
		// wins.
		return Host.SceneObjects().Find(go => go.name == name);
	}

	public static string Screen() {
		StringBuilder screen = new StringBuilder("scene: " + Host.scene);
		foreach (GameObject go in Host.SceneObjects()) {
			UILabel label = go.GetComponent<UILabel>();
			// A label is listed only if the component is enabled, its object is active in the
			// hierarchy and its text is not empty.
			if (label != null && label.enabled && go.activeInHierarchy && label.text.Length > 0) {
				screen.Append("\n" + go.name + ": " + label.text);
			}
		}
		if (AndroidPopUp.open != null) screen.Append("\ndialog: " + AndroidPopUp.open.title + " - " + AndroidPopUp.open.message);
		// Each scheduled entry is an array: the first two items are printed as a pair and the
		// third as the seconds.
		foreach (string[] n in AndroidNotificationManager.scheduled) screen.Append("\nnotification: " + n[0] + " - " + n[1] + " in " + n[2] + " s");
		foreach (string url in Application.openedURLs) screen.Append("\nopened: " + url);
		foreach (string score in SA_Singleton<GooglePlayManager>.instance.submittedScores) screen.Append("\nscore submitted: " + score);
		foreach (string board in SA_Singleton<GooglePlayManager>.instance.resetLeaderboards) screen.Append("\nleaderboard reset: " + board);
		return screen.ToString();
	}

	/// <summary>
	/// Splits on spaces that are outside double quotes, and drops the quote marks. The space added
	/// to the end flushes the last word, and runs of spaces never give empty words. For example,
	/// open "UI Root (2D)" becomes [open, UI Root (2D)].
	/// </summary>
	static List<string> Split(string line) {
		List<string> words = new List<string>();
		StringBuilder word = new StringBuilder();
		bool quoted = false;
		foreach (char c in line.Trim() + " ") {
			if (c == '"') quoted = !quoted;
			else if (c == ' ' && !quoted) {
				if (word.Length > 0) words.Add(word.ToString());
				word.Clear();
			}
			else word.Append(c);
		}
		return words;
	}
}
