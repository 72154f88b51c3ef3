// Stand-in for the Unity engine: the player loop. It keeps every object, wakes scripts when their
// objects become active, steps frames (Start, FixedUpdate with the stand-in physics, Update,
// coroutines, Invoke, LateUpdate, end of frame, destroys, scene loads) and hands the host its
// hooks: scene registry, frame stepping, touches between objects and quitting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Scripts are kept in lists and woken, started and messaged by name through reflection.
	/// Instantiate raises the building count so that no script of the copy wakes until every field
	/// and the parent are set, and then wakes the copy. Scene load requests wait in a queue until
	/// the end of Step.
	/// </summary>
	public enum TouchKind { Enter, Stay, Exit }

	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, Action>> sceneRegistry = new List<KeyValuePair<string, Action>>();
		static readonly List<Scene> loadedScenes = new List<Scene>();
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		static readonly HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();
		static readonly Queue<KeyValuePair<int, LoadSceneMode>> pendingLoads = new Queue<KeyValuePair<int, LoadSceneMode>>();
		static int building, sceneHandle = 1, frame;
		static Scene buildScene;

		class InvokeEntry { public MonoBehaviour Target; public string Name; public float Time; public float Repeat; }

		/// <summary>Exceptions thrown by the game's scripts; the engine logs them and goes on, as Unity does.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static Scene DontDestroyScene { get; private set; } = new Scene(-1, "DontDestroyOnLoad", -1);
		public static Scene ActiveScene { get; private set; } = new Scene(0, "Untitled", -1);
		public static int SceneCount => sceneRegistry.Count;
		internal static Scene CurrentBuildScene => building > 0 ? buildScene : ActiveScene;

		// ---- host hooks ----

		/// <summary>Clears every object, scene, timer and the time, the local social platform and the opened addresses, and registers no scenes (tests start from here).</summary>
		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
			sceneRegistry.Clear(); loadedScenes.Clear(); pendingLoads.Clear(); Errors.Clear(); contacts.Clear();
			building = 0; frame = 0;
			ActiveScene = new Scene(0, "Untitled", -1);
			SceneManager.ClearEvents();
			Time.Reset();
			Physics.gravity = new Vector3(0, -9.81f, 0);
			SocialPlatforms.Local.Clear();
			Application.OpenedURLs.Clear();
		}

		/// <summary>Registers a scene under the next build index with the code that builds it.</summary>
		public static void RegisterScene(string name, Action build) { sceneRegistry.Add(new KeyValuePair<string, Action>(name, build)); }
		public static int SceneIndex(string name) => sceneRegistry.FindIndex(s => s.Key == name);

		/// <summary>Loads a scene at once, as the player does for the first scene.</summary>
		public static void LoadNow(int buildIndex, LoadSceneMode mode, bool firstLoad = false)
		{
			LoadScene(buildIndex, mode, firstLoad);
		}

		/// <summary>Marks a hierarchy as a prefab: an asset that is never active and never found, only copied;
		/// like an asset it belongs to no scene and lives as long as something refers to it.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				t.gameObject.isPrefab = true;
				objects.Remove(t.gameObject);
				foreach (MonoBehaviour mb in t.gameObject.GetComponents<MonoBehaviour>()) behaviours.Remove(mb);
			}
			return go;
		}

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			frame++;
			Time.Advance();
			RunStarts();
			// Rigidbodies move before FixedUpdate in each fixed step here, while Unity runs
			// FixedUpdate first and then its physics, so a force added in FixedUpdate shows only
			// in the next step.
			while (Time.timeScale > 0 && Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6f)
			{
				Time.BeginFixed();
				foreach (Rigidbody rb in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Rigidbody>()).ToList())
					rb.FixedStep(Time.fixedDeltaTime);
				CallAll("FixedUpdate");
				ResumeCoroutines(y => y is WaitForFixedUpdate);
				Time.EndFixed();
			}
			CallAll("Update");
			ResumeCoroutines(Ready);
			RunInvokes();
			CallAll("LateUpdate");
			ResumeCoroutines(y => y is WaitForEndOfFrame);
			RunDestroys();
			while (pendingLoads.Count > 0)
			{
				var load = pendingLoads.Dequeue();
				LoadScene(load.Key, load.Value, false);
			}
		}

		/// <summary>Runs frames until the given game time has passed (at least one frame).</summary>
		public static void Run(float seconds)
		{
			float end = Time.realtimeSinceStartup + seconds;
			do Step(); while (Time.realtimeSinceStartup < end - 1e-5f);
		}

		/// <summary>Delivers the trigger or collision messages between two objects, both ways.</summary>
		public static void Touch(GameObject a, GameObject b, TouchKind kind)
		{
			// Unity sends these messages only when one side has a rigidbody or character
			// controller, but this sends them for any pair passed in. It never produces Stay on
			// its own; only a call with TouchKind.Stay does.
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			bool trigger = (ca != null && ca.isTrigger) || (cb != null && cb.isTrigger);
			string msg = (trigger ? "OnTrigger" : "OnCollision") + kind;
			if (!trigger && kind == TouchKind.Exit) { contacts.Remove((a, b)); contacts.Remove((b, a)); }
			else if (!trigger) contacts.Add((a, b));
			foreach (var pair in new[] { (a, ca, b, cb), (b, cb, a, ca) })
			{
				object arg = trigger ? (object)pair.Item4 : new Collision(pair.Item3, pair.Item4);
				if (trigger && pair.Item4 == null) continue;
				foreach (GameObject receiver in Receivers(pair.Item1, pair.Item2))
					Send(receiver, msg, arg);
			}
		}

		/// <summary>A body turned kinematic leaves its contacts with what has no body of its own, as the engine's physics does.</summary>
		internal static void BodyTurnedKinematic(Rigidbody body)
		{
			foreach (var (a, b) in contacts.ToList())
			{
				GameObject mine = a.transform.IsChildOf(body.transform) ? a : b.transform.IsChildOf(body.transform) ? b : null;
				GameObject other = mine == a ? b : a;
				if (mine != null && other.GetComponentInParent<Rigidbody>() == null) Touch(a, b, TouchKind.Exit);
			}
		}

		/// <summary>What the object stands on: an object without a body of its own that it is in contact with.</summary>
		internal static GameObject GroundUnder(GameObject go)
		{
			foreach (var (a, b) in contacts)
			{
				GameObject other = a == go ? b : b == go ? a : null;
				if (other != null && !other.destroyed && other.GetComponentInParent<Rigidbody>() == null) return other;
			}
			return null;
		}

		static IEnumerable<GameObject> Receivers(GameObject go, Collider c)
		{
			if (!go.activeInHierarchy) yield break;
			yield return go;
			Rigidbody rb = c != null ? c.attachedRigidbody : null;
			if (rb != null && rb.gameObject != go) yield return rb.gameObject;
		}

		/// <summary>Quits as the player does: OnApplicationQuit, then every OnDisable/OnDestroy, then PlayerPrefs are saved.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (!mb.destroyed && mb.owner.activeInHierarchy) Call(mb, "OnApplicationQuit");
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
				if (!go.destroyed) DestroyNow(go);
			PlayerPrefs.Save();
		}

		public static IEnumerable<GameObject> LiveObjects() => objects.Where(o => !o.destroyed).ToList();

		// ---- lifecycle ----

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void ComponentAdded(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.owner.isPrefab) return;
			behaviours.Add(mb);
			if (building == 0 && mb.owner.activeInHierarchy) Wake(mb);
		}

		internal static void Activated(GameObject go)
		{
			if (building > 0) return;
			WakeAll(go.transform.SelfAndDescendants().Select(t => t.gameObject).ToList());
		}

		static void WakeAll(List<GameObject> list)
		{
			foreach (GameObject g in list)
				foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
					if (g.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.owner.activeInHierarchy)
			{
				mb.onEnableCalled = true;
				Call(mb, "OnEnable");
			}
		}

		internal static void Deactivated(GameObject go)
		{
			foreach (Transform t in go.transform.SelfAndDescendants())
				foreach (MonoBehaviour mb in t.gameObject.GetComponents<MonoBehaviour>())
				{
					StopCoroutines(mb, c => true);
					if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || building > 0 || mb.owner == null || !mb.owner.activeInHierarchy) return;
			if (mb.enabled) Wake(mb);
			else if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
		}

		static void RunStarts()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour mb in behaviours.ToList())
					if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
					{
						mb.started = true; any = true;
						Call(mb, "Start");
					}
			}
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, message);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			methodCache[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a message on one script by name; returns false when it has no such method.</summary>
		public static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				var ps = m.GetParameters();
				object result = m.Invoke(mb, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
				if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
			}
			catch (TargetInvocationException e) { Report(e.InnerException, mb); }
			catch (ArgumentException e) { Report(e, mb); }
			return true;
		}

		static void Report(Exception e, Object context)
		{
			Errors.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + (context?.name ?? "?") + ")\n" + e.StackTrace);
		}

		/// <summary>Calls a message by name on every script of an object; returns false when none has it.</summary>
		public static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				any |= Call(mb, name, value);
			return any;
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { Owner = owner, Root = routine, MethodName = methodName };
			c.Stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			while (!c.Done)
			{
				IEnumerator top = c.Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Report(e, c.Owner); c.Done = true; break; }
				if (!moved)
				{
					c.Stack.Pop();
					if (c.Stack.Count == 0) c.Done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.Stack.Push(nested); continue; }
				c.Waiting = y;
				c.FrameStarted = frame;
				if (y is WaitForSeconds w) c.WakeTime = Time.time + w.seconds;
				else if (y is WaitForSecondsRealtime r) c.WakeTime = Time.realtimeSinceStartup + r.seconds;
				return;
			}
			coroutines.Remove(c);
		}

		static bool Ready(object y)
		{
			if (y is WaitForSeconds || y is WaitForSecondsRealtime || y is Coroutine) return true;
			return !(y is WaitForEndOfFrame || y is WaitForFixedUpdate);
		}

		static void ResumeCoroutines(Func<object, bool> phase)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.Done || !phase(c.Waiting)) continue;
				if (c.Owner.destroyed) { c.Done = true; coroutines.Remove(c); continue; }
				object y = c.Waiting;
				bool due;
				if (y is WaitForSeconds) due = frame > c.FrameStarted && Time.time >= c.WakeTime - 1e-5f;
				else if (y is WaitForSecondsRealtime) due = frame > c.FrameStarted && Time.realtimeSinceStartup >= c.WakeTime - 1e-5f;
				else if (y is Coroutine other) due = other.Done;
				else if (y is WaitForEndOfFrame || y is WaitForFixedUpdate) due = true;
				else due = frame > c.FrameStarted;
				if (due) Advance(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(c => c.Owner == (object)owner && which(c)).ToList())
			{
				c.Done = true;
				coroutines.Remove(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { Target = mb, Name = name, Time = Time.time + time, Repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name) { invokes.RemoveAll(i => i.Target == (object)mb && (name == null || i.Name == name)); }

		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.ToList())
			{
				if (!invokes.Contains(i) || Time.time < i.Time - 1e-5f) continue;
				if (i.Target.destroyed) { invokes.Remove(i); continue; }
				if (i.Repeat > 0) i.Time += i.Repeat; else invokes.Remove(i);
				if (i.Target.owner.activeInHierarchy) Call(i.Target, i.Name);
			}
		}

		// ---- destroy and instantiate ----

		internal static void QueueDestroy(Object obj, float t)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void RunDestroys()
		{
			foreach (var d in destroyQueue.ToList())
				if (Time.time >= d.Value - 1e-5f)
				{
					destroyQueue.Remove(d);
					if (!d.Key.destroyed) DestroyNow(d.Key);
				}
		}

		/// <summary>
		/// Destroying a Transform here only marks it destroyed and leaves its object in place,
		/// where Unity refuses and logs an error.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				var all = go.transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
				foreach (GameObject g in all)
					foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
						if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
				foreach (GameObject g in all)
					foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
						if (mb.awoken) Call(mb, "OnDestroy");
				go.transform.parent?.children.Remove(go.transform);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components) Forget(c);
					g.destroyed = true;
					objects.Remove(g);
				}
			}
			else if (obj is Component c && !(obj is Transform))
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
					if (mb.awoken) Call(mb, "OnDestroy");
				}
				c.owner?.components.Remove(c);
				Forget(c);
			}
			else obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb)
			{
				behaviours.Remove(mb);
				StopCoroutines(mb, x => true);
				CancelInvoke(mb, null);
			}
		}

		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldPositionStays)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return CloneAsset(original);
			var map = new Dictionary<object, object>();
			building++;
			buildScene = parent != null ? parent.gameObject.scene : ActiveScene;
			GameObject copy;
			try
			{
				copy = CopyHierarchy(source, map);
				copy.name = source.name + "(Clone)";
				foreach (var pair in map.ToList())
					if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
				if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { building--; }
			if (copy.activeInHierarchy) WakeAll(copy.transform.SelfAndDescendants().Select(t => t.gameObject).ToList());
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyHierarchy(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			map[src] = go;
			map[src.transform] = go.transform;
			go.tag = src.tag; go.layer = src.layer;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			if (src.transform is RectTransform rs) ((RectTransform)go.transform).sizeDelta = rs.sizeDelta;
			if (!src.activeSelf) go.SetActive(false);
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in src.transform.children)
				CopyHierarchy(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static Object CloneAsset(Object original)
		{
			var copy = (Object)Activator.CreateInstance(original.GetType());
			CopyFields(original, copy, new Dictionary<object, object>());
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static bool IsEngineType(Type t) => t.Assembly != typeof(Engine).Assembly ? t.Namespace != null && !t.Assembly.GetName().Name.StartsWith("Game") : true;

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out object mapped)) return mapped;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array a)
			{
				var na = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) list.Add(CopyValue(item, map));
				return list;
			}
			if (t.IsClass && t.IsSerializable && !(v is string) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = Activator.CreateInstance(t);
				CopyFields(v, copy, map);
				return copy;
			}
			// Any other reference value, such as a Dictionary or a class without [Serializable],
			// is shared by reference between original and clone here. Unity does not serialize
			// such a field, so its clone keeps the value its own initializer gave.
			return v;
		}

		// ---- scenes ----

		internal static void RequestLoad(int buildIndex, LoadSceneMode mode)
		{
			if (buildIndex < 0 || buildIndex >= sceneRegistry.Count)
			{
				Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded because it has not been added to the build settings");
				return;
			}
			pendingLoads.Enqueue(new KeyValuePair<int, LoadSceneMode>(buildIndex, mode));
		}

		static void LoadScene(int buildIndex, LoadSceneMode mode, bool firstLoad)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in objects.Where(o => o.scene != DontDestroyScene && o.transform.parent == null).ToList())
					if (!go.destroyed) DestroyNow(go);
				destroyQueue.RemoveAll(d => d.Key.destroyed);
				loadedScenes.Clear();
			}
			var scene = new Scene(sceneHandle++, sceneRegistry[buildIndex].Key, buildIndex);
			loadedScenes.Add(scene);
			if (mode == LoadSceneMode.Single) ActiveScene = scene;
			building++;
			buildScene = scene;
			int first = objects.Count;
			try { sceneRegistry[buildIndex].Value(); }
			finally { building--; }
			WakeAll(objects.Skip(first).Where(o => !o.destroyed).ToList());
			RunDestroys();   // what the new scene destroyed in Awake (a duplicate singleton) is gone before any Start
			SceneManager.RaiseLoaded(scene, mode);
			if (mode == LoadSceneMode.Single && !firstLoad)
				foreach (MonoBehaviour mb in behaviours.ToList())
					if (!mb.destroyed && mb.isActiveAndEnabled) Call(mb, "OnLevelWasLoaded", buildIndex);
		}
	}
}
