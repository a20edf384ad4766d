// Stand-in of the Unity engine, not Unity: only the members that the game's scripts, the example and
// the tests call, run by the small frame loop in Engine.cs. Nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class Object {
		public	virtual	string	name { get; set; }
		
		internal	Object	Clone () { return (Object)MemberwiseClone(); }
		
		// Only game objects are destroyed and copied here.
		public	static void Destroy (Object obj, float t = 0f) {
			GameObject go = (GameObject)obj;
			go.dieAt = Math.Min(go.dieAt, Time.time + t);
		}
		public	static Object Instantiate (Object original) {
			Transform t = ((GameObject)original).transform;
			return Instantiate(original, t.position, t.rotation);
		}
		public	static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Engine.Copy((GameObject)original);
			copy.transform.parentField = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy.Tree());
			return copy;
		}
	}
	
	public class GameObject : Object {
		public	string		tag = "Untagged";
		public	Transform	transform { get; private set; }
		public	bool		activeSelf { get; private set; } = true;
		
		internal	List<Component>	components = new List<Component>();
		internal	float	dieAt = float.MaxValue;
		internal	bool	destroyed;
		
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		
		// It and all its parents are active, and it is not destroyed.
		internal	bool	Live => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.Live);
		
		internal IEnumerable<GameObject> Tree () {
			yield return this;
			foreach (Transform t in transform)
				foreach (GameObject g in t.gameObject.Tree())
					yield return g;
		}
		
		public	void SetActive (bool value) {
			activeSelf = value;
			if (value) Engine.Wake(Tree());
		}
		public	T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public	T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
		public	ParticleSystem	particleSystem => GetComponent<ParticleSystem>();
		
		public	static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault(g => g.Live && g.name == name);
		}
		public	static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where(g => g.Live && g.tag == tag).ToArray();
		}
	}
	
	public class Component : Object {
		public	GameObject	gameObject { get; internal set; }
		public	Transform	transform => gameObject.transform;
		public	override	string	name { get => gameObject.name; set => gameObject.name = value; }
		public	ParticleSystem	particleSystem => GetComponent<ParticleSystem>();
		public	AudioSource		audio => GetComponent<AudioSource>();
		
		public	T GetComponent<T> () { return gameObject.GetComponent<T>(); }
		public	T GetComponentInChildren<T> () { return GetComponentsInChildren<T>().FirstOrDefault(); }
		/// <summary>
		/// This includes inactive children, unlike Unity's default, which skips them.
		/// </summary>
		public	T[] GetComponentsInChildren<T> () {
			return gameObject.Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}
	
	public class Behaviour : Component {
		public	bool	enabled = true;
	}
	
	public class MonoBehaviour : Behaviour {
		internal	bool	awoken, started;
		
		// Runs at once up to the first wait.
		public	void StartCoroutine (IEnumerator routine) {
			Engine.Resume(new Engine.Routine { owner = this, steps = routine });
		}
	}
	
	public class Transform : Component, IEnumerable {
		internal	Transform	parentField;
		internal	Vector3		local;
		internal	float		angle;
		
		public	Vector3	position {
			get { return parentField == null ? local : parentField.position + parentField.rotation.Turn(local); }
			set { local = parentField == null ? value : new Quaternion(-parentField.rotation.z).Turn(value - parentField.position); }
		}
		public	Quaternion	rotation {
			get { return new Quaternion(parentField == null ? angle : parentField.rotation.z + angle); }
			set { angle = parentField == null ? value.z : value.z - parentField.rotation.z; }
		}
		// Keeps the world position and rotation.
		public	Transform	parent {
			get { return parentField; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentField = value;
				position = p;
				rotation = r;
			}
		}
		public	IEnumerator GetEnumerator () {
			return Engine.objects.Where(g => g.transform.parentField == this).Select(g => g.transform).ToList().GetEnumerator();
		}
	}
	
	public struct Vector3 {
		public	float	x, y, z;
		
		public Vector3 (float x, float y, float z = 0f) {
			this.x = x; this.y = y; this.z = z;
		}
		public	static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public	static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}
	
	public struct Vector2 {
		public	float	x, y;
		
		public Vector2 (float x, float y) {
			this.x = x; this.y = y;
		}
		public	static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
		public	static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		
		public	static float Distance (Vector2 a, Vector2 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
		public	static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta) {
			float d = Distance(current, target);
			if (d <= maxDistanceDelta) return target;
			return new Vector2(current.x + (target.x - current.x) / d * maxDistanceDelta,
			                   current.y + (target.y - current.y) / d * maxDistanceDelta);
		}
	}
	
	// Turns about z only; z is in degrees.
	public struct Quaternion {
		internal	float	z;
		
		internal Quaternion (float z) { this.z = z; }
		
		public	static Quaternion	identity => new Quaternion(0f);
		public	Vector3	eulerAngles => new Vector3(0f, 0f, (z % 360f + 360f) % 360f);
		
		internal Vector3 Turn (Vector3 v) {
			double a = z * Math.PI / 180.0;
			return new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
		}
		static float Delta (Quaternion a, Quaternion b) { return ((b.z - a.z) % 360f + 540f) % 360f - 180f; }
		
		public	static Quaternion Euler (Vector3 euler) { return new Quaternion(euler.z); }
		/// <summary>
		/// Here t is not clamped, so values outside 0..1 overshoot; Unity's Lerp clamps t to 0..1.
		/// </summary>
		public	static Quaternion Lerp (Quaternion a, Quaternion b, float t) { return new Quaternion(a.z + Delta(a, b) * t); }
		// A negative maxDegreesDelta turns away from the target.
		public	static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta) {
			float d = Delta(from, to);
			return new Quaternion(from.z + Math.Sign(d) * Math.Min(Math.Abs(d), maxDegreesDelta));
		}
	}
	
	public struct Color {
		public	float	r, g, b, a;
		
		public Color (float r, float g, float b, float a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
	}
	
	public static class Mathf {
		public	static int Abs (int value) { return Math.Abs(value); }
	}
	
	public static class Random {
		static	System.Random	rng = new System.Random();
		
		public	static int Range (int min, int max) { return rng.Next(min, max); }
	}
	
	public static class Time {
		public	static float	time { get; internal set; }
		/// <summary>
		/// The value is fixed at 0.02 s here, even in Update, where Unity gives the real frame
		/// time.
		/// </summary>
		public	static float	deltaTime => Engine.STEP;
	}
	
	public static class Input {
		internal	static	bool	down, up, held;
		
		public	static	Vector3	mousePosition { get; internal set; }
		/// <summary>
		/// The button argument is ignored here, so every button reads the one finger; Unity tells
		/// buttons 0, 1 and 2 apart.
		/// </summary>
		public	static bool GetMouseButtonDown (int button) { return down; }
		public	static bool GetMouseButtonUp (int button) { return up; }
		public	static bool GetMouseButton (int button) { return held; }
	}
	
	// Kept as key=value lines in the working folder, read at each call.
	public static class PlayerPrefs {
		const	string	FILE = "playerprefs.txt";
		
		static Dictionary<string, int> Read () {
			if (!File.Exists(FILE)) return new Dictionary<string, int>();
			return File.ReadAllLines(FILE).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		}
		public	static int GetInt (string key, int defaultValue = 0) {
			return Read().TryGetValue(key, out int value) ? value : defaultValue;
		}
		public	static void SetInt (string key, int value) {
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FILE, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}
	
	public static class Debug {
		/// <summary>
		/// Messages go to standard output, which the tests capture and search; Unity writes them to
		/// its own log.
		/// </summary>
		public	static void Log (object message) { Console.WriteLine(message); }
	}
	
	public static class Application {
		/// <summary>
		/// The URL is only logged here; Unity opens it.
		/// </summary>
		public	static void OpenURL (string url) { Debug.Log("open " + url); }
	}
	
	public static class Social {
		public	static	ISocialPlatform	Active;
		public	static	ILocalUser		localUser => Active.localUser;
		
		public	static void ReportScore (long score, string board, Action<bool> callback) {
			if (Active == null) callback(false);
			else Active.ReportScore(score, board, callback);
		}
	}
	
	// The stand-in screen is in world units, with its origin at the camera.
	public class Camera : Behaviour {
		public	static	Camera	main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault();
		
		public	Vector3 ScreenToWorldPoint (Vector3 position) {
			return new Vector3(position.x + transform.position.x, position.y + transform.position.y, position.z);
		}
	}
	
	public class AudioSource : Behaviour {
		public	bool	mute;
	}
	
	public class Animator : Behaviour {
		/// <summary>
		/// The trigger is only logged here as "name: trigger", which the tests look for; Unity sets
		/// the animator parameter instead.
		/// </summary>
		public	void SetTrigger (string trigger) { Debug.Log(name + ": " + trigger); }
	}
	
	public class Sprite : Object {}
	
	public class SpriteRenderer : Component {
		public	Sprite	sprite;
		public	Color	color = new Color(1f, 1f, 1f, 1f);
	}
	
	public class TextMesh : Component {
		public	string	text;
	}
	
	public class TrailRenderer : Behaviour {}
	
	public class Collider2D : Behaviour {}
	
	public class CircleCollider2D : Collider2D {
		public	float	radius = 0.5f;
	}
	
	public class BoxCollider2D : Collider2D {
		public	Vector2	size = new Vector2(1f, 1f);
	}
	
	// Counts what it emitted.
	public class ParticleSystem : Component {
		public	bool	isPlaying { get; private set; }
		public	int		particleCount { get; private set; }
		
		public	void Play () { isPlaying = true; }
		public	void Emit (int count) { particleCount += count; }
	}
	
	public class WaitForSeconds {
		internal	float	seconds;
		
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	
	public class HideInInspectorAttribute : Attribute {}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser {
		void Authenticate (Action<bool> callback);
	}
	
	public interface ISocialPlatform {
		ILocalUser	localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
	}
}
