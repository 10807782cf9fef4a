// A small working replacement for the EncryptedPlayerPrefs library: each value is kept in
// PlayerPrefs under its key with a checksum of key and value beside it. A value changed by hand
// in the prefs file no longer matches and reads as the default (0, 0 or "").
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs {
	static string CheckKey(string key) { return key + ".check"; }

	static string Checksum(string key, string value) {
		byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(key + "\u0001" + value));
		return Convert.ToHexString(hash, 0, 8);
	}

	static bool Valid(string key, string value) {
		return HasKey(key) && PlayerPrefs.GetString(CheckKey(key)) == Checksum(key, value);
	}

	public static bool HasKey(string key) {
		return key != null && PlayerPrefs.HasKey(key) && PlayerPrefs.HasKey(CheckKey(key));
	}

	public static void DeleteKey(string key) {
		PlayerPrefs.DeleteKey(key);
		PlayerPrefs.DeleteKey(CheckKey(key));
	}

	public static void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.SetString(CheckKey(key), Checksum(key, "i" + value));
	}

	public static void SetFloat(string key, float value) {
		PlayerPrefs.SetFloat(key, value);
		PlayerPrefs.SetString(CheckKey(key), Checksum(key, "f" + value.ToString("R")));
	}

	public static void SetString(string key, string value) {
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.SetString(CheckKey(key), Checksum(key, "s" + value));
	}

	public static int GetInt(string key) {
		int value = PlayerPrefs.GetInt(key);
		return Valid(key, "i" + value) ? value : 0;
	}

	public static float GetFloat(string key) {
		float value = PlayerPrefs.GetFloat(key);
		return Valid(key, "f" + value.ToString("R")) ? value : 0f;
	}

	public static string GetString(string key) {
		string value = PlayerPrefs.GetString(key);
		return Valid(key, "s" + value) ? value : "";
	}
}
