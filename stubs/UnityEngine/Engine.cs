// Stand-in for the Unity engine's player loop: scenes built by the host in code, the messages Unity sends
// to scripts, coroutines, Invoke, time, input read from lines of text, and a transcript of what a screen and
// speakers would show. Deterministic: every frame is 0.02 s of game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the stand-in: the host registers a builder for each build index, then runs the
	/// input lines.
	/// </summary>
	public static class Engine
	{
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();

		internal static List<GameObject> objects = new List<GameObject>();
		internal static int frame;
		static TextWriter transcript = Console.Out;
		static bool loading, quit;
		static int pendingScene = -1;
		static List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<Timer> timers = new List<Timer>();
		static List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		class Timer
		{
			internal Component owner;
			internal int dueFrame, everyFrames;
			internal Action action;
		}

		/// <summary>
		/// Loads the first scene, then reads one command a line until the input ends or the game quits:
		/// wait SECONDS, press NAME, hold NAME, release NAME, axis NAME VALUE; '#' starts a comment.
		/// </summary>
		public static void Run(TextReader input, TextWriter output, int firstScene = 0)
		{
			transcript = output;
			frame = 0;
			quit = false;
			Input.Reset();
			Cursor.Reset();
			Physics.Reset();
			Load(firstScene);
			string line;
			while (!quit && (line = input.ReadLine()) != null)
			{
				string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				switch (words[0])
				{
					case "wait":
						int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime);
						for (int i = 0; i < frames && !quit; i++)
							Frame();
						break;
					case "press": Input.Press(words[1], false); break;
					case "hold": Input.Press(words[1], true); break;
					case "release": Input.Release(words[1]); break;
					case "axis": Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
					default: throw new FormatException("Unknown input line: " + line);
				}
			}
			transcript.Flush();
		}

		/// <summary>
		/// One line of the transcript, headed with the game time; building a scene, or what follows a quit, shows nothing.
		/// </summary>
		internal static void Print(string text)
		{
			if (loading || quit)
				return;
			transcript.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,7:0.00}  {1}", Time.time, text));
		}

		static void Frame()
		{
			frame++;
			Input.NextFrame();
			RunStarts();
			Broadcast("FixedUpdate");
			Physics.Step();
			RunStarts();
			Broadcast("Update");
			RunTimers();
			RunCoroutines();
			Broadcast("OnGUI");
			FlushDestroy();
			if (pendingScene >= 0)
				Load(pendingScene);
		}

		internal static void LoadScene(int index) { pendingScene = index; }

		internal static void Quit()
		{
			Print("quit");
			quit = true;
		}

		/// <summary>
		/// Destroys the current scene's objects, builds the scene, then sends Awake to every behaviour of an
		/// active object and OnEnable to the enabled ones.
		/// </summary>
		static void Load(int index)
		{
			pendingScene = -1;
			foreach (GameObject o in objects.Where(o => o.transform.parent is null).ToList())
				DestroyNow(o, false);
			objects = new List<GameObject>();
			toStart = new List<MonoBehaviour>();
			routines = new List<Coroutine>();
			timers = new List<Timer>();
			toDestroy = new List<Object>();
			loading = true;
			Scenes[index]();
			loading = false;
			Print("scene " + index + " loaded");
			List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live)
				Awake(b);
			foreach (MonoBehaviour b in live.Where(b => b.enabled))
				Enable(b);
		}

		static void Awake(MonoBehaviour b)
		{
			if (b.awoken)
				return;
			b.awoken = true;
			Send(b, "Awake");
		}

		static void Enable(MonoBehaviour b)
		{
			Send(b, "OnEnable");
			if (!b.started)
				toStart.Add(b);
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void RunStarts()
		{
			while (toStart.Count > 0)
			{
				List<MonoBehaviour> now = toStart;
				toStart = new List<MonoBehaviour>();
				foreach (MonoBehaviour b in now.Where(b => !b.started && Live(b)))
				{
					b.started = true;
					IEnumerator routine = Send(b, "Start") as IEnumerator;
					if (routine != null)
						StartCoroutine(b, routine);
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()))
				if (b.started && Live(b))
					Send(b, message);
		}

		/// <summary>
		/// Finds a message by name whatever its access, also in base classes.
		/// </summary>
		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (!methods.TryGetValue((type, name), out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name);
				methods[(type, name)] = m;
			}
			return m;
		}

		/// <summary>
		/// Calls the message if the behaviour has it; an exception goes to the transcript, as Unity logs it.
		/// </summary>
		internal static object Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), message);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(b, args.Take(m.GetParameters().Length).ToArray());
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException, b.GetType().Name + "." + message);
				return null;
			}
		}

		static void Report(Exception e, string where)
		{
			Print("exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
		}

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !loading && c.gameObject.activeInHierarchy)
			{
				Awake(b);
				Enable(b);
			}
		}

		internal static void EnabledChanged(Behaviour c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || loading || !b.gameObject.activeInHierarchy)
				return;
			if (b.enabled)
			{
				Awake(b);
				Enable(b);
			}
			else if (b.awoken)
				Send(b, "OnDisable");
		}

		/// <summary>
		/// Sends Awake, OnEnable or OnDisable to the behaviours whose object this turns on or off in the
		/// hierarchy; turning off stops their coroutines.
		/// </summary>
		internal static void SetActive(GameObject o, bool value)
		{
			if (o.active == value || o.destroyed)
				return;
			bool was = o.activeInHierarchy;
			o.active = value;
			if (loading)
				return;
			Print((value ? "show " : "hide ") + o.name);
			if (was == o.activeInHierarchy)
				return;
			List<MonoBehaviour> affected = Reached(o).SelectMany(x => x.components.OfType<MonoBehaviour>()).ToList();
			if (value)
			{
				foreach (MonoBehaviour b in affected)
				{
					Awake(b);
					if (b.enabled)
						Enable(b);
				}
			}
			else
			{
				foreach (MonoBehaviour b in affected.Where(b => b.enabled && b.awoken))
					Send(b, "OnDisable");
				routines.RemoveAll(r => affected.Contains(r.owner));
			}
		}

		/// <summary>
		/// The object and those below it that are active themselves.
		/// </summary>
		static IEnumerable<GameObject> Reached(GameObject o)
		{
			return GameObject.Subtree(o).Where(x => ChainActive(x, o));
		}

		static bool ChainActive(GameObject x, GameObject top)
		{
			for (Transform t = x.transform; t != top.transform; t = t.parent)
				if (!t.gameObject.active)
					return false;
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			routines.Add(c);
			Step(c);
			return c;
		}

		/// <summary>
		/// Runs the coroutine to its next yield: null resumes next frame, WaitForSeconds after its seconds.
		/// </summary>
		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e, c.owner.GetType().Name + " coroutine");
				more = false;
			}
			if (!more)
			{
				routines.Remove(c);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.wakeFrame = frame + (wait == null ? 1 : Frames(wait.seconds));
		}

		static int Frames(float seconds) { return Math.Max(1, (int)Math.Ceiling(seconds / Time.deltaTime - 1e-3)); }

		static void RunCoroutines()
		{
			foreach (Coroutine c in routines.ToList())
				if (routines.Contains(c) && c.wakeFrame <= frame && !c.owner.destroyed)
					Step(c);
			routines.RemoveAll(c => c.owner.destroyed);
		}

		/// <summary>
		/// Calls the action after delay seconds, then every repeat seconds if repeat is above 0, while the owner
		/// lives.
		/// </summary>
		internal static void Schedule(Component owner, float delay, float repeat, Action action)
		{
			timers.Add(new Timer { owner = owner, dueFrame = frame + Frames(delay), everyFrames = repeat > 0 ? Frames(repeat) : 0, action = action });
		}

		static void RunTimers()
		{
			foreach (Timer t in timers.ToList())
			{
				if (t.owner.destroyed)
					timers.Remove(t);
				else if (t.dueFrame <= frame)
				{
					if (t.everyFrames > 0)
						t.dueFrame += t.everyFrames;
					else
						timers.Remove(t);
					t.action();
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (!(obj is null) && !toDestroy.Contains(obj))
				toDestroy.Add(obj);
		}

		static void FlushDestroy()
		{
			List<Object> now = toDestroy;
			toDestroy = new List<Object>();
			foreach (Object obj in now.Where(x => !x.destroyed))
			{
				GameObject o = obj as GameObject;
				if (o != null)
					DestroyNow(o, true);
				else
					DestroyComponent((Component)obj);
			}
		}

		/// <summary>
		/// Sends OnDisable and OnDestroy, then removes the object with its children from the scene.
		/// </summary>
		static void DestroyNow(GameObject o, bool print)
		{
			if (print)
				Print("destroy " + o.name);
			foreach (GameObject x in GameObject.Subtree(o).ToList())
			{
				foreach (Component c in x.components.ToList())
					DestroyComponent(c);
				x.destroyed = true;
				objects.Remove(x);
			}
			if (!(o.transform.parent is null))
				o.transform.parent.children.Remove(o.transform);
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken)
			{
				if (b.enabled && b.gameObject.activeInHierarchy)
					Send(b, "OnDisable");
				Send(b, "OnDestroy");
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.frame * deltaTime; } }
	}

	public enum KeyCode
	{
		R, T, Y, K, L, Space
	}

	/// <summary>
	/// Buttons, keys and mouse buttons by name, as the input lines give them; case does not matter.
	/// </summary>
	public static class Input
	{
		static HashSet<string> down, next, held;
		static Dictionary<string, float> axes;

		internal static void Reset()
		{
			down = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			next = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			axes = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
		}

		internal static void Press(string name, bool hold)
		{
			next.Add(name);
			if (hold)
				held.Add(name);
		}

		internal static void Release(string name) { held.Remove(name); }
		internal static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void NextFrame()
		{
			down = next;
			next = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		}

		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()) || down.Contains(key.ToString()); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("mouse" + button); }

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log: " + message); }
		public static void LogError(object message) { Engine.Print("error: " + message); }
	}

	public static class Application
	{
		public static void Quit() { Engine.Quit(); }
	}

	public static class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The scene loads when the current frame ends.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
	}
}
