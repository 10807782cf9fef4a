// Plain stand-ins for the Android plug-in that the scripts call (dialogs, the rate popup, the
// native rating page and local notifications) and for the Google Play sign-in service. A dialog
// stays open until the host answers it; notifications and scores are only recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent {
	public object dispatcher;
	public object data;
	public string name;
}

public delegate void DataEventHandlerFunction(CEvent e);

public class EventDispatcher {
	readonly Dictionary<string, List<DataEventHandlerFunction>> listeners = new Dictionary<string, List<DataEventHandlerFunction>>();

	public void addEventListener(string eventName, DataEventHandlerFunction handler) {
		if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<DataEventHandlerFunction>();
		listeners[eventName].Add(handler);
	}

	public void removeEventListener(string eventName, DataEventHandlerFunction handler) {
		if (listeners.ContainsKey(eventName)) listeners[eventName].Remove(handler);
	}

	public void dispatch(string eventName, object data) {
		if (!listeners.ContainsKey(eventName)) return;
		CEvent e = new CEvent();
		e.dispatcher = this;
		e.data = data;
		e.name = eventName;
		foreach (DataEventHandlerFunction handler in listeners[eventName].ToArray()) handler(e);
	}
}

public enum AndroidDialogResult { YES, NO, RATED, REMIND, DECLINE }

// The dialog or popup on the device's screen, until the host answers it.
public abstract class AndroidPopUp : EventDispatcher {
	public static AndroidPopUp open;
	public string title;
	public string message;

	public void Answer(string answer) {
		open = null;
		dispatch("complete", Result(answer));
	}

	protected abstract object Result(string answer);
}

public class AndroidDialog : AndroidPopUp {
	public static AndroidDialog Create(string title, string message, string yes, string no) {
		AndroidDialog d = new AndroidDialog();
		d.title = title;
		d.message = message;
		open = d;
		return d;
	}

	protected override object Result(string answer) { return (int)Enum.Parse(typeof(AndroidDialogResult), answer); }
}

public class AndroidRateUsPopUp : AndroidPopUp {
	public static AndroidRateUsPopUp Create(string title, string message, string url, string yes, string later, string no) {
		AndroidRateUsPopUp p = new AndroidRateUsPopUp();
		p.title = title;
		p.message = message;
		p.url = url;
		open = p;
		return p;
	}

	string url;

	// Rating opens the address it was given, as the plug-in does.
	protected override object Result(string answer) {
		if (answer == "RATED") Application.OpenURL(url);
		return answer;
	}
}

public static class AndroidNativeUtility {
	public static void OpenAppRatingPage(string url) { Application.OpenURL(url); }
}

// Keeps each scheduled notification until it is cancelled.
public static class AndroidNotificationManager {
	public static readonly List<string[]> scheduled = new List<string[]>();

	public static void ScheduleLocalNotification(string title, string message, int seconds) {
		scheduled.Add(new string[] { title, message, seconds.ToString() });
	}

	public static void CanselLocalNotification(string title, string message) {
		scheduled.RemoveAll(n => n[0] == title && n[1] == message);
	}
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

// Disconnected unless the host or a test signs in.
public static class GooglePlayConnection {
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
}

public abstract class SA_Singleton<T> where T : new() {
	static T _instance;
	public static T instance { get { if (_instance == null) _instance = new T(); return _instance; } }
}

// Records the submitted scores and the leaderboard resets.
public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	public readonly List<string> submittedScores = new List<string>();
	public readonly List<string> resetLeaderboards = new List<string>();

	public void submitScoreById(string leaderboardId, int score) { submittedScores.Add(leaderboardId + " " + score); }
	public void resetLeaderBoard(string leaderboardId) { resetLeaderboards.Add(leaderboardId); }
}
