// The host side of the engine stand-in: what the engine itself would do between the game's scripts
// (life cycle, coroutines, physics, scene loads). The example drives it: it builds each scene's
// objects, calls Frame() and sets the input.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 60f;
		internal static bool quitRequested;
		public static bool QuitRequested { get { return quitRequested; } }
		// Called after the frame in which the game asked for a scene: the host builds scene N.
		public static Action<int> SceneLoader;

		// ---- host-side calls (the example) ----
		public static void NewScene() { throw new NotImplementedException(); }
		public static void Frame() { throw new NotImplementedException(); }
		public static void SetMouse(Vector3 position, bool held) { Input.mousePosition = position; Input.mouseHeld = held; }
		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }
		public static void Focus(bool focus) { throw new NotImplementedException(); }
		public static void Quit() { throw new NotImplementedException(); }
		public static IEnumerable<GameObject> Objects { get { throw new NotImplementedException(); } }

		// ---- engine-side calls (the stand-in's own types) ----
		internal static void Register(GameObject go) { }
		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = go;
			go.components.Add(c);
			return c;
		}
		internal static void Destroy(Object obj) { throw new NotImplementedException(); }
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation) { throw new NotImplementedException(); }
		internal static void SetActive(GameObject go, bool value) { go.activeSelf = value; }
		internal static void SetEnabled(Behaviour b, bool value) { b.enabledSelf = value; }
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) { throw new NotImplementedException(); }
		internal static void StopCoroutines(MonoBehaviour owner) { throw new NotImplementedException(); }
		internal static Camera MainCamera() { throw new NotImplementedException(); }
		internal static bool IsVisible(Renderer r) { throw new NotImplementedException(); }
		internal static bool Raycast(Ray ray, out RaycastHit hit) { throw new NotImplementedException(); }
		internal static AsyncOperation RequestLevel(int level) { throw new NotImplementedException(); }
	}
}
