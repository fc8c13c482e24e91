// Stand-in for Unity's engine (UnityEngine.dll), written for the UtopiaGP scripts: the host's side.
// Whoever runs the game (the example, the tests) sets the level loader, screen size and prefs path here,
// feeds the input and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameSeconds = 1f / 60;

		// Builds the scene of that name: its objects, the scripts on them and their inspector values.
		public static Action<string> LevelLoader;

		// Called by Application.Quit.
		public static Action Quit;

		public static int ScreenWidth, ScreenHeight;

		public static string PrefsPath = Path.Combine(Path.GetTempPath(), "UtopiaGP.prefs");

		public static TextWriter Output = Console.Out;

		public static string LoadedLevel { get; private set; }

		public static IReadOnlyList<GameObject> Objects => objects;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static string pendingLevel;
		internal static double now;

		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frame;

		sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public int readyFrame;
		}

		internal sealed class Invocation
		{
			public readonly MonoBehaviour owner;
			public readonly string method;
			public double due;
			public readonly float rate;

			public Invocation(MonoBehaviour owner, string method, double due, float rate)
			{
				this.owner = owner; this.method = method; this.due = due; this.rate = rate;
			}
		}

		sealed class Finger
		{
			public Vector2 position;
			public bool fresh = true, lifted;
		}

		// Empties the scene and input, sets the clock and time scale back and reads the prefs file anew.
		public static void Reset()
		{
			Clear();
			PlayerPrefs.values = null;
			fingers.Clear();
			Input.keysDown.Clear();
			Input.buttonsDown.Clear();
			Input.axes.Clear();
			Input.touches = new Touch[0];
			now = 0;
			frame = 0;
			Time.timeScale = 1;
			LoadedLevel = null;
		}

		// Takes every object out of the scene, with its coroutines and invokes, and builds the named one.
		public static void LoadLevel(string name)
		{
			Clear();
			LoadedLevel = name;
			LevelLoader(name);
		}

		static void Clear()
		{
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			doomed.Clear();
			contacts.Clear();
			pendingLevel = null;
		}

		// Input for the frames to come: a key or button is down for the next frame only, an axis stays.
		public static void PressKey(string name) => Input.keysDown.Add(name);

		public static void PressButton(string name) => Input.buttonsDown.Add(name);

		public static void SetAxis(string name, float value) => Input.axes[name] = value;

		// A finger is Began for its first frame, then Stationary; once lifted, Ended for one frame.
		public static void TouchDown(int finger, Vector2 position) => fingers[finger] = new Finger { position = position };

		public static void TouchUp(int finger)
		{
			if (fingers.TryGetValue(finger, out Finger f)) f.lifted = true;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameSeconds); i > 0; i--) Step();
		}

		// One frame: Awake, Start, FixedUpdate, physics, Update, coroutines, invokes, OnGUI, destroys, level load.
		public static void Step()
		{
			frame++;
			now += Time.deltaTime;
			Input.touches = fingers.Values.Select(f => new Touch(f.position,
				f.lifted ? TouchPhase.Ended : f.fresh ? TouchPhase.Began : TouchPhase.Stationary)).ToArray();
			foreach (Finger f in fingers.Values) f.fresh = false;

			foreach (MonoBehaviour script in Scripts(false).Where(s => !s.awoken))
			{
				script.awoken = true;
				Send(script, "Awake");
			}
			foreach (MonoBehaviour script in Scripts(true).Where(s => !s.started))
			{
				script.started = true;
				if (Send(script, "Start") is IEnumerator routine) StartCoroutine(script, routine);
			}
			if (Time.timeScale > 0)
			{
				foreach (MonoBehaviour script in Scripts(true)) Send(script, "FixedUpdate");
				Physics();
			}
			foreach (MonoBehaviour script in Scripts(true)) Send(script, "Update");

			foreach (Routine routine in routines.ToList())
				if (routines.Contains(routine) && frame >= routine.readyFrame && now >= routine.resumeAt - 1e-6) Advance(routine);

			foreach (Invocation invoke in invokes.ToList())
				if (invokes.Contains(invoke) && now >= invoke.due - 1e-6)
				{
					invoke.due += invoke.rate;
					Send(invoke.owner, invoke.method);
				}

			foreach (MonoBehaviour script in Scripts(true)) Send(script, "OnGUI");

			foreach (Object o in doomed.ToList()) Remove(o);
			doomed.Clear();
			Input.keysDown.Clear();
			Input.buttonsDown.Clear();
			foreach (int lifted in fingers.Where(kv => kv.Value.lifted).Select(kv => kv.Key).ToList()) fingers.Remove(lifted);

			if (pendingLevel != null) LoadLevel(pendingLevel);
		}

		// The scripts on active GameObjects, in the order they were made; only enabled ones if enabledOnly.
		static List<MonoBehaviour> Scripts(bool enabledOnly) =>
			objects.Where(o => o.active).SelectMany(o => o.components).OfType<MonoBehaviour>()
				.Where(s => s.enabled || !enabledOnly).ToList();

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Advance(routine);
		}

		static void Advance(Routine routine)
		{
			bool more;
			try
			{
				more = routine.body.MoveNext();
			}
			catch (Exception e)
			{
				Report(e, routine.owner, "coroutine");
				more = false;
			}
			if (!more)
			{
				routines.Remove(routine);
				return;
			}
			routine.resumeAt = routine.body.Current is WaitForSeconds wait ? now + wait.seconds : 0;
			routine.readyFrame = frame + 1;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		// Calls the script's method of that name, whatever its access, if it has one; an exception is printed.
		static object Send(MonoBehaviour script, string name, object argument = null)
		{
			MethodInfo method = FindMethod(script.GetType(), name);
			if (method == null) return null;
			try
			{
				return method.Invoke(script, method.GetParameters().Length == 1 ? new[] { argument } : null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException, script, name);
				return null;
			}
		}

		static void Report(Exception e, MonoBehaviour script, string where) =>
			Output.WriteLine(e.GetType().Name + ": " + e.Message + " (" + script.GetType().Name + "." + where + ")");

		// Spheres touch when their distance is under the sum of their radii.
		static void Physics()
		{
			var colliders = objects.Where(o => o.active).SelectMany(o => o.components).OfType<SphereCollider>().ToList();
			var touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					SphereCollider a = colliders[i], b = colliders[j];
					if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
					touching.Add((a, b));
					bool trigger = a.isTrigger || b.isTrigger, entered = !contacts.Contains((a, b));
					string message = trigger ? (entered ? "OnTriggerEnter" : "OnTriggerStay") : (entered ? "OnCollisionEnter" : "OnCollisionStay");
					Tell(a, message, trigger ? b : new Collision(b.gameObject));
					Tell(b, message, trigger ? a : new Collision(a.gameObject));
				}
			foreach ((Collider a, Collider b) in contacts.Where(c => !touching.Contains(c)).ToList())
				if ((a.isTrigger || b.isTrigger) && a.gameObject.active && b.gameObject.active)
				{
					Tell(a, "OnTriggerExit", b);
					Tell(b, "OnTriggerExit", a);
				}
			contacts.Clear();
			contacts.UnionWith(touching);
		}

		static void Tell(Collider to, string message, object other)
		{
			foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				Send(script, message, other);
		}

		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			Object result = copy;
			foreach (Component part in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)part.Copy();
				clone.gameObject = copy;
				if (clone is MonoBehaviour script) script.awoken = script.started = false;
				copy.components.Add(clone);
				if (part == original) result = clone;
			}
			return result;
		}

		internal static void Destroy(Object o)
		{
			if (o != null) doomed.Add(o);
		}

		static void Remove(Object o)
		{
			var parts = o is GameObject gone ? gone.components.ToList() : new List<Component> { (Component)o };
			if (o is GameObject go) objects.Remove(go);
			else ((Component)o).gameObject.components.Remove((Component)o);
			routines.RemoveAll(r => parts.Contains(r.owner));
			invokes.RemoveAll(i => parts.Contains(i.owner));
			contacts.RemoveWhere(c => parts.Contains(c.Item1) || parts.Contains(c.Item2));
		}
	}
}
