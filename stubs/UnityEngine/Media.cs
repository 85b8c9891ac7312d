// Stand-in for the Unity engine's cameras, animators, audio, GUI, cursor and resources. There is no renderer
// or sound card: what a screen and speakers would show goes to the transcript. Art is a blank placeholder:
// an AudioClip or a controller is a name, and a RuntimeAnimatorController carries, instead of clips, what its
// clips would do to the scripts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		Rect rect = new Rect(0, 0, Screen.width, Screen.height);

		internal override string Kind { get { return "camera"; } }

		/// <summary>
		/// The enabled camera tagged MainCamera on an active object.
		/// </summary>
		public static Camera main
		{
			get
			{
				return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		public Rect pixelRect
		{
			get { return rect; }
			set
			{
				if (rect.Equals(value))
					return;
				rect = value;
				Engine.Print(name + ": camera rect " + value);
			}
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play() { PlayOneShot(clip); }
		public void PlayOneShot(AudioClip clip) { Engine.Print(name + ": plays " + clip.name); }
	}

	/// <summary>
	/// A placeholder controller: each entry waits a delay after its parameter's trigger is set or its bool
	/// turns true, then calls a function on the Animator's object (an animation event) or shows a child of
	/// it for a while (a clip animating that child's active state).
	/// </summary>
	public class RuntimeAnimatorController : Object
	{
		internal class Entry
		{
			internal string parameter, function, child;
			internal float delay, duration;
		}

		internal readonly List<Entry> entries = new List<Entry>();

		public RuntimeAnimatorController(string name) { this.name = name; }

		public RuntimeAnimatorController Event(string parameter, float delay, string function)
		{
			entries.Add(new Entry { parameter = parameter, delay = delay, function = function });
			return this;
		}

		public RuntimeAnimatorController Show(string parameter, float delay, string child, float duration)
		{
			entries.Add(new Entry { parameter = parameter, delay = delay, child = child, duration = duration });
			return this;
		}
	}

	/// <summary>
	/// Parameters by name or by StringToHash id; a trigger set, a bool changed or a float changed (to two
	/// decimals) goes to the transcript.
	/// </summary>
	public class Animator : Behaviour
	{
		static readonly List<string> hashes = new List<string>();
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public static int StringToHash(string name)
		{
			if (!hashes.Contains(name))
				hashes.Add(name);
			return hashes.IndexOf(name);
		}

		public void SetTrigger(string name)
		{
			Engine.Print(this.name + ": trigger " + name);
			Play(name);
		}

		public void SetBool(string name, bool value)
		{
			object old;
			if (parameters.TryGetValue(name, out old) ? (bool)old == value : !value)
				return;
			parameters[name] = value;
			Engine.Print(this.name + ": " + name + " = " + (value ? "true" : "false"));
			if (value)
				Play(name);
		}

		public void SetBool(int id, bool value) { SetBool(hashes[id], value); }

		public void SetFloat(int id, float value)
		{
			string name = hashes[id];
			object old;
			float was = parameters.TryGetValue(name, out old) ? (float)old : 0f;
			parameters[name] = value;
			string shown = value.ToString("0.00", CultureInfo.InvariantCulture);
			if (shown != was.ToString("0.00", CultureInfo.InvariantCulture))
				Engine.Print(this.name + ": " + name + " = " + shown);
		}

		/// <summary>
		/// Moves the parameter toward value, the closer the smaller dampTime is against deltaTime.
		/// </summary>
		public void SetFloat(int id, float value, float dampTime, float deltaTime)
		{
			object old;
			float was = parameters.TryGetValue(hashes[id], out old) ? (float)old : 0f;
			SetFloat(id, dampTime <= 0 ? value : was + (value - was) * deltaTime / (dampTime + deltaTime));
		}

		void Play(string parameter)
		{
			if (!enabled || !gameObject.activeInHierarchy || runtimeAnimatorController == null)
				return;
			foreach (RuntimeAnimatorController.Entry e in runtimeAnimatorController.entries.Where(e => e.parameter == parameter))
			{
				if (e.function != null)
				{
					Engine.Schedule(this, e.delay, 0, () =>
					{
						foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList())
							Engine.Send(b, e.function);
					});
				}
				else
				{
					GameObject child = GameObject.Subtree(gameObject).FirstOrDefault(o => o.name == e.child);
					Engine.Schedule(this, e.delay, 0, () => child.SetActive(true));
					Engine.Schedule(this, e.delay + e.duration, 0, () => child.SetActive(false));
				}
			}
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>
		/// A TextAsset from Resources/path.txt beside the game, or null.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file))
				return null;
			return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
		}
	}

	public enum TextAnchor
	{
		MiddleCenter
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		static readonly Dictionary<Rect, string> shown = new Dictionary<Rect, string>();

		/// <summary>
		/// A label is on screen while it has text and its colour is not transparent; the transcript says
		/// when it is shown, changes text or has faded out.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			string was;
			shown.TryGetValue(position, out was);
			string now = style.normal.textColor.a > 0 && text != "" ? text : null;
			if (now == was)
				return;
			shown[position] = now;
			if (was == null)
				Engine.Print("label shown: " + now);
			else if (now == null)
				Engine.Print("label faded out: " + was);
			else
				Engine.Print("label: " + now);
		}
	}

	public enum CursorLockMode
	{
		None, Locked
	}

	public static class Cursor
	{
		static CursorLockMode mode;
		static bool shown;

		internal static void Reset()
		{
			mode = CursorLockMode.None;
			shown = true;
		}

		public static CursorLockMode lockState
		{
			get { return mode; }
			set
			{
				if (mode != value)
					Engine.Print("cursor lock " + value);
				mode = value;
			}
		}

		public static bool visible
		{
			get { return shown; }
			set
			{
				if (shown != value)
					Engine.Print(value ? "cursor shown" : "cursor hidden");
				shown = value;
			}
		}
	}

	/// <summary>
	/// The editor's scene-view drawing; there is no scene view here, so lines are drawn nowhere.
	/// </summary>
	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		string value = "";

		internal override string Kind { get { return "text"; } }

		public string text
		{
			get { return value; }
			set
			{
				if (this.value == value)
					return;
				this.value = value;
				Engine.Print(name + ": \"" + value + "\"");
			}
		}
	}

	public class Slider : Behaviour
	{
		float current;

		public float value
		{
			get { return current; }
			set
			{
				if (current == value)
					return;
				current = value;
				Engine.Print(name + ": slider " + value.ToString(CultureInfo.InvariantCulture));
			}
		}
	}
}
