// Stand-in for the Unity engine: physics bodies and colliders (no collision detection: the host says
// when two objects touch), and the plain-state components for rendering, audio, animation,
// particles, cameras and lights. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126 }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	/// <summary>A body that is not kinematic moves its transform by its velocity each fixed step.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		bool kinematic;
		public bool isKinematic
		{
			get { return kinematic; }
			set { bool was = kinematic; kinematic = value; if (value && !was && gameObject != null) Engine.BodyTurnedKinematic(this); }
		}
		public bool useGravity = true;
		public bool detectCollisions = true;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;
		public CollisionDetectionMode collisionDetectionMode;
		public RigidbodyInterpolation interpolation;
		public Vector3 centerOfMass;
		public float maxAngularVelocity = 7f;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime, m = mass > 0 ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * dt / m; break;
				case ForceMode.Acceleration: velocity += force * dt; break;
				case ForceMode.Impulse: velocity += force / m; break;
				default: velocity += force; break;
			}
		}
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			float m = mass > 0 ? mass : 1f;
			angularVelocity += mode == ForceMode.Impulse ? torque / m : mode == ForceMode.VelocityChange ? torque : mode == ForceMode.Acceleration ? torque * Time.fixedDeltaTime : torque * Time.fixedDeltaTime / m;
		}
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 d = transform.position - explosionPosition;
			if (radius > 0 && d.magnitude > radius) return;
			AddForce((d.normalized + Vector3.up * upwardsModifier).normalized * force, mode);
		}
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { }

		// The ground the body rose off, and the height it rested at there, until it lands again.
		GameObject groundLeft;
		float restHeight;

		/// <summary>
		/// One fixed step: gravity, the velocity, and the ground, which holds up a body resting on it,
		/// lets it leave when it rises off it and stops its fall when it comes back down to it.
		/// </summary>
		internal void FixedStep(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			GameObject ground = Engine.GroundUnder(gameObject);
			if (ground != null && velocity.y < 0) velocity.y = 0;
			if (drag > 0) velocity *= Math.Max(0f, 1f - drag * dt);
			Vector3 v = velocity;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			float height = transform.position.y;
			transform.position += v * dt;
			if (!freezeRotation && (constraints & RigidbodyConstraints.FreezeRotation) != RigidbodyConstraints.FreezeRotation && angularVelocity.sqrMagnitude > 0)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
			if (ground != null && transform.position.y > height)
			{
				groundLeft = ground;
				restHeight = height;
				Engine.Touch(gameObject, ground, TouchKind.Exit);
			}
			else if (ground == null && groundLeft != null && transform.position.y <= restHeight && velocity.y <= 0)
			{
				transform.position = new Vector3(transform.position.x, restHeight, transform.position.z);
				velocity.y = 0;
				Engine.Touch(gameObject, groundLeft, TouchKind.Enter);
				groundLeft = null;
			}
		}
	}

	public class PhysicMaterial : Object { }

	public class Collider : Component
	{
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public bool isTrigger;
		public PhysicMaterial material;
		public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}
	public class BoxCollider : Collider { public Vector3 center; public Vector3 size = Vector3.one; }
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f; public float height = 2f; }
	public class MeshCollider : Collider { public bool convex; public Mesh sharedMesh; }
	public class CharacterController : Collider
	{
		public bool isGrounded => true;
		public Vector3 velocity;
		public bool SimpleMove(Vector3 speed) { velocity = speed; transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime; return true; }
		public void Move(Vector3 motion) { transform.position += motion; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents => size * 0.5f;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		readonly GameObject other;
		readonly Collider otherCollider;
		public Collision(GameObject other, Collider collider) { this.other = other; otherCollider = collider; }
		public GameObject gameObject => other;
		public Transform transform => other.transform;
		public Collider collider => otherCollider;
		public Rigidbody rigidbody => otherCollider != null ? otherCollider.attachedRigidbody : other.GetComponent<Rigidbody>();
		public Vector3 relativeVelocity => rigidbody != null ? rigidbody.velocity : Vector3.zero;
		public ContactPoint[] contacts => new[] { new ContactPoint { point = other.transform.position, normal = Vector3.up, otherCollider = otherCollider } };
		public ContactPoint GetContact(int index) => contacts[index];
	}

	public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; }
	public class MeshFilter : Component { public Mesh mesh = new Mesh(); public Mesh sharedMesh; }

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture?.name ?? "" };
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = Vector2.one;
		public Material() { }
		public Material(Material source) { if (source != null) { shader = source.shader; mainTexture = source.mainTexture; foreach (var p in source.props) props[p.Key] = p.Value; name = source.name; } }
		public Material(Shader shader) { this.shader = shader; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string n, Color c) { props[n] = c; }
		public Color GetColor(string n) => props.TryGetValue(n, out object v) && v is Color c ? c : Color.white;
		public void SetFloat(string n, float f) { props[n] = f; }
		public float GetFloat(string n) => props.TryGetValue(n, out object v) && v is float f ? f : 0f;
		public void SetVector(string n, Vector4 v) { props[n] = v; }
		public Vector4 GetVector(string n) => props.TryGetValue(n, out object v) && v is Vector4 f ? f : new Vector4();
		public void SetTexture(string n, Texture t) { props[n] = t; }
		public Texture GetTexture(string n) => props.TryGetValue(n, out object v) ? v as Texture : null;
		public void SetTextureOffset(string n, Vector2 o) { if (n == "_MainTex") mainTextureOffset = o; props[n + "_ST"] = o; }
		public Vector2 GetTextureOffset(string n) => n == "_MainTex" ? mainTextureOffset : props.TryGetValue(n + "_ST", out object v) && v is Vector2 o ? o : Vector2.zero;
		public bool HasProperty(string n) => true;
		public void EnableKeyword(string k) { props["kw:" + k] = true; }
		public void DisableKeyword(string k) { props.Remove("kw:" + k); }
	}

	namespace Rendering
	{
		public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
	}

	public class Renderer : Component
	{
		bool on = true;
		Material[] mats = { new Material() };
		bool instanced;
		public bool enabled { get { return on; } set { on = value; } }
		public bool isVisible => on && gameObject.activeInHierarchy;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
		public bool receiveShadows = true;
		public int sortingOrder;
		/// <summary>Like the engine: reading material gives this renderer its own copy of the shared one.</summary>
		public Material material
		{
			get { if (!instanced) { mats = mats.Select(m => new Material(m)).ToArray(); instanced = true; } return mats[0]; }
			set { mats[0] = value; }
		}
		public Material sharedMaterial { get { return mats[0]; } set { mats[0] = value; instanced = false; } }
		public Material[] materials { get { var m = material; return mats; } set { mats = value; } }
		public Material[] sharedMaterials { get { return mats; } set { mats = value; instanced = false; } }
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class TrailRenderer : Renderer { public float time = 5f; public void Clear() { } }
	public class LineRenderer : Renderer { public int positionCount; public void SetPosition(int i, Vector3 p) { } }
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }

	public class AudioClip : Object { public float length = 1f; }

	/// <summary>Keeps the source's state; PlayedClips counts what it was asked to play with its volume, for the host and tests.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float time;
		bool playing, paused;
		public readonly List<string> PlayedClips = new List<string>();
		public bool isPlaying => playing && !paused;
		public void Play() { playing = true; paused = false; if (clip != null) PlayedClips.Add(clip.name); }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null && !mute && volume * volumeScale > 0) PlayedClips.Add(c.name); }
	}
	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object { public float length = 1f; public WrapMode wrapMode; }
	public enum AnimationBlendMode { Blend, Additive }
	[Serializable]
	public class AnimationState
	{
		public string name;
		public int layer;
		public AnimationBlendMode blendMode;
		public float speed = 1f, time, weight, length = 1f, normalizedTime;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationClip clip;
	}

	/// <summary>Legacy animation: remembers its clips and which one plays.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();   // a list, so that Instantiate copies the clips
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public string playing;
		public bool isPlaying => playing != null;
		public AnimationState this[string n]
		{
			get { AnimationState s = states.Find(x => x.name == n); if (s == null) states.Add(s = new AnimationState { name = n }); return s; }
		}
		public void AddClip(AnimationClip c, string n) { this[n].clip = c; }
		public bool Play() { playing = clip != null ? clip.name : "default"; return true; }
		public bool Play(string n) { playing = n; this[n].enabled = true; this[n].time = 0; return true; }
		public bool Play(string n, PlayMode mode) => Play(n);
		public void CrossFade(string n) { Play(n); }
		public void CrossFade(string n, float fadeLength) { Play(n); }
		public void Stop() { playing = null; }
		public void Stop(string n) { if (playing == n) playing = null; }
		public bool IsPlaying(string n) => playing == n;
		public IEnumerator GetEnumerator() => states.ToList().GetEnumerator();
	}

	public class RuntimeAnimatorController : Object { }
	public struct AnimatorStateInfo { public float normalizedTime, length; public bool IsName(string n) => false; }

	/// <summary>Mecanim animator: keeps its parameters and the last state played.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		public bool applyRootMotion;
		public string currentState;
		public void Play(string state) { currentState = state; }
		public void CrossFade(string state, float transitionDuration) { currentState = state; }
		public void Play(string state, int layer) { currentState = state; }
		public void Play(string state, int layer, float normalizedTime) { currentState = state; }
		public void SetTrigger(string n) { parameters[n] = true; }
		public void ResetTrigger(string n) { parameters.Remove(n); }
		public void SetBool(string n, bool v) { parameters[n] = v; }
		public bool GetBool(string n) => parameters.TryGetValue(n, out object v) && v is bool b && b;
		public void SetFloat(string n, float v) { parameters[n] = v; }
		public float GetFloat(string n) => parameters.TryGetValue(n, out object v) && v is float f ? f : 0f;
		public void SetInteger(string n, int v) { parameters[n] = v; }
		public int GetInteger(string n) => parameters.TryGetValue(n, out object v) && v is int i ? i : 0;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo();
	}

	/// <summary>Particles: whether the system plays, and its module settings.</summary>
	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying => playing;
		public bool isStopped => !playing;
		public bool isEmitting => playing;
		public int particleCount => playing ? 1 : 0;
		public int PlayCount { get; private set; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { playing = true; PlayCount++; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Play(false); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Stop(false); }
		public void Pause() { playing = false; }
		public void Clear() { }
		public void Emit(int count) { PlayCount++; }
		public MainModule main => new MainModule(this);
		public EmissionModule emission => new EmissionModule(this);
		internal Color startColorValue = Color.white;
		internal float startSpeedValue = 5f, startSizeValue = 1f, durationValue = 5f, simulationSpeedValue = 1f;
		internal bool loopValue = true, emissionEnabled = true;
		public Color startColor { get { return startColorValue; } set { startColorValue = value; } }
		public float startSpeed { get { return startSpeedValue; } set { startSpeedValue = value; } }
		public float startSize { get { return startSizeValue; } set { startSizeValue = value; } }
		public bool loop { get { return loopValue; } set { loopValue = value; } }
		public float duration => durationValue;

		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float c) { constant = c; }
			public static implicit operator MinMaxCurve(float c) => new MinMaxCurve(c);
		}
		public struct MinMaxGradient
		{
			public Color color;
			public MinMaxGradient(Color c) { color = c; }
			public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
		}
		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem p) { ps = p; }
			public MinMaxGradient startColor { get { return ps.startColorValue; } set { ps.startColorValue = value.color; } }
			public MinMaxCurve startSpeed { get { return ps.startSpeedValue; } set { ps.startSpeedValue = value.constant; } }
			public MinMaxCurve startSize { get { return ps.startSizeValue; } set { ps.startSizeValue = value.constant; } }
			public float duration { get { return ps.durationValue; } set { ps.durationValue = value; } }
			public bool loop { get { return ps.loopValue; } set { ps.loopValue = value; } }
			public float simulationSpeed { get { return ps.simulationSpeedValue; } set { ps.simulationSpeedValue = value; } }
		}
		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem p) { ps = p; }
			public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
		}
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public bool orthographic;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public int cullingMask = -1;
		public float depth;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
		public static Camera[] allCameras => Object.FindObjectsOfType<Camera>();
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = transform.InverseTransformPoint(p);
			float z = Math.Max(local.z, 0.01f), f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return new Vector3(Screen.width / 2f + local.x / z * f, Screen.height / 2f + local.y / z * f, local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return transform.TransformPoint(new Vector3((p.x - Screen.width / 2f) * p.z / f, (p.y - Screen.height / 2f) * p.z / f, p.z));
		}
	}

	public enum LightType { Spot, Directional, Point }
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public float spotAngle = 30f;
		public LightType type = LightType.Point;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public class Font : Object { }
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
		public TextAnchor anchor;
		public Font font;
	}
}

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>A curve through its keys, evaluated linearly between them.</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
				{
					float span = keys[i].time - keys[i - 1].time;
					return span <= 0 ? keys[i].value : Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / span);
				}
			return keys[keys.Length - 1].value;
		}
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
		public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
	}

	public class GUIStyle { public int fontSize; public GUIStyleState normal = new GUIStyleState(); }
	public class GUIStyleState { public Color textColor; }
	public static class GUI
	{
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
	}
}
