// Stand-in for the Unity engine's services (Time, Input, Application, PlayerPrefs, Debug,
// Resources, Physics) and its components that only hold data here (bodies, colliders, renderers,
// audio, particles): no rendering, no sound and no collision detection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime { get { return Host.step * timeScale; } }
	}

	public enum KeyCode {
		None, Escape, Space, Return, Backspace,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input {
		internal static KeyCode? pressed;

		// The key is down for the one frame after the host presses it.
		public static void Press(KeyCode key) { pressed = key; }
		public static bool GetKeyDown(KeyCode key) { return pressed == key; }
	}

	public enum SystemLanguage { English, Korean }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
		public static readonly List<string> openedURLs = new List<string>();

		// The device's browser: the address is recorded.
		public static void OpenURL(string url) { openedURLs.Add(url); }

		public static void LoadLevel(string name) {
			Host.LoadAsync(name).progress = 0.9f;
		}

		public static AsyncOperation LoadLevelAsync(string name) { return Host.LoadAsync(name); }
	}

	public static class Resources {
		public static AsyncOperation UnloadUnusedAssets() {
			AsyncOperation done = new AsyncOperation();
			done.progress = 1f;
			done.isDone = true;
			return done;
		}
	}

	public static class Debug {
		public static void Log(object message) { }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
	}

	// Kept in a file, so that the next run sees what this one saved.
	public static class PlayerPrefs {
		public static string path = "prefs.json";
		static Dictionary<string, JsonElement> _values;

		static Dictionary<string, JsonElement> values {
			get {
				if (_values == null) {
					_values = File.Exists(path)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
						: new Dictionary<string, JsonElement>();
				}
				return _values;
			}
		}

		// Forgets what was read, so that the file is read again (a new run).
		public static void Reload() { _values = null; }

		// A null key saves nothing.
		static void Set(string key, object value) {
			if (key == null) return;
			values[key] = JsonSerializer.SerializeToElement(value);
			File.WriteAllText(path, JsonSerializer.Serialize(values));
		}

		public static bool HasKey(string key) { return key != null && values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (HasKey(key)) { values.Remove(key); File.WriteAllText(path, JsonSerializer.Serialize(values)); } }

		public static void DeleteAll() {
			values.Clear();
			File.WriteAllText(path, "{}");
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key) {
			int v;
			return HasKey(key) && values[key].ValueKind == JsonValueKind.Number && values[key].TryGetInt32(out v) ? v : 0;
		}

		public static float GetFloat(string key) {
			return HasKey(key) && values[key].ValueKind == JsonValueKind.Number ? values[key].GetSingle() : 0f;
		}

		public static string GetString(string key) {
			return HasKey(key) && values[key].ValueKind == JsonValueKind.String ? values[key].GetString() : "";
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
	}

	// Moves by its velocity each fixed step, with gravity when useGravity.
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity;

		public void AddForce(Vector3 force) { velocity = velocity + force / mass * Time.deltaTime; }
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Collision {
		public readonly GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
	}

	public class Texture : Object { }

	public class Mesh : Object { }

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material _material;

		// Each renderer gets its own material when it is first asked for.
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer {
		public Mesh sharedMesh;
	}

	public class TrailRenderer : Renderer { }

	public class ParticleRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer {
		public Mesh mesh;
	}

	public class MeshFilter : Component {
		Mesh _mesh;
		public Mesh mesh { get { return _mesh ?? (_mesh = new Mesh()); } set { _mesh = value; } }
	}

	public class ParticleSystem : Component {
		public int plays;
		public void Play() { plays++; }
	}

	public class Animation : Behaviour { }

	public class AudioClip : Object { }

	public enum AudioRolloffMode { Logarithmic, Linear }

	// Records what it plays.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public AudioRolloffMode rolloffMode;
		public bool loop;
		public float volume = 1f;
		public bool playOnAwake = true;
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip shot) { played.Add(shot); }
		public void Play() { played.Add(clip); }
		public void Stop() { }
	}

	public class TextAsset : Object {
		readonly string _text;
		public TextAsset(string text) { _text = text; }
		public string text { get { return _text; } }
	}
}
