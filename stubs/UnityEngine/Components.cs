// Stand-in for Unity's physics, rendering, audio, animation and particle components: plain
// state (nothing is drawn or heard), Rigidbody moved by its velocity, Raycast against the
// colliders' bounds, and the layers' names. A prefab template is not in the world; its instances are.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Road", "Moto", "PlayerMoto", "Brake" };
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public class Rigidbody : Component
	{
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic;
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddForce(Vector3 f) { if (!isKinematic) velocity += f * Time.fixedDeltaTime / mass; }
		internal override void added() { if (!gameObject.isPrefab) Physics.bodies.Add(this); }
		internal override void removed() { Physics.bodies.Remove(this); }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) if (t.rigidbody) return t.rigidbody; return null; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		/// <summary>The collider as an oriented box: centre, axes and half sizes.</summary>
		internal virtual void box(out Vector3 centre, out Vector3[] axes, out Vector3 half)
		{
			Bounds b = bounds;
			centre = b.center;
			axes = new[] { Vector3.right, Vector3.up, Vector3.forward };
			half = b.extents;
		}
		internal override void added() { if (!gameObject.isPrefab) Physics.colliders.Add(this); }
		internal override void removed() { Physics.colliders.Remove(this); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override void box(out Vector3 centre, out Vector3[] axes, out Vector3 half)
		{
			Quaternion r = transform.rotation;
			centre = transform.TransformPoint(center);
			axes = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
			half = Vector3.Scale(transform.lossyScale, size) * 0.5f;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
		}
		public override Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(transform.lossyScale, size), e = Vector3.zero;
				for (int i = 0; i < 8; i++)
				{
					Vector3 c = transform.rotation * new Vector3((i & 1) == 0 ? -s.x : s.x, (i & 2) == 0 ? -s.y : s.y, (i & 4) == 0 ? -s.z : s.z) * 0.5f;
					e = new Vector3(Math.Max(e.x, Math.Abs(c.x)), Math.Max(e.y, Math.Abs(c.y)), Math.Max(e.z, Math.Abs(c.z)));
				}
				return new Bounds(transform.TransformPoint(center), e * 2);
			}
		}
	}

	public struct JointSpring { public float spring, damper, targetPosition; }
	public struct WheelFrictionCurve { public float extremumSlip, asymptoteSlip, asymptoteValue, stiffness; }

	public struct WheelHit
	{
		public Vector3 point;
		public Collider collider;
		public Vector3 sidewaysDir;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.1f, mass = 1;
		public float motorTorque, brakeTorque, steerAngle, rpm;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;
		/// <summary>The ground under the wheel, within its radius and suspension.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			RaycastHit rh;
			if (!Physics.Raycast(transform.position, Vector3.down, out rh, radius + suspensionDistance + 0.5f)) return false;
			Vector3 forward = transform.forward;
			hit = new WheelHit { point = rh.point, collider = rh.collider, sidewaysDir = Vector3.Cross(Vector3.up, forward).normalized };
			return true;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}


	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		internal static List<Rigidbody> bodies = new List<Rigidbody>();
		internal static List<Collider> colliders = new List<Collider>();
		static HashSet<int> ignored = new HashSet<int>();

		public static void IgnoreLayerCollision(int a, int b, bool ignore)
		{
			int key = Math.Min(a, b) * 32 + Math.Max(a, b);
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}
		public static bool GetIgnoreLayerCollision(int a, int b) { return ignored.Contains(Math.Min(a, b) * 32 + Math.Max(a, b)); }

		/// <summary>
		/// With no mask given, these overloads use -1 and so also hit objects on the "Ignore
		/// Raycast" layer, unlike Unity, whose default mask leaves that layer out.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(origin, direction, out h, distance, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int mask) { RaycastHit h; return Raycast(origin, direction, out h, distance, mask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(origin, direction, out hit, distance, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int mask)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Collider c in colliders.ToArray())
			{
				if (c.destroyed || !c.enabled || c is WheelCollider || !c.gameObject.activeInHierarchy || (mask & (1 << c.gameObject.layer)) == 0) continue;
				float t;
				if (intersect(c, origin, d, out t) && t <= best)
				{
					best = t;
					found = true;
					hit = new RaycastHit { point = origin + d * t, collider = c };
				}
			}
			return found;
		}
		/// <summary>The ray against the collider's oriented box; a ray starting inside misses it, as in Unity.</summary>
		static bool intersect(Collider c, Vector3 origin, Vector3 direction, out float t)
		{
			Vector3 centre, half;
			Vector3[] axes;
			c.box(out centre, out axes, out half);
			float near = 0, far = float.PositiveInfinity;
			bool inside = true;
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = Vector3.Dot(origin - centre, axes[i]), d = Vector3.Dot(direction, axes[i]), h = half[i];
				inside &= Math.Abs(o) <= h;
				if (Math.Abs(d) < 1e-8f) { if (Math.Abs(o) > h) return false; continue; }
				float a = (-h - o) / d, b = (h - o) / d;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
				if (near > far) return false;
			}
			t = near;
			return !inside;
		}

		/// <summary>
		/// One fixed step. A body with wheel colliders rides flat ground at its height: the wheels'
		/// motor and brake torques change its speed along its forward, the steered wheel turns it
		/// (wheelbase from the wheels' spacing), its drag slows it. Other bodies move by their
		/// velocity. Then colliders' bounds that meet or part give the trigger and collision messages.
		/// </summary>
		internal static void step(float dt)
		{
			foreach (Rigidbody b in bodies.ToArray())
			{
				if (b.destroyed || b.isKinematic || !b.gameObject.activeInHierarchy) continue;
				WheelCollider[] wheels = b.GetComponentsInChildren<WheelCollider>().Where(w => w.enabled && !w.destroyed).ToArray();
				if (wheels.Length > 0) drive(b, wheels, dt);
				b.transform.position += b.velocity * dt;
			}
			// Overlapping solid colliders here only get Enter and Exit messages and pass through
			// each other, unlike Unity, which pushes them apart; no Stay message is ever sent,
			// unlike Unity's OnTriggerStay and OnCollisionStay.
			contact();
		}

		static void drive(Rigidbody b, WheelCollider[] wheels, float dt)
		{
			Vector3 forward = b.transform.forward;
			forward.y = 0;
			forward.Normalize();
			float speed = Vector3.Dot(b.velocity, forward), force = 0, brake = 0, steer = 0, front = float.MinValue, back = float.MaxValue;
			foreach (WheelCollider w in wheels)
			{
				force += w.motorTorque / w.radius;
				brake += Math.Abs(w.brakeTorque) / w.radius;
				if (Math.Abs(w.steerAngle) > Math.Abs(steer)) steer = w.steerAngle;
				float along = Vector3.Dot(w.transform.position - b.transform.position, forward);
				front = Math.Max(front, along);
				back = Math.Min(back, along);
			}
			speed += force / b.mass * dt;
			float slow = brake / b.mass * dt;
			speed = Math.Abs(speed) <= slow ? 0 : speed - Math.Sign(speed) * slow;
			speed *= Mathf.Clamp01(1 - b.drag * dt);
			float wheelbase = Math.Max(front - back, 0.5f);
			b.transform.Rotate(0, speed * Mathf.Tan(steer * Mathf.Deg2Rad) / wheelbase * Mathf.Rad2Deg * dt, 0, Space.World);
			forward = b.transform.forward;
			forward.y = 0;
			b.velocity = forward.normalized * speed;
			foreach (WheelCollider w in wheels) w.rpm = speed / (2 * Mathf.PI * w.radius) * 60;
		}

		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		static void contact()
		{
			Collider[] all = colliders.Where(c => !c.destroyed && c.enabled && !(c is WheelCollider) && c.gameObject.activeInHierarchy).ToArray();
			Bounds[] bounds = all.Select(c => c.bounds).ToArray();
			var boxes = all.Select(c => { Vector3 m, h; Vector3[] a; c.box(out m, out a, out h); return Tuple.Create(m, a, h); }).ToArray();
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					// Two kinematic bodies with solid colliders still get OnCollision messages
					// here, unlike Unity, which sends none between kinematic bodies.
					if ((ra == null && rb == null) || ra == rb || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
					if (!bounds[i].Intersects(bounds[j]) || !overlap(boxes[i], boxes[j])) continue;
					var pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					if (!touching.Contains(pair)) message(a, b, "Enter");
				}
			foreach (var pair in touching)
				if (!now.Contains(pair) && !pair.Key.destroyed && !pair.Value.destroyed) message(pair.Key, pair.Value, "Exit");
			touching = now;
		}
		/// <summary>Separating axis test of two oriented boxes.</summary>
		static bool overlap(Tuple<Vector3, Vector3[], Vector3> a, Tuple<Vector3, Vector3[], Vector3> b)
		{
			var axes = a.Item2.Concat(b.Item2).ToList();
			foreach (Vector3 u in a.Item2) foreach (Vector3 v in b.Item2) axes.Add(Vector3.Cross(u, v));
			Vector3 d = b.Item1 - a.Item1;
			foreach (Vector3 axis in axes)
			{
				if (axis.sqrMagnitude < 1e-8f) continue;
				Func<Tuple<Vector3, Vector3[], Vector3>, float> reach = box =>
					Math.Abs(Vector3.Dot(box.Item2[0], axis)) * box.Item3.x + Math.Abs(Vector3.Dot(box.Item2[1], axis)) * box.Item3.y + Math.Abs(Vector3.Dot(box.Item2[2], axis)) * box.Item3.z;
				if (Math.Abs(Vector3.Dot(d, axis)) > reach(a) + reach(b)) return false;
			}
			return true;
		}

		static void message(Collider a, Collider b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			foreach (var side in new[] { new[] { a, b }, new[] { b, a } })
			{
				Collider self = side[0], other = side[1];
				object arg = trigger ? (object)other : new Collision { collider = other };
				foreach (GameObject g in new[] { self.gameObject, self.attachedRigidbody != null ? self.attachedRigidbody.gameObject : null }.Distinct())
					if (g != null && g.activeInHierarchy) g.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, arg, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

	public class Camera : Behaviour
	{
		public static Camera main { get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g == null ? null : g.camera; } }
		public float fieldOfView = 60, depth, orthographicSize = 5;
		float? setAspect;
		/// <summary>The pixel rect's width over its height, until it is set.</summary>
		public float aspect { get { return setAspect ?? (float)pixelWidth / pixelHeight; } set { setAspect = value; } }
		public bool orthographic;
		public int cullingMask = -1;
		public float[] layerCullDistances = new float[32];
		public Rect rect = new Rect(0, 0, 1, 1);
		public Color backgroundColor;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;
		/// <summary>
		/// A camera's targetTexture is ignored here, so its pixel size always comes from the
		/// screen, unlike Unity, which uses the texture's size when rendering into one.
		/// </summary>
		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = pixelHeight * 0.5f, w = pixelWidth * 0.5f;
			if (orthographic) return new Vector3(w + v.x / orthographicSize * h, h + v.y / orthographicSize * h, v.z);
			float f = h / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return v.z == 0 ? Vector3.zero : new Vector3(w + v.x / v.z * f, h + v.y / v.z * f, v.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			float h = pixelHeight * 0.5f, w = pixelWidth * 0.5f;
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3((p.x - w) / h * orthographicSize, (p.y - h) / h * orthographicSize, 0), transform.forward);
			float f = h / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Ray(transform.position, transform.TransformDirection(new Vector3(p.x - w, p.y - h, f)));
		}
		public void CopyFrom(Camera c)
		{
			fieldOfView = c.fieldOfView; depth = c.depth;
			orthographic = c.orthographic; orthographicSize = c.orthographicSize; cullingMask = c.cullingMask; rect = c.rect;
			backgroundColor = c.backgroundColor; clearFlags = c.clearFlags; aspect = c.aspect;
			transform.position = c.transform.position; transform.rotation = c.transform.rotation;
		}
	}

	public class Renderer : Component
	{
		Material[] mats = { new Material() };
		public bool enabled = true;
		/// <summary>
		/// material returns the same object as sharedMaterial here, unlike Unity, which gives each
		/// renderer its own copy on first access.
		/// </summary>
		public Material material { get { return mats[0]; } set { mats[0] = value; } }
		public Material sharedMaterial { get { return mats[0]; } set { mats[0] = value; } }

	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh = new Mesh(); public Transform[] bones = new Transform[0]; }
	public class MeshFilter : Component
	{
		Mesh m = new Mesh();
		/// <summary>
		/// mesh is the same object as sharedMesh here, unlike Unity, which duplicates the shared
		/// mesh on first access to mesh.
		/// </summary>
		public Mesh mesh { get { return m; } set { m = value; } }
		public Mesh sharedMesh { get { return m; } set { m = value; } }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
		public void RecalculateBounds()
		{
			bounds = vertices.Length == 0 ? new Bounds() : new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) bounds.Encapsulate(v);
		}
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public Material() { }
		public Material(Shader s) { shader = s; }
		public Material(Material m) { shader = m.shader; props = new Dictionary<string, object>(m.props); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { object v; return props.TryGetValue("_MainTex_ST", out v) ? (Vector2)v : Vector2.one; } set { props["_MainTex_ST"] = value; } }
		public void SetColor(string n, Color c) { props[n] = c; }
		public Color GetColor(string n) { object v; return props.TryGetValue(n, out v) ? (Color)v : Color.white; }
		public void SetTexture(string n, Texture t) { props[n] = t; }
		public Texture GetTexture(string n) { object v; return props.TryGetValue(n, out v) ? (Texture)v : null; }
		public void SetTextureOffset(string n, Vector2 o) { props[n + "_Offset"] = o; }
		public Vector2 GetTextureOffset(string n) { object v; return props.TryGetValue(n + "_Offset", out v) ? (Vector2)v : Vector2.zero; }
	}

	public enum RenderTextureFormat { ARGB32 = 0 }

	public class Texture : Object
	{
		public int width = 1, height = 1;
	}
	public class Texture2D : Texture { }
	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTexture(int w, int h, int depth) { width = w; height = h; this.depth = depth; }
		public RenderTexture(int w, int h, int depth, RenderTextureFormat f) : this(w, h, depth) { }
	}

	public class Skybox : Behaviour { public Material material; }
	public class LightmapData { public Texture2D lightmapFar; }
	public class LightProbes : Object { }
	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
		public static LightProbes lightProbes;
	}
	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Material skybox;
	}

	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material = new Material();
		public Color color = Color.white;
	}
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class AudioClip : Object { public float length = 1; }
	/// <summary>Plays for its clip's length (1 s for a placeholder) unless it loops; from Awake when set to play on awake.</summary>
	public class AudioSource : Behaviour
	{
		bool playingState;
		float playedAt;
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake;
		public bool isPlaying
		{
			// With no clip, a source counts as playing for 1 second here, unlike Unity, where Play
			// without a clip plays nothing.
			get { return playingState && enabled && gameObject.activeInHierarchy && (loop || Time.realtimeSinceStartup - playedAt < (clip != null ? clip.length : 1)); }
		}
		void Awake() { if (playOnAwake) Play(); }
		public void Play() { playingState = true; playedAt = Time.realtimeSinceStartup; }
		public void Stop() { playingState = false; }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationClip : Object { public float length = 1; public WrapMode wrapMode; }

	public class AnimationState
	{
		public string name;
		public float time, speed = 1, weight, length = 1;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public AnimationClip clip = new AnimationClip();
	}

	/// <summary>Animations of any clip name; a clip plays for its length (1 s) unless it loops.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// An unknown name creates a new state here, so the indexer never gives null and
				// Play always returns true, unlike Unity, which gives null and false for a clip it
				// does not have.
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
				return s;
			}
		}
		public bool isPlaying { get { return states.Values.Any(s => s.enabled && (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.wrapMode == WrapMode.ClampForever || s.time < s.length)); } }
		public bool Play() { return Play(clip != null ? clip.name : states.Keys.FirstOrDefault() ?? ""); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			// Every state is stopped, whatever its layer, unlike Unity's StopSameLayer, which
			// stops only the states on the played one's layer.
			foreach (AnimationState s in states.Values) s.enabled = false;
			AnimationState st = this[name];
			st.enabled = true;
			st.time = 0;
			st.weight = 1;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// The fade time is ignored and the clip switches at once, unlike Unity, which blends over
		/// the fade.
		/// </summary>
		public void CrossFade(string name, float fade) { Play(name); }
		public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }
		public void Stop(string name) { this[name].enabled = false; }
		public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
		void Update()
		{
			foreach (AnimationState s in states.Values)
				if (s.enabled) s.time += Time.deltaTime * s.speed;
		}
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>A curve through its keys, linear between them and flat beyond the ends.</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public int length { get { return keys.Length; } }
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool loop = true;
		/// <summary>
		/// A system stays playing until Stop, even with loop off, unlike Unity, where a non-looping
		/// system stops when its duration runs out.
		/// </summary>
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}
}
