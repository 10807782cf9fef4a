// Stand-in for the Unity engine's player loop: runs frames of a fixed step, calls the behaviours'
// lifecycle methods, steps coroutines, destroys objects and switches scenes through the scene
// builders that the host registers. Contacts and app pauses are reported by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		public const float step = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<Object, double> pendingDestroys = new Dictionary<Object, double>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool building;
		internal static int frame;
		internal static double time;
		public static string scene { get; private set; }

		public static void Register(string sceneName, Action builder) { builders[sceneName] = builder; }

		// Clears the running game, the clock and the device state, keeping the registered scenes.
		public static void Reset() {
			Clear();
			frame = 0;
			time = 0;
			scene = null;
			Time.timeScale = 1f;
			Input.pressed = null;
			Application.openedURLs.Clear();
		}

		// Marks a built object as a prefab: it and its children are kept out of the running scene.
		public static GameObject MakePrefab(GameObject go) {
			go.isPrefab = true;
			return go;
		}

		public static void Load(string sceneName) {
			if (!builders.ContainsKey(sceneName)) {
				Debug.LogError("No scene named " + sceneName);
				return;
			}
			Clear();
			scene = sceneName;
			// Like a scene that is read in whole, Awake and OnEnable come once every object is built.
			building = true;
			try {
				builders[sceneName]();
			}
			finally {
				building = false;
			}
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null) Wake(go);
			}
		}

		// The objects of the running scene, prefabs left out.
		public static List<GameObject> SceneObjects() {
			return objects.FindAll(go => !go.transform.root.gameObject.isPrefab && !go.destroyed);
		}

		static void Clear() {
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null) DestroyNow(go);
			}
			objects.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			loads.Clear();
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds / step);
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>
		/// Each frame here is exactly one fixed step, so FixedUpdate and Update run once each per
		/// frame, whereas the engine runs FixedUpdate zero or more times per rendered frame
		/// depending on how much time has passed.
		/// </summary>
		public static void Frame() {
			frame++;
			time += Time.deltaTime;
			StartPending();
			foreach (Behaviour b in Behaviours()) {
				if (b.started && b.enabled && b.gameObject.running && !b.destroyed) Invoke(b, "FixedUpdate", null, false);
			}
			foreach (GameObject go in objects.ToArray()) {
				// Bodies only fall and drift here: nothing stops them at another collider and this
				// motion raises no contact callback, unlike the engine's physics, which resolves
				// collisions. Contacts come only from Host.Contact.
				Rigidbody body = go.running ? go.GetComponent<Rigidbody>() : null;
				if (body == null) continue;
				if (body.useGravity) body.velocity = body.velocity + Physics.gravity * Time.deltaTime;
				go.transform.position = go.transform.position + body.velocity * Time.deltaTime;
			}
			foreach (Behaviour b in Behaviours()) {
				if (b.started && b.enabled && b.gameObject.running && !b.destroyed) Invoke(b, "Update", null, false);
			}
			StepCoroutines(false);
			StepCoroutines(true);
			foreach (KeyValuePair<Object, double> pending in new List<KeyValuePair<Object, double>>(pendingDestroys)) {
				if (pending.Value <= time + 1e-9) {
					pendingDestroys.Remove(pending.Key);
					DestroyNow(pending.Key);
				}
			}
			Input.pressed = null;
			foreach (AsyncOperation load in loads.ToArray()) {
				load.progress = Math.Min(1f, load.progress + 0.25f);
				if (load.progress >= 0.9f) {
					load.progress = 1f;
					load.isDone = true;
					Load(load.scene);
					return;
				}
			}
		}

		// Start for the behaviours that run and have not started yet; the host also calls it before a
		// touch or a contact, as the engine starts them before the frame's input.
		public static void StartPending() {
			foreach (Behaviour b in Behaviours()) {
				if (!b.started && b.awoken && b.enabled && b.gameObject.running && !b.destroyed) {
					b.started = true;
					Invoke(b, "Start", null, false);
				}
			}
		}

		static List<Behaviour> Behaviours() {
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects) {
				foreach (Component c in go.components) {
					if (c is Behaviour) list.Add((Behaviour)c);
				}
			}
			return list;
		}

		internal static AsyncOperation LoadAsync(string sceneName) {
			AsyncOperation load = new AsyncOperation();
			load.scene = sceneName;
			loads.Add(load);
			return load;
		}

		// Calls the method of that name, public or not, with the value when it takes one.
		internal static bool Invoke(Component target, string methodName, object value, bool message) {
			MethodInfo method = FindMethod(target.GetType(), methodName, value != null);
			if (method == null) return false;
			object[] args = new object[method.GetParameters().Length];
			if (args.Length == 1) {
				Type type = method.GetParameters()[0].ParameterType;
				args[0] = value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
				if (args[0] == null && type.IsValueType) args[0] = Activator.CreateInstance(type);
			}
			try {
				object result = method.Invoke(target, args);
				if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			}
			catch (TargetInvocationException e) {
				Report(target, methodName, e.InnerException);
			}
			return true;
		}

		static MethodInfo FindMethod(Type type, string methodName, bool withValue) {
			string key = type.FullName + "." + methodName + withValue;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				MethodInfo loose = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != methodName || m.GetParameters().Length > 1) continue;
					if ((m.GetParameters().Length == 1) == withValue) found = m;
					else loose = m;
				}
				if (found == null) found = loose;
			}
			methods[key] = found;
			return found;
		}

		static void Report(Component target, string methodName, Exception e) {
			Console.Error.WriteLine("error: " + target.GetType().Name + "." + methodName + " on " + target.gameObject.name + ": " + e.GetType().Name + ": " + e.Message);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			if (!owner.gameObject.running) {
				Debug.LogError("Coroutine could not start: " + owner.gameObject.name + " is inactive");
				c.done = true;
				return c;
			}
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine c in coroutines) {
				if (c.owner == owner) c.done = true;
			}
		}

		static void Step(Coroutine c) {
			try {
				if (!c.routine.MoveNext()) {
					c.done = true;
					return;
				}
			}
			catch (Exception e) {
				c.done = true;
				Report(c.owner, "coroutine", e);
				return;
			}
			c.waitFor = c.routine.Current;
			c.yieldFrame = frame;
			if (c.waitFor is WaitForSeconds) c.resumeTime = time + ((WaitForSeconds)c.waitFor).seconds;
		}

		static void StepCoroutines(bool endOfFrame) {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done || c.owner.destroyed || !c.owner.gameObject.running) {
					coroutines.Remove(c);
					continue;
				}
				if ((c.waitFor is WaitForEndOfFrame) != endOfFrame) continue;
				bool due;
				if (c.waitFor is WaitForSeconds) due = time >= c.resumeTime - 1e-9;
				else if (c.waitFor is AsyncOperation) due = ((AsyncOperation)c.waitFor).isDone;
				else if (c.waitFor is Coroutine) due = ((Coroutine)c.waitFor).done;
				else if (endOfFrame) due = true;
				else due = frame > c.yieldFrame;
				if (!due) continue;
				Step(c);
				if (c.done) coroutines.Remove(c);
			}
		}

		// Awake and OnEnable for the behaviours of an object that has just come to run.
		internal static void Wake(GameObject go) {
			if (building || !go.running) return;
			foreach (Component c in go.components.ToArray()) WakeComponent(c);
			foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
		}

		internal static void WakeComponent(Component c) {
			Behaviour b = c as Behaviour;
			if (building || b == null || b.destroyed) return;
			if (!b.awoken) {
				b.awoken = true;
				Invoke(b, "Awake", null, false);
			}
			if (b.enabled && !b.destroyed) Invoke(b, "OnEnable", null, false);
		}

		// OnDisable for the behaviours of an object that has stopped running; its coroutines end.
		internal static void Sleep(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken && b.enabled && !b.destroyed) Invoke(b, "OnDisable", null, false);
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelf) Sleep(child.gameObject);
			}
			foreach (Coroutine co in coroutines.ToArray()) {
				if (!co.owner.gameObject.running) co.done = true;
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay) {
			if (obj == null) return;
			double due = time + delay;
			double already;
			if (!pendingDestroys.TryGetValue(obj, out already) || due < already) pendingDestroys[obj] = due;
		}

		internal static void DestroyNow(Object obj) {
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go == null && obj is Transform) go = ((Transform)obj).gameObject;
			if (go != null) {
				List<GameObject> tree = new List<GameObject>();
				Gather(go, tree);
				List<bool> wasRunning = tree.ConvertAll(g => g.running);
				foreach (GameObject g in tree) g.destroyed = true;
				for (int i = 0; i < tree.Count; i++) {
					foreach (Component c in tree[i].components.ToArray()) Retire(c, wasRunning[i]);
				}
				foreach (GameObject g in tree) {
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
				return;
			}
			Component component = obj as Component;
			if (component != null) {
				Retire(component, component.gameObject.running);
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			obj.destroyed = true;
		}

		static void Gather(GameObject go, List<GameObject> tree) {
			tree.Add(go);
			foreach (Transform child in go.transform.children) Gather(child.gameObject, tree);
		}

		static void Retire(Component c, bool wasRunning) {
			Behaviour b = c as Behaviour;
			if (b == null || !b.awoken || b.destroyed) return;
			b.awoken = false;
			if (b.enabled && wasRunning) Invoke(b, "OnDisable", null, false);
			Invoke(b, "OnDestroy", null, false);
		}

		// Copies a hierarchy with its components; references are pointed at the copies by Remap.
		internal static GameObject CloneTree(GameObject source, Dictionary<object, object> map) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component clone = (Component)c.ShallowCopy();
				clone.gameObject = copy;
				Behaviour b = clone as Behaviour;
				if (b != null) {
					b.awoken = false;
					b.started = false;
				}
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform._parent = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		internal static void Remap(Dictionary<object, object> map) {
			foreach (object value in new List<object>(map.Values)) {
				if (!(value is Component) || value is Transform) continue;
				for (Type t = value.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(value);
						if (v is Array) {
							Array copy = (Array)((Array)v).Clone();
							for (int i = 0; i < copy.Length; i++) {
								object e = copy.GetValue(i);
								if (e != null && map.ContainsKey(e)) copy.SetValue(map[e], i);
							}
							f.SetValue(value, copy);
						}
						else if (v is Object && map.ContainsKey(v)) f.SetValue(value, map[v]);
					}
				}
			}
		}

		// A contact the engine would detect: the object gets OnTriggerEnter with the other's collider
		// and OnCollisionEnter with the other.
		public static void Contact(GameObject target, GameObject other) {
			Collider own = target.collider;
			if (own != null && !own.enabled) return;
			// One contact sends both messages here, whereas the engine sends OnTriggerEnter only
			// when one of the two colliders is a trigger and OnCollisionEnter only when neither
			// is.
			target.SendMessage("OnTriggerEnter", other.collider, SendMessageOptions.DontRequireReceiver);
			if (!target.destroyed) target.SendMessage("OnCollisionEnter", new Collision(other), SendMessageOptions.DontRequireReceiver);
		}

		// The phone sends the app away (false) or brings it back (true).
		public static void Focus(bool back) {
			foreach (Behaviour b in Behaviours()) {
				if (!b.awoken || !b.gameObject.running) continue;
				if (back) {
					Invoke(b, "OnApplicationPause", false, false);
					Invoke(b, "OnApplicationFocus", true, false);
				}
				else {
					Invoke(b, "OnApplicationFocus", false, false);
					Invoke(b, "OnApplicationPause", true, false);
				}
			}
		}
	}
}
