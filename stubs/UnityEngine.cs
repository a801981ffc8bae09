// A plain stand-in for the Unity engine, which can't be had here: only the members that src/ and the start call.
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 forward => new(0, 0, 1);
		public float magnitude => MathF.Sqrt(Dot(this, this));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 MoveTowards(Vector3 a, Vector3 b, float d) => (b - a).magnitude <= d ? b : a + (b - a) * (d / (b - a).magnitude);
	}

	public struct Quaternion {
		N.Quaternion q;
		Quaternion(N.Quaternion q) { this.q = q; }
		public static Quaternion identity => new(N.Quaternion.Identity);
		public static Quaternion LookRotation(Vector3 f) => new(N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.x, f.z), -MathF.Asin(f.y / f.magnitude), 0));
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new(N.Quaternion.Slerp(a.q, b.q, t));
		public static Vector3 operator *(Quaternion r, Vector3 v) {
			var w = N.Vector3.Transform(new(v.x, v.y, v.z), r.q);
			return new(w.X, w.Y, w.Z);
		}
	}

	public class Object {
		public string name;
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Tag and layer are not copied and no Start is sent, whereas Unity copies both and
			// calls Start on the new object.
			var g = new GameObject(original.name);
			foreach (var c in ((GameObject)original).components.Skip(1)) g.Add((Component)c.MemberwiseClone());
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}
		/// <summary>
		/// The object goes at once, where Unity waits until the end of the frame, and a component
		/// passed here removes nothing.
		/// </summary>
		public static void Destroy(Object o) => GameObject.scene.Remove(o as GameObject);
	}

	public class GameObject : Object {
		public static List<GameObject> scene = new();	// every object made or instantiated
		internal List<Component> components = new();
		public string tag;
		public int layer;
		public bool activeSelf = true;
		public GameObject(string name) { this.name = name; Add(new Transform()); scene.Add(this); }
		internal Component Add(Component c) { c.gameObject = this; components.Add(c); return c; }
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;
		public Transform transform => GetComponent<Transform>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		// Reaches private methods too, as the engine does.
		public void SendMessage(string methodName, object value = null) {
			// A name that no component has does nothing here, where Unity logs an error by
			// default.
			foreach (var c in components.ToArray())
				c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, value == null ? null : new[] { value });
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Quaternion localRotation => rotation;
		public Vector3 forward => rotation * Vector3.forward;
	}

	public class Collider : Component { public bool isTrigger; }
	public class SphereCollider : Collider { public float radius; }
	public class Collision { public GameObject gameObject; }
	public class AudioClip : Object { }
	public class Material : Object { }

	public class LineRenderer : Component {
		Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public Vector3 GetPosition(int index) => positions[index];
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float pitch = 1;
		public bool loop, isPlaying;
		public void Play() => isPlaying = clip != null;
		public void Stop() => isPlaying = false;
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic;
		public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force * (1 / mass);
	}

	public static class Time { public static float deltaTime; }

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Physics {
		// True where a sphere collider on a layer in the mask lies across the segment.
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) => GameObject.scene.Any(g => {
			var c = g.GetComponent<SphereCollider>();
			Vector3 ab = end - start, p = g.transform.position - start;
			float t = Math.Clamp(Vector3.Dot(p, ab) / Vector3.Dot(ab, ab), 0, 1);
			return c != null && (layerMask & 1 << g.layer) != 0 && (ab * t - p).magnitude <= c.radius;
		});
	}

	public static class Resources {
		// A .wav as an AudioClip, a .prefab as a GameObject, outside the scene, with the components it lists.
		public static Object Load(string path) {
			var f = AppContext.BaseDirectory + "Resources/" + path;
			if (File.Exists(f + ".wav")) return new AudioClip { name = path };
			if (!File.Exists(f + ".prefab")) return null;
			var g = new GameObject(path);
			GameObject.scene.Remove(g);
			foreach (var l in File.ReadLines(f + ".prefab"))
				if (l != "GameObject:" && l != "Transform:" && char.IsUpper(l.FirstOrDefault()) && l.EndsWith(":"))
					g.Add((Component)Activator.CreateInstance(Type.GetType("UnityEngine." + l.TrimEnd(':'))));
			return g;
		}
	}
}
