// Stand-in of the Unity host's frame loop, not Unity: runs the scene's behaviours in frames of 0.02 s,
// in Unity's order, and feeds them the finger's touches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Engine
{
	internal	const	float	STEP = 0.02f;
	
	internal class Routine {
		public	MonoBehaviour	owner;
		public	IEnumerator		steps;
		public	float			at;
	}
	
	internal	static	List<GameObject>	objects = new List<GameObject>();
	static	List<Routine>	routines = new List<Routine>();
	static	HashSet<(Collider2D, Collider2D)>	touching = new HashSet<(Collider2D, Collider2D)>();
	static	int		frames;
	
	public	static void Reset () {
		objects.Clear();
		routines.Clear();
		touching.Clear();
		frames = 0;
		Time.time = 0f;
		Input.down = Input.up = Input.held = false;
		Input.mousePosition = default;
		Social.Active = null;
	}
	
	// Puts the finger down at, or moves it to, a world point.
	public	static void Press (float x, float y) {
		Vector3 cam = Camera.main.transform.position;
		Input.mousePosition = new Vector3(x - cam.x, y - cam.y);
		if (!Input.held) Input.down = Input.held = true;
	}
	public	static void Release () {
		if (Input.held) Input.up = true;
		Input.held = false;
	}
	public	static void Run (float seconds) {
		for (int i = (int)Math.Round(seconds / STEP); i > 0; i--)
			Frame();
	}
	
	static void Frame () {
		Time.time = ++frames * STEP;
		Wake(objects);
		foreach (MonoBehaviour b in Behaviours(objects))
			if (b.awoken && !b.started && Runs(b)) {
				b.started = true;
				Call(b, "Start");
			}
		Each("FixedUpdate");
		Triggers();
		if (Input.down) Taps();
		Each("Update");
		
		foreach (Routine r in routines.ToList())
			if (!r.owner.gameObject.Live) routines.Remove(r);
			else if (r.at <= Time.time) Resume(r);
		
		foreach (GameObject g in objects.Where(g => g.dieAt <= Time.time).ToList())
			foreach (GameObject d in g.Tree().ToList()) {
				d.destroyed = true;
				objects.Remove(d);
			}
		Input.down = Input.up = false;
	}
	
	internal static void Wake (IEnumerable<GameObject> tree) {
		foreach (MonoBehaviour b in Behaviours(tree))
			if (!b.awoken && b.gameObject.Live) {
				b.awoken = true;
				Call(b, "Awake");
			}
	}
	
	internal static void Resume (Routine r) {
		if (r.steps.MoveNext()) {
			r.at = Time.time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0f);
			if (!routines.Contains(r)) routines.Add(r);
		}else
			routines.Remove(r);
	}
	
	// Copies an object and its children; fields that point into the copied tree point into the copy.
	internal static GameObject Copy (GameObject original) {
		Dictionary<object, object> map = new Dictionary<object, object>();
		List<GameObject> tree = original.Tree().ToList();
		foreach (GameObject g in tree) {
			map[g] = g.Clone();
			foreach (Component c in g.components)
				map[c] = c.Clone();
		}
		foreach (object o in map.Values)
			for (Type t = o.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(o);
					if (v != null && map.TryGetValue(v, out object copied)) f.SetValue(o, copied);
				}
		foreach (GameObject g in tree) {
			GameObject copy = (GameObject)map[g];
			copy.components = g.components.Select(c => (Component)map[c]).ToList();
			objects.Add(copy);
		}
		return (GameObject)map[original];
	}
	
	static List<MonoBehaviour> Behaviours (IEnumerable<GameObject> of) {
		return of.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
	}
	static List<Collider2D> Colliders () {
		return objects.SelectMany(g => g.components.OfType<Collider2D>()).ToList();
	}
	static bool Runs (Behaviour b) { return b.enabled && b.gameObject.Live; }
	
	static void Each (string method) {
		foreach (MonoBehaviour b in Behaviours(objects))
			if (b.started && Runs(b)) Call(b, method);
	}
	static void Call (Component c, string method, params object[] args) {
		c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
	}
	static void CallAll (GameObject g, string method, params object[] args) {
		foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
			Call(b, method, args);
	}
	
	// Each circle gets OnTriggerEnter2D once for each collider that it starts to overlap.
	static void Triggers () {
		HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
		List<Collider2D> all = Colliders();
		// Only circles receive OnTriggerEnter2D here, and only for their own side of a pair, with
		// no trigger flag or Rigidbody2D checked. Unity sends the message to both objects of an
		// overlapping pair and needs a trigger collider and a Rigidbody2D.
		foreach (CircleCollider2D c in all.OfType<CircleCollider2D>())
			foreach (Collider2D o in all)
				if (o != c && Runs(c) && Runs(o) && Hits(c.transform.position, c.radius, o)
					&& now.Add((c, o)) && !touching.Contains((c, o)))
					CallAll(c.gameObject, "OnTriggerEnter2D", o);
		touching = now;
	}
	
	static void Taps () {
		Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Every live collider under the point gets OnMouseDown in the same frame, unlike Unity,
		// which sends it only to the collider its ray hits.
		foreach (Collider2D c in Colliders().Where(c => Runs(c) && Hits(p, 0f, c)).ToList())
			CallAll(c.gameObject, "OnMouseDown");
	}
	
	// Does a circle at p with radius r touch the collider? A box turns with its object.
	static bool Hits (Vector3 p, float r, Collider2D o) {
		Vector3 at = o.transform.position;
		if (o is CircleCollider2D circle)
			return Vector2.Distance(p, at) <= r + circle.radius;
		Vector2 size = ((BoxCollider2D)o).size;
		Vector3 l = new Quaternion(-o.transform.rotation.z).Turn(p - at);
		float dx = Math.Max(Math.Abs(l.x) - size.x / 2f, 0f), dy = Math.Max(Math.Abs(l.y) - size.y / 2f, 0f);
		return dx * dx + dy * dy <= r * r;
	}
}
