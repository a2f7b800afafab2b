// Stand-in for the engine's (Unity 3.x/4.x) built-in components: Behaviour, MonoBehaviour, Camera,
// audio, rendering, physics bodies and colliders, animation. No sound or picture is produced.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledSelf = true;
		public bool enabled { get { return enabledSelf; } set { Host.SetEnabled(this, value); } }
	}

	public class YieldInstruction { }
	// A running coroutine; the host resumes it as its last yield asks (mode).
	public class Coroutine : YieldInstruction
	{
		internal const int NextFrame = 0, Seconds = 1, EndOfFrame = 2, Waiting = 3, Load = 4;
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int mode, frame;
		internal double until;
		internal AsyncOperation op;
		internal Coroutine waiter;
	}
	public class WaitForSeconds : YieldInstruction { public float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction { public bool isDone; public float progress; }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Host.StopCoroutines(this); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public Type type; public RequireComponent(Type type) { this.type = type; } }

	public class Camera : Behaviour
	{
		public static Camera main { get { return Host.MainCamera(); } }
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		[NonSerialized] Matrix4x4? customProjection;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Orthographic projection, as the engine builds it (OpenGL convention).
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (customProjection.HasValue) return customProjection.Value;
				Matrix4x4 m = Matrix4x4.identity;
				// Always an orthographic projection, even with orthographic set to false, where
				// Unity builds a perspective one from fieldOfView. ScreenToWorldPoint,
				// WorldToScreenPoint and ScreenPointToRay below are orthographic in the same way.
				float h = orthographicSize, w = h * aspect, n = nearClipPlane, f = farClipPlane;
				m[0, 0] = 1f / w; m[1, 1] = 1f / h; m[2, 2] = -2f / (f - n); m[2, 3] = -(f + n) / (f - n);
				return m;
			}
			set { customProjection = value; }
		}
		// World to camera space: the camera looks down its forward axis, camera space looks down -z.
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Quaternion inv = Quaternion.Inverse(transform.rotation);
				Vector3 p = transform.position;
				Matrix4x4 m = Matrix4x4.identity;
				Vector3 cx = inv * Vector3.right, cy = inv * Vector3.up, cz = inv * Vector3.forward;
				// Rows of the inverse rotation, z negated.
				Vector3 r0 = new Vector3(cx.x, cy.x, cz.x), r1 = new Vector3(cx.y, cy.y, cz.y), r2 = -new Vector3(cx.z, cy.z, cz.z);
				m.SetRow(0, new Vector4(r0.x, r0.y, r0.z, -Vector3.Dot(r0, p)));
				m.SetRow(1, new Vector4(r1.x, r1.y, r1.z, -Vector3.Dot(r1, p)));
				m.SetRow(2, new Vector4(r2.x, r2.y, r2.z, -Vector3.Dot(r2, p)));
				return m;
			}
		}
		// Screen pixels (0,0 bottom left) to the world, z being the distance ahead of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 local = new Vector3((s.x / Screen.width * 2f - 1f) * w, (s.y / Screen.height * 2f - 1f) * h, s.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / w + 1f) * 0.5f * Screen.width, (l.y / h + 1f) * 0.5f * Screen.height, l.z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 o = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			return new Ray(o, transform.forward);
		}
	}

	public class GUILayer : Behaviour { }

	/// <summary>
	/// Every clip has a fixed length of one second, while in Unity it is the clip's own duration.
	/// </summary>
	public class AudioClip : Object { public float length = 1f; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float vol = 1f;
		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
		public bool loop;
		public bool playOnAwake;
		// Game time the clip started at (-1: stopped); while paused or stopped, position keeps the time.
		// Play state is not copied by Instantiate (NonSerialized).
		[NonSerialized] internal float startedAt = -1f;
		[NonSerialized] internal bool paused;
		[NonSerialized] float position;
		public float time
		{
			get { return startedAt >= 0 && !paused ? Time.time - startedAt : position; }
			set { if (startedAt >= 0 && !paused) startedAt = Time.time - value; else position = value; }
		}
		public bool isPlaying
		{
			get
			{
				if (startedAt < 0 || paused || clip == null) return false;
				return loop || Time.time - startedAt < clip.length;
			}
		}
		// Resumes a paused clip, restarts a started one, else starts at the time set.
		public void Play()
		{
			if (startedAt >= 0 && !paused) position = 0f;
			startedAt = Time.time - position;
			position = 0f;
			paused = false;
		}
		public void Stop() { startedAt = -1f; paused = false; position = 0f; }
		public void Pause() { if (startedAt >= 0 && !paused) { position = Time.time - startedAt; paused = true; } }
		/// <summary>
		/// Does nothing, where Unity plays the clip once alongside the source's own clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Texture : Object { public int width = 64, height = 64; }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Material() { }
		public Material(Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
		}
	}

	public class Renderer : Component
	{
		Material mat;
		// material gives this renderer its own copy of the shared material the first time, as the engine.
		[NonSerialized] bool ownMaterial;
		public bool enabled = true;
		public Material material
		{
			get { if (!ownMaterial) { mat = mat == null ? new Material() : new Material(mat); ownMaterial = true; } return mat; }
			set { mat = value; ownMaterial = true; }
		}
		public Material sharedMaterial { get { if (mat == null) mat = new Material(); return mat; } set { mat = value; ownMaterial = false; } }
		public bool isVisible { get { return Host.IsVisible(this); } }
	}
	public class MeshRenderer : Renderer { }

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		/// <summary>
		/// Defaults to false here, and the host adds no gravity whatever its value. Unity defaults
		/// it to true and applies Physics.gravity.
		/// </summary>
		public bool useGravity;
		public float mass = 1f;
		[NonSerialized] internal Vector3 pendingForce;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: pendingForce += force / mass; break;
				case ForceMode.Acceleration: pendingForce += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
		public Vector3 relativeForce;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual float WorldRadius
		{
			// Every collider, box and mesh ones included, is a sphere here with a radius of half
			// the largest world scale axis. Unity uses the collider's own shape.
			get { return 0.5f * Host.MaxAxis(transform.lossyScale); }
		}
		public Bounds bounds { get { float r = WorldRadius; return new Bounds(transform.position, new Vector3(2 * r, 2 * r, 2 * r)); } }
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public override float WorldRadius
		{
			get { return radius * Host.MaxAxis(transform.lossyScale); }
		}
	}
	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Host.Raycast(ray, out hit); }
	}

	// Clips are art: Play only records the name asked.
	public class Animation : Behaviour
	{
		public string lastPlayed;
		/// <summary>
		/// Records an empty name and reports success even with no clip, where Unity plays the
		/// default clip and returns false when there is none.
		/// </summary>
		public bool Play() { lastPlayed = ""; return true; }
		public bool Play(string animation) { lastPlayed = animation; return true; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		// Seconds simulated so far.
		public float simulado;
		public void Simulate(float deltaTime) { simulado += deltaTime; }
	}
}
