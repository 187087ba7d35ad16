// Stand-in for the Unity engine: objects, components, messages, coroutines and the frame loop,
// with only the members the game calls and what the start needs to drive it. No physics, no
// rendering: what they would report is set by the start.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// A copy of a GameObject, active, named "<name>(Clone)", at the given place.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		// The first active object of that name.
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.activeSelf && o.name == name);
		}

		// As the engine's loader does, each public GUIStyle left empty gets a new one, and Awake
		// runs at once when the object is active.
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			foreach(FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
				if(f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null)
					f.SetValue(c, new GUIStyle());
			components.Add(c);
			if(activeSelf)
				Engine.Send(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		// Calls the message on every script of the object, as the physics does for collisions.
		public void SendMessage(string message, object value)
		{
			foreach(Component c in components.ToArray())
				Engine.Send(c, message, value);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(this, routine);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	// The engine's own part: the scene's objects, the coroutines and one frame of the loop.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
		}

		static List<Routine> routines = new List<Routine>();

		// A new, empty scene for the level; PlayerPrefs and statics stay.
		public static void LoadScene(int level)
		{
			objects.Clear();
			routines.Clear();
			Application.loadedLevel = level;
			Application.levelToLoad = null;
			Time.timeSinceLevelLoad = 0;
		}

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			GUI.drawn.Clear();

			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach(GameObject o in objects.ToArray())
				foreach(Component c in o.components)
					if(c is MonoBehaviour)
						scripts.Add((MonoBehaviour)c);

			foreach(MonoBehaviour s in scripts)
				if(!s.started && s.gameObject.activeSelf)
				{
					s.started = true;
					Send(s, "Start");
				}
			foreach(MonoBehaviour s in scripts)
				Send(s, "Update");
			foreach(Routine r in routines.ToArray())
				if(r.owner.gameObject.activeSelf && Time.time >= r.resumeAt)
				{
					routines.Remove(r);
					Run(r.owner, r.steps);
				}
			foreach(MonoBehaviour s in scripts)
				Send(s, "LateUpdate");
			foreach(MonoBehaviour s in scripts)
				Send(s, "OnGUI");
		}

		// Calls a message found by name, public or not, on an active script; one that returns
		// IEnumerator runs as a coroutine.
		public static void Send(Component c, string message, params object[] args)
		{
			if(!(c is MonoBehaviour) || !c.gameObject.activeSelf)
				return;
			MethodInfo m = c.GetType().GetMethod(message,
				BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if(m == null)
				return;
			IEnumerator routine = m.Invoke(c, args) as IEnumerator;
			if(routine != null)
				Run((MonoBehaviour)c, routine);
		}

		// Runs the coroutine to its next yield; a wait resumes on scaled time.
		public static void Run(MonoBehaviour owner, IEnumerator steps)
		{
			if(!steps.MoveNext())
				return;
			WaitForSeconds wait = steps.Current as WaitForSeconds;
			routines.Add(new Routine { owner = owner, steps = steps,
				resumeAt = Time.time + (wait != null ? wait.seconds : 0) });
		}
	}
}
