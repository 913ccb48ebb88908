// Stand-in for the Unity engine: the engine's own part. It holds the scene table, loads levels, runs the
// frame and the coroutines, sends messages by name, and is the player: it takes one command a line and
// shows what each frame drew as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public double until;
		}

		internal static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
		internal static int pending = -1;
		internal static bool quit;
		internal static List<GameObject> destroyed = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static List<string> drawn = new List<string>();
		static string click;
		static float? slide;
		static TextWriter output;

		// Index is the order of registration; the builder creates the scene's objects.
		public static void AddScene(string name, Action build)
		{
			scenes.Add((name, build));
		}

		// Starts from scene 0, shows the first frame, then runs each command and one more frame, which it shows.
		public static void Run(TextReader input, TextWriter output)
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Directory.CreateDirectory(Application.persistentDataPath);
			Player.output = output;
			GameObject.scene.Clear();
			routines.Clear();
			destroyed.Clear();
			quit = false;
			Time.timeScale = 1;
			Input.acceleration = new Vector3();
			AudioListener.volume = 1;
			QualitySettings.currentLevel = QualityLevel.Fastest;
			Application.LoadLevel(0);
			Load();
			Frame(true);
			for (string line; !quit && (line = input.ReadLine()) != null; Frame(true))
				Command(line.Trim().Split(' ', 2));
		}

		static void Command(string[] command)
		{
			string argument = command.Length > 1 ? command[1] : "";
			switch (command[0])
			{
				case "click": click = argument; break;
				case "slide": slide = float.Parse(argument); break;
				case "tilt": Input.acceleration = new Vector3 { x = float.Parse(argument) }; break;
				case "touch": Touch(argument); break;
				case "wait":
					for (int i = int.Parse(argument); i > 0 && !quit; i--)
						Frame(false);
					break;
			}
		}

		// The object with the Rigidbody meets the named object: triggers get OnTriggerEnter, others OnCollisionEnter.
		static void Touch(string name)
		{
			GameObject other = GameObject.Find(name);
			// There is no physics: the first object with a Rigidbody counts as the mover, and
			// contact happens only when a command asks for it.
			GameObject body = GameObject.scene.FirstOrDefault(g => g.GetComponent<Rigidbody>() != null);
			if (other == null || body == null)
				output.WriteLine("no object " + name);
			else if (other.GetComponent<Collider>()?.isTrigger == true)
			{
				Send(body, "OnTriggerEnter", other.GetComponent<Collider>());
				Send(other, "OnTriggerEnter", body.GetComponent<Collider>());
			}
			else
			{
				Send(body, "OnCollisionEnter", new Collision { gameObject = other });
				Send(other, "OnCollisionEnter", new Collision { gameObject = body });
			}
		}

		static void Send(GameObject target, string message, object argument)
		{
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
				Call(behaviour, message, argument);
		}

		// Finds the message by name, public or not; one that returns IEnumerator runs as a coroutine.
		static void Call(MonoBehaviour behaviour, string message, object argument = null)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				Try(() =>
				{
					if (method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument }) is IEnumerator steps)
						StartRoutine(behaviour, steps);
				});
		}

		// An exception in a script is printed, and the frame goes on.
		static void Try(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				output.WriteLine("error: " + ((e as TargetInvocationException)?.InnerException ?? e).Message);
			}
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			routine.frame = Time.frameCount;
			bool more = false;
			Try(() => more = routine.steps.MoveNext());
			if (!more)
				routines.Remove(routine);
			else if (routine.steps.Current is WaitForSeconds wait)
				routine.until = Time.time + wait.seconds - 1e-6;
		}

		static void Frame(bool show)
		{
			Time.frameCount++;
			// This is a fixed 0.1 s per frame scaled by timeScale, unlike Unity, where deltaTime
			// is the measured frame time.
			Time.deltaTime = 0.1f * Time.timeScale;
			List<MonoBehaviour> behaviours = Components<MonoBehaviour>().ToList();
			List<MonoBehaviour> fresh = behaviours.Where(b => !b.started).ToList();
			fresh.ForEach(b => b.started = true);
			// Awake runs here at the start of the next frame, together with Start, rather than
			// when the component is created as in Unity.
			foreach (string message in new[] { "Awake", "Main", "Start" })
				fresh.ForEach(b => Call(b, message));
			behaviours.ForEach(b => Call(b, "Update"));
			foreach (Routine routine in routines.ToList())
				if (routine.frame < Time.frameCount && !(routine.steps.Current is WaitForEndOfFrame) && Time.time >= routine.until)
					Step(routine);

			foreach (Camera camera in Components<Camera>())
				if (camera.targetTexture == null)
					camera.Render();
			drawn.Clear();
			drawn.Add("scene " + scenes[Application.loadedLevel].name);
			// OnGUI runs once per frame here, whereas Unity can call it several times per frame,
			// once for each GUI event.
			behaviours.ForEach(b => Call(b, "OnGUI"));
			foreach (Animation animation in Components<Animation>())
				drawn.Add("animation " + animation.gameObject.name + " " + animation.clip);
			foreach (AudioSource source in Components<AudioSource>())
				drawn.Add("audio " + source.gameObject.name + (!source.enabled ? " off" : source.mute ? " muted" : " on"));
			drawn.Add("volume " + AudioListener.volume + " quality " + QualitySettings.currentLevel);

			foreach (Routine routine in routines.ToList())
				if (routine.steps.Current is WaitForEndOfFrame)
					Step(routine);
			GameObject.scene.RemoveAll(g => Destroyed(g.transform));
			destroyed.Clear();
			if (pending >= 0)
				Load();
			routines.RemoveAll(r => !GameObject.scene.Contains(r.owner.gameObject));
			Time.time += Time.deltaTime;
			click = null;
			if (show)
				drawn.ForEach(output.WriteLine);
		}

		static IEnumerable<T> Components<T>()
		{
			return GameObject.scene.SelectMany(g => g.components).OfType<T>();
		}

		static bool Destroyed(Transform transform)
		{
			for (; transform != null; transform = transform.parent)
				if (destroyed.Contains(transform.gameObject))
					return true;
			return false;
		}

		// Every object not kept by DontDestroyOnLoad goes; the scene's builder runs.
		static void Load()
		{
			Application.loadedLevel = pending;
			pending = -1;
			GameObject.scene.RemoveAll(g => !g.kept);
			scenes[Application.loadedLevel].build();
		}

		internal static void Draw(string text)
		{
			drawn.Add(text.Replace('\n', ' '));
		}

		internal static void Draw(Texture image)
		{
			if (image != null)
				drawn.Add("texture " + image.width + "x" + image.height);
		}

		internal static bool Press(string text)
		{
			if (click != text)
				return false;
			click = null;
			return true;
		}

		internal static float? Slide()
		{
			float? value = slide;
			slide = null;
			return value;
		}
	}
}
