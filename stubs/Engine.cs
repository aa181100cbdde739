// Stand-in for the Unity engine's object model and player loop, not the engine: only the members
// the game's scripts call, plus Engine, the calls the host uses to build scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;

		/// <summary>
		/// Destruction here happens at once and takes only a GameObject, so a component throws on
		/// the cast. Unity's Destroy also takes components and finishes at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);
		public static void DestroyObject(Object obj) => Destroy(obj);
		/// <summary>
		/// A component argument throws on the cast here. Unity accepts one and keeps that
		/// component's object.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object FindObjectOfType(Type type) => Engine.FindAll<Component>().FirstOrDefault(type.IsInstanceOfType);

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, active = original.active };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = original.transform.localScale;
			// Only the original's own components are copied, as shallow member copies, and its
			// children are left out. Unity's Instantiate copies the whole hierarchy.
			foreach (var c in original.components.Skip(1))
			{
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
			}
			if (!Engine.building && copy.activeInHierarchy) copy.components.ForEach(Engine.Activate);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, kept;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool CompareTag(string tag) => this.tag == tag;
		public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (!Engine.building && activeInHierarchy) Engine.Activate(c);
			return c;
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			var tree = Engine.Tree(this).ToList();
			var before = tree.Select(g => g.activeInHierarchy).ToList();
			active = value;
			for (int i = 0; i < tree.Count; i++)
			{
				if (Engine.building || before[i] == tree[i].activeInHierarchy) continue;
				foreach (var c in tree[i].components.ToList())
				{
					if (value) Engine.Activate(c);
					else Engine.Deactivate(c);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public T GetComponentInParent<T>() where T : Component
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && !Engine.building && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.Step(c);
			return c;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Vector3 pos;
		/// <summary>
		/// Setting rotation or localScale does not reach the children here; only position changes
		/// follow. In Unity, child transforms turn and scale with their parent.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public void Translate(Vector3 translation) => position += translation;

		// Children follow when the transform moves.
		public Vector3 position
		{
			get => pos;
			set
			{
				var delta = value - pos;
				pos = value;
				foreach (var child in children) child.position += delta;
			}
		}

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	/// <summary>
	/// The host's handle on the stand-in: builds scenes, runs frames and counts the errors that
	/// messages threw.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;

		public static int Errors { get; private set; }

		/// <summary>
		/// Runs a scene builder; as in the engine, Awake and OnEnable wait until the whole scene
		/// exists.
		/// </summary>
		public static void Build(Action build)
		{
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (var g in objects.ToList())
				if (g.activeInHierarchy)
					foreach (var c in g.components.Where(c => !c.awoken).ToList()) Activate(c);
		}

		/// <summary>
		/// One frame: pending Starts, Updates, due Invokes and coroutines, then trigger messages.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.NextFrame();
			for (int pass = 0; pass < 10; pass++)
			{
				var pending = Behaviours().Where(b => !b.started).ToList();
				if (pending.Count == 0) break;
				foreach (var b in pending.Where(Running))
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (var b in Behaviours().Where(b => b.started).ToList())
				if (Running(b)) Send(b, "Update");
			foreach (var due in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(due);
				if (due.owner != null) Send(due.owner, due.method);
			}
			foreach (var c in coroutines.Where(c => c.resumeAt <= Time.time).ToList())
			{
				coroutines.Remove(c);
				if (c.owner != null && c.owner.gameObject.activeInHierarchy) Step(c);
			}
			Triggers();
		}

		/// <summary>
		/// Destroys every object, kept ones too, and forgets queued work: a fresh start.
		/// </summary>
		public static void Reset()
		{
			DestroyScene(keepKept: false);
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			contacts.Clear();
			Resources.assets.Clear();
			SceneManagement.SceneManager.scenes.Clear();
			Input.NextFrame();
			Time.time = 0;
			Errors = 0;
		}

		public static void Report(Exception e)
		{
			Errors++;
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
		}

		/// <summary>
		/// The components of that type on active objects, in creation order.
		/// </summary>
		public static IEnumerable<T> FindAll<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();

		/// <summary>
		/// Destroys the root objects, newest first, with their children; kept ones stay if asked.
		/// </summary>
		internal static void DestroyScene(bool keepKept)
		{
			foreach (var g in objects.Where(g => g.transform.parent == null && !(keepKept && g.kept)).Reverse().ToList()) Destroy(g);
		}

		internal static IEnumerable<GameObject> Tree(GameObject g) =>
			new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));

		static IEnumerable<MonoBehaviour> Behaviours() => FindAll<MonoBehaviour>().Where(b => b.awoken && b.enabled);

		static bool Running(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		internal static void Activate(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			if (!(c is Behaviour b) || b.enabled) Send(c, "OnEnable");
		}

		internal static void Deactivate(Component c)
		{
			if (c.awoken && (!(c is Behaviour b) || b.enabled)) Send(c, "OnDisable");
		}

		internal static void Destroy(GameObject g)
		{
			if (g == null) return;
			var tree = Tree(g).ToList();
			g.SetActive(false);
			g.transform.SetParent(null);
			foreach (var o in tree)
			{
				foreach (var c in o.components.Where(c => c.awoken)) Send(c, "OnDestroy");
				o.components.ForEach(c => c.destroyed = true);
				o.destroyed = true;
				objects.Remove(o);
			}
		}

		internal static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Report(e);
				return;
			}
			c.resumeAt = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0.0001f);
			coroutines.Add(c);
		}

		internal static void Send(Component c, string message, params object[] args)
		{
			if (!methods.TryGetValue((c.GetType(), message), out var m))
			{
				for (var t = c.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
				methods[(c.GetType(), message)] = m;
			}
			try
			{
				m?.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		// Two active colliders closer than the sum of their radii touch.
		static void Triggers()
		{
			// Here every enabled collider on an active object counts, and triggers need no
			// Rigidbody2D and no trigger flag. Unity needs a Rigidbody2D on one side and isTrigger
			// set on a collider.
			var colliders = FindAll<Collider2D>().Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (Vector3.Distance(colliders[i].transform.position, colliders[j].transform.position) < colliders[i].radius + colliders[j].radius)
						now.Add((colliders[i], colliders[j]));
			foreach (var pair in now)
				Touch(pair, contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (var pair in contacts.Where(p => !now.Contains(p) && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy))
				Touch(pair, "OnTriggerExit2D");
			contacts.Clear();
			contacts.UnionWith(now);
		}

		static void Touch((Collider2D a, Collider2D b) pair, string message)
		{
			foreach (var c in pair.a.gameObject.components.ToList()) if (c is MonoBehaviour m && Running(m)) Send(c, message, pair.b);
			foreach (var c in pair.b.gameObject.components.ToList()) if (c is MonoBehaviour m && Running(m)) Send(c, message, pair.a);
		}
	}
}
