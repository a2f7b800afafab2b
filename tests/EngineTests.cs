// Tests of the engine stand-in's rules the game's jobs rest on: life cycle, coroutines, Destroy,
// Instantiate, physics, scene loads, camera conversions.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EngineTests
{
	public static readonly List<string> Log = new List<string>();

	class Life : MonoBehaviour
	{
		void Awake() { Log.Add("Awake"); }
		private void OnEnable() { Log.Add("OnEnable"); }
		protected void Start() { Log.Add("Start"); }
		public virtual void Update() { Log.Add("Update"); }
		void LateUpdate() { Log.Add("LateUpdate"); }
		void FixedUpdate() { Log.Add("FixedUpdate"); }
		void OnDisable() { Log.Add("OnDisable"); }
		void OnDestroy() { Log.Add("OnDestroy"); }
	}

	// Messages declared on the base class count; an override is called once.
	class LifeDerived : Life
	{
		public override void Update() { Log.Add("Derived.Update"); }
	}

	class Routines : MonoBehaviour
	{
		public IEnumerator Frames() { Log.Add("a" + Time.frameCount); yield return null; Log.Add("b" + Time.frameCount); yield return typeof(WaitForEndOfFrame); Log.Add("c" + Time.frameCount); }
		public IEnumerator Seconds() { yield return new WaitForSeconds(0.1f); Log.Add("seconds " + Time.frameCount); }
		public IEnumerator Outer() { yield return StartCoroutine(Inner()); Log.Add("outer " + Time.frameCount); yield return Inner(); Log.Add("outer2 " + Time.frameCount); }
		IEnumerator Inner() { yield return null; yield return null; Log.Add("inner " + Time.frameCount); }
		public bool endOfFrameInUpdate;
		public IEnumerator EndOfFrame() { yield return new WaitForEndOfFrame(); Log.Add("end " + Time.frameCount); }
		void Update() { if (endOfFrameInUpdate) { endOfFrameInUpdate = false; StartCoroutine(EndOfFrame()); } }
		void LateUpdate() { Log.Add("late " + Time.frameCount); }
		public IEnumerator Forever() { while (true) { Log.Add("tick"); yield return null; } }
	}

	class Killer : MonoBehaviour
	{
		public Object target;
		public bool seenAlive;
		void Update() { if (target != null) { Destroy(target); seenAlive = target != null; target = null; } }
	}

	class Holder : MonoBehaviour
	{
		public Transform child;
		public GameObject outside;
		private int secret;
		public int[] values;
		public bool awoken;
		public void SetSecret(int s) { secret = s; }
		public int Secret() { return secret; }
		void Awake() { awoken = true; }
	}

	class Contacts : MonoBehaviour
	{
		void OnTriggerEnter(Collider c) { Log.Add(name + " enter " + c.gameObject.name); }
		void OnTriggerStay(Collider c) { Log.Add(name + " stay " + c.gameObject.name); }
		void OnTriggerExit(Collider c) { Log.Add(name + " exit " + c.gameObject.name); }
		void OnCollisionEnter(Collision c) { Log.Add(name + " hit " + c.gameObject.name); }
	}

	class Loader : MonoBehaviour
	{
		bool asked;
		void Update() { if (!asked) { asked = true; Log.Add("asked"); Application.LoadLevel(3); } }
	}

	class Built : MonoBehaviour
	{
		public Material material;
		void Awake() { Log.Add("awake: material " + (material != null) + ", camera " + (GetComponent<Camera>() != null)); }
	}

	class Thrower : MonoBehaviour
	{
		void Update() { throw new System.InvalidOperationException("boom"); }
	}

	class Clicks : MonoBehaviour
	{
		void Update() { Log.Add((Input.GetMouseButtonDown(0) ? "down" : "-") + (Input.GetKeyDown(KeyCode.Escape) ? " esc" : "")); }
	}

	static GameObject Body(string name, Vector3 pos, bool trigger, bool rigid)
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		go.AddComponent<SphereCollider>().isTrigger = trigger;
		if (rigid) go.AddComponent<Rigidbody>();
		go.AddComponent<Contacts>();
		return go;
	}

	static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual); }

	static void Frames(int n) { for (int i = 0; i < n; i++) Host.Frame(); }

	[Fact]
	public void LifeCycleRunsInTheEngineOrder()
	{
		Host.NewScene();
		Log.Clear();
		GameObject go = new GameObject("life");
		go.AddComponent<Life>();
		Assert.Equal(new[] { "Awake", "OnEnable" }, Log);
		Log.Clear();
		Frames(60);
		// One second: 60 frames, 50 fixed steps, each step before the frame's Update.
		List<string> frames = Log.FindAll(s => s != "FixedUpdate");
		Assert.Equal("Start", frames[0]);
		for (int i = 0; i < 60; i++) Assert.Equal(new[] { "Update", "LateUpdate" }, frames.GetRange(1 + 2 * i, 2));
		Assert.Equal(121, frames.Count);
		Assert.Equal(50, Log.Count - frames.Count);
		for (int i = 0; i < Log.Count; i++) if (Log[i] == "FixedUpdate") Assert.Contains(Log[i + 1], new[] { "FixedUpdate", "Update" });
		Log.Clear();
		go.active = false;
		Frames(1);
		go.active = true;
		Assert.Equal(new[] { "OnDisable", "OnEnable" }, Log);
	}

	[Fact]
	public void AwakeWaitsForActivationAndStartForEnable()
	{
		Host.NewScene();
		Log.Clear();
		GameObject go = new GameObject("off");
		go.active = false;
		Life life = go.AddComponent<Life>();
		life.enabled = false;
		Frames(1);
		Assert.Empty(Log);
		go.active = true;
		Frames(1);
		Assert.Equal(new[] { "Awake" }, Log);
		life.enabled = true;
		Frames(1);
		Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update", "LateUpdate" }, Log.FindAll(s => s != "FixedUpdate"));
	}

	[Fact]
	public void BaseClassMessagesAreFoundAndOverridesCalledOnce()
	{
		Host.NewScene();
		Log.Clear();
		new GameObject("d").AddComponent<LifeDerived>();
		Frames(1);
		Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Derived.Update", "LateUpdate" }, Log.FindAll(s => s != "FixedUpdate"));
	}

	[Fact]
	public void YieldWaitsAFrameAndEndOfFrameWaitsForTheFramesEnd()
	{
		Host.NewScene();
		Log.Clear();
		Routines r = new GameObject("r").AddComponent<Routines>();
		int f = Time.frameCount;
		r.StartCoroutine(r.Frames());
		Frames(2);
		Assert.Equal(new[] { "a" + f, "b" + (f + 1), "late " + (f + 1), "c" + (f + 2), "late " + (f + 2) }, Log);
		Log.Clear();
		r.endOfFrameInUpdate = true;
		Host.Frame();
		Assert.Equal(new[] { "late " + Time.frameCount, "end " + Time.frameCount }, Log);
	}

	[Fact]
	public void WaitForSecondsWaitsGameTime()
	{
		Host.NewScene();
		Log.Clear();
		Routines r = new GameObject("r").AddComponent<Routines>();
		int f = Time.frameCount;
		r.StartCoroutine(r.Seconds());
		Frames(10);
		Assert.Equal(new[] { "seconds " + (f + 6) }, Log.FindAll(s => s.StartsWith("seconds")));
	}

	[Fact]
	public void NestedCoroutineIsWaitedFor()
	{
		Host.NewScene();
		Log.Clear();
		Routines r = new GameObject("r").AddComponent<Routines>();
		int f = Time.frameCount;
		Coroutine c = r.StartCoroutine(r.Outer());
		Assert.NotNull(c);
		Frames(5);
		Assert.Equal(new[] { "inner " + (f + 2), "outer " + (f + 2), "inner " + (f + 4), "outer2 " + (f + 4) }, Log.FindAll(s => !s.StartsWith("late")));
	}

	[Fact]
	public void CoroutineGoesOnWhileDisabledAndStopsWhenDestroyed()
	{
		Host.NewScene();
		Log.Clear();
		Routines r = new GameObject("r").AddComponent<Routines>();
		r.StartCoroutine(r.Forever());
		r.enabled = false;
		Frames(2);
		Assert.Equal(3, Log.FindAll(s => s == "tick").Count);
		Object.Destroy(r.gameObject);
		Frames(3);
		Assert.Equal(4, Log.FindAll(s => s == "tick").Count);
	}

	[Fact]
	public void DestroyTakesEffectAtTheEndOfTheFrameWithTheChildren()
	{
		Host.NewScene();
		Log.Clear();
		GameObject parent = new GameObject("parent"), child = new GameObject("child");
		child.transform.parent = parent.transform;
		child.AddComponent<Life>();
		Killer k = new GameObject("killer").AddComponent<Killer>();
		k.target = parent;
		Host.Frame();
		Assert.True(k.seenAlive);
		Assert.True(parent == null);
		Assert.True(child == null);
		Assert.False(child);
		Assert.Equal(new[] { "OnDisable", "OnDestroy" }, Log.GetRange(Log.Count - 2, 2));
		Assert.DoesNotContain(parent, Host.Objects);
	}

	[Fact]
	public void DestroyingAComponentRemovesOnlyIt()
	{
		Host.NewScene();
		GameObject go = new GameObject("go");
		go.AddComponent<Rigidbody>();
		Killer k = go.AddComponent<Killer>();
		k.target = go.rigidbody;
		Host.Frame();
		Assert.True(go.rigidbody == null);
		Assert.True(go != null);
		Assert.True(k != null);
	}

	[Fact]
	public void InstantiateClonesTheHierarchyAndRemapsReferences()
	{
		Host.NewScene();
		GameObject outside = new GameObject("outside");
		GameObject prefab = Host.Prefab("ship");
		GameObject part = new GameObject("part");
		part.transform.parent = prefab.transform;
		part.transform.localPosition = new Vector3(1, 0, 0);
		Holder h = prefab.AddComponent<Holder>();
		h.child = part.transform;
		h.outside = outside;
		h.values = new[] { 1, 2 };
		h.SetSecret(7);
		prefab.AddComponent<SphereCollider>().radius = 3f;
		prefab.AddComponent<MeshRenderer>().material.color = Color.black;
		Assert.False(h.awoken);
		Assert.DoesNotContain(prefab, Host.Objects);

		GameObject clone = (GameObject)Object.Instantiate(prefab, new Vector3(10, 5, 0), Quaternion.identity);
		Holder ch = clone.GetComponent<Holder>();
		Assert.Equal("ship(Clone)", clone.name);
		Assert.True(ch.awoken);
		Assert.Equal(7, ch.Secret());
		Assert.Same(clone.transform.GetChild(0), ch.child);
		Assert.Equal("part", ch.child.name);
		Assert.Same(outside, ch.outside);
		Assert.NotSame(h.values, ch.values);
		Assert.Equal(h.values, ch.values);
		Assert.Equal(3f, ((SphereCollider)clone.collider).radius);
		Assert.Equal(new Vector3(11, 5, 0), ch.child.position);
		// Each renderer's material is its own copy of the shared one.
		Assert.Equal(Color.black, clone.renderer.material.color);
		Assert.NotSame(prefab.renderer.material, clone.renderer.material);
		Assert.Contains(clone, Host.Objects);
		// On a component: clones its object and returns the matching component.
		Holder again = (Holder)Object.Instantiate(ch);
		Assert.NotSame(ch, again);
		Assert.Same(again.gameObject.transform.GetChild(0), again.child);
	}

	[Fact]
	public void TriggerEntersStaysAndExits()
	{
		Host.NewScene();
		Log.Clear();
		GameObject ship = Body("ship", Vector3.zero, false, true);
		Body("coin", new Vector3(0.8f, 0, 0), true, false);
		Frames(3);
		Assert.Equal(new[] { "ship enter coin", "coin enter ship", "ship stay coin", "coin stay ship" }, Log.GetRange(0, 4));
		Log.Clear();
		ship.transform.position = new Vector3(-5, 0, 0);
		Frames(3);
		Assert.Equal(new[] { "ship exit coin", "coin exit ship" }, Log);
	}

	[Fact]
	public void CollisionEntersOncePerContactAndNeedsABody()
	{
		Host.NewScene();
		Log.Clear();
		Body("rock", Vector3.zero, false, true);
		Body("wall", new Vector3(0.5f, 0, 0), false, false);
		Body("a", new Vector3(50, 0, 0), false, false);
		Body("b", new Vector3(50.5f, 0, 0), false, false);
		Frames(10);
		Assert.Equal(new[] { "rock hit wall", "wall hit rock" }, Log);
	}

	[Fact]
	public void ConstantForceMovesTheBody()
	{
		Host.NewScene();
		GameObject go = new GameObject("ship");
		go.AddComponent<Rigidbody>();
		go.transform.rotation = Quaternion.Euler(0, 0, 90);
		ConstantForce cf = go.AddComponent<ConstantForce>();
		cf.force = new Vector3(0, 10, 0);
		cf.relativeForce = new Vector3(5, 0, 0);
		Frames(60);
		Rigidbody rb = go.rigidbody;
		// Relative force (5, 0) turned 90 degrees is (0, 5): 15 up per second over 50 steps of 0.02 s,
		// moving 0.02 * 0.3 * (1 + 2 + ... + 50).
		Near(new Vector3(0, 15, 0), rb.velocity);
		Near(new Vector3(0, 7.65f, 0), go.transform.position);
		cf.enabled = false;
		Vector3 v = rb.velocity;
		Frames(6);
		Assert.Equal(v.y, rb.velocity.y, 4);
	}

	[Fact]
	public void LoadLevelHandsTheLevelToTheSceneLoaderAfterTheFrame()
	{
		Host.NewScene();
		Log.Clear();
		List<int> loaded = new List<int>();
		GameObject old = new GameObject("old");
		old.AddComponent<Loader>();
		Host.SceneLoader = level =>
		{
			loaded.Add(level);
			Log.Add("loader, old gone " + (old == null));
			GameObject go = new GameObject("new");
			go.AddComponent<Built>().material = new Material();
			go.AddComponent<Camera>();
		};
		try
		{
			Host.Frame();
			Assert.Equal(new[] { 3 }, loaded);
			Assert.Equal(3, Application.loadedLevel);
			Assert.Equal(new[] { "asked", "loader, old gone True", "awake: material True, camera True" }, Log);
		}
		finally { Host.SceneLoader = null; }
	}

	[Fact]
	public void ScreenAndWorldPointsRoundTripAndTheRayHitsTheNearest()
	{
		Host.NewScene();
		Screen.SetResolution(960, 640, true);
		GameObject camGo = new GameObject("camera");
		camGo.tag = "MainCamera";
		camGo.transform.position = new Vector3(100, 50, -10);
		Camera cam = camGo.AddComponent<Camera>();
		cam.orthographicSize = 320;
		new GameObject("other camera").AddComponent<Camera>();
		Assert.Same(cam, Camera.main);
		Vector3 screen = new Vector3(700, 200, 10);
		Vector3 world = cam.ScreenToWorldPoint(screen);
		Near(new Vector3(100 + 220, 50 - 120, 0), world);
		Near(screen, cam.WorldToScreenPoint(world));
		Vector3 p = cam.projectionMatrix.MultiplyPoint(cam.worldToCameraMatrix.MultiplyPoint(world));
		Near(new Vector3(700f / 480 - 1, 200f / 320 - 1, p.z), p);

		GameObject near = new GameObject("near"), far = new GameObject("far");
		near.transform.position = world + new Vector3(0, 0, -2);
		far.transform.position = world;
		near.AddComponent<SphereCollider>();
		far.AddComponent<SphereCollider>();
		RaycastHit hit;
		Assert.True(Physics.Raycast(cam.ScreenPointToRay(screen), out hit));
		Assert.Same(near.transform, hit.transform);
		Assert.False(Physics.Raycast(cam.ScreenPointToRay(new Vector3(10, 10, 0)), out hit));
	}

	[Fact]
	public void RendererIsVisibleOnlyInsideTheMainCameraView()
	{
		Host.NewScene();
		Screen.SetResolution(960, 640, true);
		GameObject camGo = new GameObject("camera");
		camGo.transform.position = new Vector3(0, 0, -10);
		camGo.AddComponent<Camera>().orthographicSize = 10;
		GameObject go = new GameObject("thing");
		Renderer r = go.AddComponent<MeshRenderer>();
		go.transform.localScale = new Vector3(2, 2, 2);
		go.transform.position = new Vector3(15.9f, 0, 0);
		Assert.True(r.isVisible);
		go.transform.position = new Vector3(16.1f, 0, 0);
		Assert.False(r.isVisible);
		go.transform.position = Vector3.zero;
		r.enabled = false;
		Assert.False(r.isVisible);
	}

	[Fact]
	public void MouseDownAndKeyDownLastOneFrame()
	{
		Host.NewScene();
		Host.SetMouse(Vector3.zero, false);
		Host.Frame();
		Log.Clear();
		new GameObject("c").AddComponent<Clicks>();
		Host.SetMouse(new Vector3(1, 2, 0), true);
		Host.PressKey(KeyCode.Escape);
		Frames(2);
		Host.SetMouse(new Vector3(1, 2, 0), false);
		Frames(1);
		Host.SetMouse(new Vector3(1, 2, 0), true);
		Frames(1);
		Assert.Equal(new[] { "down esc", "-", "-", "down" }, Log);
	}

	[Fact]
	public void AScriptsExceptionIsReportedAndTheFrameGoesOn()
	{
		Host.NewScene();
		Log.Clear();
		new GameObject("t").AddComponent<Thrower>();
		new GameObject("l").AddComponent<Life>();
		Host.Frame();
		Assert.Single(Host.Errors);
		Assert.Contains("LateUpdate", Log);
	}
}
