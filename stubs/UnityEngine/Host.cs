// The host side of the engine stand-in: what the engine itself would do between the game's scripts
// (life cycle, coroutines, physics, scene loads). The example drives it: it builds each scene's
// objects, calls Frame() and sets the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 60f;
		internal static bool quitRequested;
		public static bool QuitRequested { get { return quitRequested; } }
		// Called after the frame in which the game asked for a scene: the host builds scene N.
		public static Action<int> SceneLoader;
		// Exceptions the scripts threw; the engine prints them and goes on, as the real one does.
		public static readonly List<Exception> Errors = new List<Exception>();

		static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static Dictionary<long, bool> contacts = new Dictionary<long, bool>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static int? pendingLevel;
		static double clock;
		static int fixedSteps;
		static int loading;
		static bool inFrame, endOfFrame;

		// ---- host-side calls (the example) ----

		// Destroys every object of the scene at once (OnDisable, OnDestroy); prefabs stay.
		public static void NewScene()
		{
			foreach (GameObject go in all.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.asset) DestroyNow(go);
			routines.Clear();
			pendingDestroy.Clear();
			contacts.Clear();
			loads.Clear();
			pendingLevel = null;
			Errors.Clear();
			quitRequested = false;
		}

		// NewScene, then SceneLoader(level) builds the scene; the scripts get Awake/OnEnable once it is
		// all built, as after the engine's scene load.
		public static void LoadScene(int level)
		{
			NewScene();
			Application.loadedLevel = level;
			loading++;
			try { if (SceneLoader != null) SceneLoader(level); }
			finally { loading--; }
			foreach (GameObject go in all.ToArray()) Refresh(go);
		}

		// A GameObject that is an asset (a prefab): not in the scene, its scripts get no messages, it
		// outlives scene loads. Parent its children under it before adding their components.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static void Frame()
		{
			Time.frameCount++;
			clock += FrameTime;
			Time.time = (float)clock;
			Time.deltaTime = FrameTime;
			inFrame = true;
			RunStarts();
			int steps = (int)Math.Floor(clock / Time.fixedDeltaTime + 1e-6);
			while (fixedSteps < steps)
			{
				fixedSteps++;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour s in Scripts()) if (Running(s)) Send(s, "FixedUpdate");
				PhysicsStep(Time.fixedDeltaTime);
				Time.deltaTime = FrameTime;
			}
			RunStarts();
			foreach (MonoBehaviour s in Scripts()) if (Running(s)) Send(s, "Update");
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && c.mode != Coroutine.Waiting && c.mode != Coroutine.EndOfFrame && Time.frameCount >= c.frame
					&& (c.mode != Coroutine.Seconds || clock >= c.until - 1e-6) && (c.mode != Coroutine.Load || c.op.isDone))
					Step(c);
			foreach (MonoBehaviour s in Scripts()) if (Running(s)) Send(s, "LateUpdate");
			foreach (MonoBehaviour s in Scripts())
			{
				Camera cam = s.gameObject.GetComponent<Camera>();
				if (Running(s) && cam != null && cam.enabled) Send(s, "OnPreCull");
			}
			endOfFrame = true;
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && c.mode == Coroutine.EndOfFrame && Time.frameCount >= c.frame) Step(c);
			endOfFrame = false;
			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			routines.RemoveAll(c => c.done);
			Input.mouseWasHeld = Input.mouseHeld;
			Input.keysDown.Clear();
			inFrame = false;
			if (pendingLevel.HasValue)
			{
				AsyncOperation[] ops = loads.ToArray();
				LoadScene(pendingLevel.Value);
				// NewScene has already cleared every coroutine, so none resumes on these finished
				// operations. In Unity, a coroutine on an object kept across the load does resume.
				foreach (AsyncOperation op in ops) { op.isDone = true; op.progress = 1f; }
			}
		}

		public static void SetMouse(Vector3 position, bool held) { Input.mousePosition = position; Input.mouseHeld = held; }
		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }
		public static void Focus(bool focus) { foreach (MonoBehaviour s in Scripts()) if (s.awoken) Send(s, "OnApplicationFocus", focus); }
		public static void Quit() { foreach (MonoBehaviour s in Scripts()) if (s.awoken) Send(s, "OnApplicationQuit"); }
		public static IEnumerable<GameObject> Objects { get { return all.FindAll(InScene); } }

		// ---- engine-side calls (the stand-in's own types) ----

		internal static void Register(GameObject go) { all.Add(go); }

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(r.type) == null) AddComponent(go, r.type);
			Component c = Attach(go, type);
			Refresh(c);
			return c;
		}

		static Component Attach(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			return c;
		}

		// Takes effect at the end of the frame.
		internal static void Destroy(Object obj)
		{
			if (obj != null && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The object to instantiate is null.");
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null)
			{
				Object copy = (Object)MemberwiseCopy.Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(source, null, map);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position ?? source.transform.position;
			root.transform.localRotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields((Component)p.Key, (Component)p.Value, map);
			Refresh(root);
			return map[original];
		}

		static readonly MethodInfo MemberwiseCopy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.activeSelf = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParentRaw(parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed) map[c] = Attach(go, c.GetType());
			foreach (Transform child in src.transform) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Every instance field below Component, as the engine's copy of a component: references to
		// objects of the cloned hierarchy point at their clones, arrays and lists are copied.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object, clone;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out clone)) return clone;
			Array a = v as Array;
			if (a != null)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) copy.Add(Remap(e, map));
				return copy;
			}
			return v;
		}

		internal static void SetActive(GameObject go, bool value) { go.activeSelf = value; Refresh(go); }
		internal static void SetEnabled(Behaviour b, bool value) { b.enabledSelf = value; Refresh(b); }
		internal static void Reparented(GameObject go) { Refresh(go); }

		// Runs until its first yield now, as the engine does.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			routines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in routines) if (c.owner == owner) c.done = true;
		}

		internal static Camera MainCamera()
		{
			Camera first = null;
			foreach (GameObject go in all)
			{
				if (!InScene(go) || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					Camera cam = c as Camera;
					if (cam == null || cam.destroyed || !cam.enabled) continue;
					// With no enabled camera tagged MainCamera, this falls back to the first
					// enabled camera found, where Unity's Camera.main gives null.
					if (go.tag == "MainCamera") return cam;
					if (first == null) first = cam;
				}
			}
			return first;
		}

		// Enabled, active, and inside the main camera's view widened by the object's size.
		internal static bool IsVisible(Renderer r)
		{
			Camera cam = MainCamera();
			if (!r.enabled || r.destroyed || !InScene(r.gameObject) || !r.gameObject.activeInHierarchy || cam == null) return false;
			Vector3 l = Quaternion.Inverse(cam.transform.rotation) * (r.transform.position - cam.transform.position);
			float margin = MaxAxis(r.transform.lossyScale) / 2f, h = cam.orthographicSize, w = h * cam.aspect;
			// Only the main camera counts, viewed orthographically. Unity's isVisible is true when
			// any camera renders the object, the scene view included.
			return Math.Abs(l.x) <= w + margin && Math.Abs(l.y) <= h + margin;
		}

		// The nearest collider sphere the ray enters ahead of its origin.
		internal static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders())
			{
				float r = c.WorldRadius;
				Vector3 oc = c.transform.position - ray.origin;
				float tca = Vector3.Dot(oc, ray.direction), d2 = oc.sqrMagnitude - tca * tca;
				if (d2 > r * r) continue;
				float t = tca - (float)Math.Sqrt(r * r - d2);
				if (t < 0 || (found && t >= hit.distance)) continue;
				Rigidbody body = BodyOf(c);
				hit = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t, transform = body != null ? body.transform : c.transform };
				found = true;
			}
			return found;
		}

		internal static AsyncOperation RequestLevel(int level)
		{
			pendingLevel = level;
			AsyncOperation op = new AsyncOperation();
			loads.Add(op);
			return op;
		}

		// ---- life cycle ----

		static bool InScene(GameObject go)
		{
			if (go.destroyed) return false;
			Transform t = go.transform;
			while (t.parent != null) t = t.parent;
			return !t.gameObject.asset;
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in all)
				if (InScene(go))
					foreach (Component c in go.components)
						if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Running(MonoBehaviour s) { return !s.destroyed && s.enabledSent && s.started; }

		static void RunStarts()
		{
			foreach (MonoBehaviour s in Scripts())
				if (!s.destroyed && s.enabledSent && !s.started) { s.started = true; Send(s, "Start"); }
		}

		// Brings a component's, or a whole hierarchy's, messages up to date with its active and enabled
		// state: Awake the first time it is active, then OnEnable/OnDisable as its state changes.
		static void Refresh(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Refresh(c);
			foreach (Transform child in go.transform) Refresh(child.gameObject);
		}

		static void Refresh(Component c)
		{
			MonoBehaviour s = c as MonoBehaviour;
			if (s == null || s.destroyed || loading > 0) return;
			Func<bool> active = () => !s.destroyed && InScene(s.gameObject) && s.gameObject.activeInHierarchy;
			if (active() && !s.awoken) { s.awoken = true; Send(s, "Awake"); }
			bool want = active() && s.enabledSelf && s.awoken;
			if (want && !s.enabledSent) { s.enabledSent = true; Send(s, "OnEnable"); }
			else if (!want && s.enabledSent) { s.enabledSent = false; Send(s, "OnDisable"); }
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (comp is Transform) return;
			if (comp != null)
			{
				End(comp);
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
			}
			else if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.components)
					{
						MonoBehaviour s = c as MonoBehaviour;
						if (s != null && s.enabledSent) { s.enabledSent = false; Send(s, "OnDisable"); }
					}
				tree.Reverse();
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components.ToArray()) End(c);
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
					all.Remove(g);
				}
			}
			else obj.destroyed = true;
		}

		static void End(Component c)
		{
			MonoBehaviour s = c as MonoBehaviour;
			if (s == null) return;
			if (s.enabledSent) { s.enabledSent = false; Send(s, "OnDisable"); }
			if (s.awoken) Send(s, "OnDestroy");
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform) Collect(child.gameObject, tree);
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Finds the message by name on the script's class or its bases, whatever its access.
		static MethodInfo Message(Type type, string name)
		{
			MethodInfo m;
			if (messages.TryGetValue((type, name), out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			messages[(type, name)] = m;
			return m;
		}

		static void Send(MonoBehaviour s, string name, object arg = null)
		{
			MethodInfo m = Message(s.GetType(), name);
			if (m == null) return;
			try
			{
				object r = m.Invoke(s, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
				if (r is IEnumerator) StartCoroutine(s, (IEnumerator)r);
			}
			catch (Exception e) { Report(e, s.GetType().Name + "." + name); }
		}

		static void Report(Exception e, string where)
		{
			Errors.Add(e);
			Console.Error.WriteLine("Exception in " + where + ": " + e);
		}

		// ---- coroutines ----

		static void Step(Coroutine c)
		{
			while (true)
			{
				if (c.done) return;
				// A coroutine stops only when it is done or when its owner is destroyed.
				// Deactivating the owner's object leaves it running, where Unity stops that
				// object's coroutines.
				if (c.owner.destroyed) { c.done = true; return; }
				bool more;
				try { more = c.routine.MoveNext(); }
				catch (Exception e) { Report(e, c.owner.GetType().Name + " coroutine"); more = false; }
				if (!more)
				{
					c.done = true;
					Coroutine waiter = c.waiter;
					c.waiter = null;
					if (waiter != null && waiter.mode == Coroutine.Waiting) Step(waiter);
					return;
				}
				object y = c.routine.Current;
				c.frame = Time.frameCount + 1;
				if (y is IEnumerator) y = StartCoroutine(c.owner, (IEnumerator)y);
				if (y is WaitForSeconds) { c.mode = Coroutine.Seconds; c.until = clock + ((WaitForSeconds)y).seconds; }
				else if (y is WaitForEndOfFrame) { c.mode = Coroutine.EndOfFrame; if (inFrame && !endOfFrame) c.frame = Time.frameCount; }
				else if (y is Coroutine)
				{
					Coroutine child = (Coroutine)y;
					if (child.done) continue;
					c.mode = Coroutine.Waiting;
					child.waiter = c;
				}
				else if (y is AsyncOperation) { c.mode = Coroutine.Load; c.op = (AsyncOperation)y; }
				else c.mode = Coroutine.NextFrame;
				return;
			}
		}

		// ---- physics ----

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in all)
				if (InScene(go) && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && !c.destroyed && ((Collider)c).enabled) list.Add((Collider)c);
			return list;
		}

		static Rigidbody BodyOf(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
			{
				Rigidbody rb = t.gameObject.rigidbody;
				if (rb != null) return rb;
			}
			return null;
		}

		internal static float MaxAxis(Vector3 s) { return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }

		static void PhysicsStep(float dt)
		{
			foreach (GameObject go in all.ToArray())
			{
				if (!InScene(go) || !go.activeInHierarchy) continue;
				Rigidbody rb = go.rigidbody;
				// Bodies move only by their forces, with no gravity and no collision response.
				// Overlapping bodies pass through each other and only receive the messages below.
				if (rb == null || rb.isKinematic) continue;
				Vector3 a = rb.pendingForce;
				ConstantForce cf = go.GetComponent<ConstantForce>();
				if (cf != null && cf.enabled) a += (cf.force + go.transform.rotation * cf.relativeForce) / rb.mass;
				rb.pendingForce = Vector3.zero;
				rb.velocity += a * dt;
				go.transform.position += rb.velocity * dt;
				if (rb.angularVelocity.sqrMagnitude > 0)
					go.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * 180f / Mathf.PI, rb.angularVelocity) * go.transform.rotation;
			}

			List<Collider> cols = Colliders();
			Dictionary<long, bool> now = new Dictionary<long, bool>();
			List<(Collider, Collider, bool)> pairs = new List<(Collider, Collider, bool)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = BodyOf(a), rb = BodyOf(b);
					if (a.gameObject == b.gameObject || (ra == null && rb == null) || ra == rb) continue;
					float r = a.WorldRadius + b.WorldRadius;
					// Each pair overlaps as two spheres around the transform positions, whatever
					// the colliders' shapes.
					if ((a.transform.position - b.transform.position).sqrMagnitude >= r * r) continue;
					long key = Key(a, b);
					bool trigger = a.isTrigger || b.isTrigger;
					now[key] = trigger;
					pairs.Add((a, b, contacts.ContainsKey(key)));
				}
			Dictionary<long, bool> before = contacts;
			contacts = now;
			foreach ((Collider a, Collider b, bool was) in pairs)
			{
				if (a.isTrigger || b.isTrigger)
				{
					string msg = was ? "OnTriggerStay" : "OnTriggerEnter";
					Tell(a, msg, b);
					Tell(b, msg, a);
				}
				else if (!was)
				{
					// Solid contacts get only OnCollisionEnter. Unity also sends OnCollisionStay
					// while they touch and OnCollisionExit when they part.
					Tell(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b });
					Tell(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a });
				}
			}
			// Left contacts: a trigger pair still enabled and active on both sides gets OnTriggerExit.
			foreach (KeyValuePair<long, bool> p in before)
			{
				if (now.ContainsKey(p.Key) || !p.Value) continue;
				Collider a = cols.Find(c => c.id == (int)(p.Key >> 32)), b = cols.Find(c => c.id == (int)p.Key);
				if (a == null || b == null) continue;
				Tell(a, "OnTriggerExit", b);
				Tell(b, "OnTriggerExit", a);
			}
		}

		static long Key(Collider a, Collider b)
		{
			int lo = Math.Min(a.id, b.id), hi = Math.Max(a.id, b.id);
			return ((long)lo << 32) | (uint)hi;
		}

		// Sent to every script of the object, enabled or not, as the engine does.
		static void Tell(Collider to, string message, object arg)
		{
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Send((MonoBehaviour)c, message, arg);
		}
	}
}
