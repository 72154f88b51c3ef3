// Stand-in for the Unity engine: physics bodies and colliders (no collision detection: the host says
// when two objects touch), and the plain-state components for rendering, audio, animation,
// particles, cameras and lights. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, whose physics finds contacts itself, the engine calls Rigidbody.FixedStep each
	/// fixed step and the body takes its ground only from the engine's contact set. It calls
	/// Engine.Touch with Exit when it rises off that ground and with Enter when it falls back to
	/// its rest height.
	/// </summary>
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126 }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }

	/// <summary>A body that is not kinematic moves its transform by its velocity each fixed step.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		bool kinematic;
		public bool isKinematic
		{
			get { return kinematic; }
			set { bool was = kinematic; kinematic = value; if (value && !was && gameObject != null) Engine.BodyTurnedKinematic(this); }
		}
		public bool useGravity = true;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;
		public CollisionDetectionMode collisionDetectionMode;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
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

	public class Collider : Component
	{
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
		/// <summary>
		/// Here bounds is centred on the transform and takes its lossy scale as size, whatever the
		/// collider's shape, while Unity gives the world-space box around the shape itself.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }
	public class CapsuleCollider : Collider { }
	public class MeshCollider : Collider { public bool convex; }
	public class CharacterController : Collider
	{
		public Vector3 velocity;
		/// <summary>
		/// Unlike Unity, this SimpleMove applies no gravity and meets no obstacles, and it always
		/// returns true instead of whether the controller is grounded.
		/// </summary>
		public bool SimpleMove(Vector3 speed) { velocity = speed; transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime; return true; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider otherCollider;
	}

	public class Collision
	{
		readonly GameObject other;
		readonly Collider otherCollider;
		public Collision(GameObject other, Collider collider) { this.other = other; otherCollider = collider; }
		public GameObject gameObject => other;
		/// <summary>
		/// This gives one made-up contact at the other object's position with an upward normal,
		/// while Unity reports the real contact points.
		/// </summary>
		public ContactPoint[] contacts => new[] { new ContactPoint { point = other.transform.position, normal = Vector3.up, otherCollider = otherCollider } };
	}

	public class Shader : Object
	{
	}

	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture
	{
		public Texture2D() { }
	}
	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		/// <summary>
		/// The pivot is ignored here, unlike Unity, which keeps it on the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture?.name ?? "" };
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source) { if (source != null) { shader = source.shader; mainTexture = source.mainTexture; foreach (var p in source.props) props[p.Key] = p.Value; name = source.name; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string n, Color c) { props[n] = c; }
		public Color GetColor(string n) => props.TryGetValue(n, out object v) && v is Color c ? c : Color.white;
		public void SetVector(string n, Vector4 v) { props[n] = v; }
		public Vector4 GetVector(string n) => props.TryGetValue(n, out object v) && v is Vector4 f ? f : new Vector4();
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
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
		/// <summary>Like the engine: reading material gives this renderer its own copy of the shared one.</summary>
		public Material material
		{
			get { if (!instanced) { mats = mats.Select(m => new Material(m)).ToArray(); instanced = true; } return mats[0]; }
			set { mats[0] = value; }
		}
		public Material sharedMaterial { get { return mats[0]; } set { mats[0] = value; instanced = false; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class AudioClip : Object { }

	/// <summary>Keeps the source's state; PlayedClips counts what it was asked to play with its volume, for the host and tests.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		bool playing, paused;
		public readonly List<string> PlayedClips = new List<string>();
		public bool isPlaying => playing && !paused;
		public void Play() { playing = true; paused = false; if (clip != null) PlayedClips.Add(clip.name); }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null && !mute && volume * volumeScale > 0) PlayedClips.Add(c.name); }
	}
	public class AudioListener : Behaviour
	{
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public class AnimationClip : Object { }
	public enum AnimationBlendMode { Blend, Additive }
	[Serializable]
	public class AnimationState
	{
		public string name;
		public int layer;
		public AnimationBlendMode blendMode;
		public float speed = 1f, time, weight, normalizedTime;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationClip clip;
	}

	/// <summary>Legacy animation: remembers its clips and which one plays.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();   // a list, so that Instantiate copies the clips
		public string playing;
		public AnimationState this[string n]
		{
			// An unknown name adds a new empty state here, where Unity's indexer gives null.
			get { AnimationState s = states.Find(x => x.name == n); if (s == null) states.Add(s = new AnimationState { name = n }); return s; }
		}
		public void AddClip(AnimationClip c, string n) { this[n].clip = c; }
		/// <summary>
		/// This always returns true, even for a name with no clip, where Unity's Play returns
		/// false.
		/// </summary>
		public bool Play(string n) { playing = n; this[n].enabled = true; this[n].time = 0; return true; }
		public IEnumerator GetEnumerator() => states.ToList().GetEnumerator();
	}

	/// <summary>Mecanim animator: keeps its parameters and the last state played.</summary>
	public class Animator : Behaviour
	{
		public string currentState;
		public void CrossFade(string state, float transitionDuration) { currentState = state; }
	}

	/// <summary>Particles: whether the system plays, and its module settings.</summary>
	public class ParticleSystem : Component
	{
		public MainModule main => new MainModule(this);
		internal float startSizeValue = 1f, durationValue = 5f;

		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float c) { constant = c; }
			public static implicit operator MinMaxCurve(float c) => new MinMaxCurve(c);
		}
		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem p) { ps = p; }
			public MinMaxCurve startSize { get { return ps.startSizeValue; } set { ps.startSizeValue = value.constant; } }
			public float duration { get { return ps.durationValue; } set { ps.durationValue = value; } }
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public int cullingMask = -1;
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
		public static Camera[] allCameras => Object.FindObjectsOfType<Camera>();
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = transform.InverseTransformPoint(p);
			float z = Math.Max(local.z, 0.01f), f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return new Vector3(Screen.width / 2f + local.x / z * f, Screen.height / 2f + local.y / z * f, local.z);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class TextMesh : Component
	{
		public string text = "";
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
		/// <summary>
		/// Values run in straight lines between keys, while Unity interpolates with each key's
		/// tangents, so results between keys differ.
		/// </summary>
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
		/// <summary>
		/// This is a straight line from v0 to v1, while Unity's EaseInOut gives flat tangents at
		/// both ends, so its curve eases.
		/// </summary>
		public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
	}

	public class GUIStyle { public int fontSize; public GUIStyleState normal = new GUIStyleState(); }
	public class GUIStyleState { public Color textColor; }
	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { }
	}
}
