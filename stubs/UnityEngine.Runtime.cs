// Stand-in for the Unity engine's time, input, saved settings, levels, resources and immediate
// GUI, with only the members the game calls. The start sets the input and reads back what the
// GUI drew and which level was asked for.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
		public static float timeSinceLevelLoad;
	}

	public class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public class Application
	{
		public static int loadedLevel;
		// The level index or name asked for in this frame; the start loads it.
		public static object levelToLoad;

		public static void LoadLevel(int index)
		{
			levelToLoad = index;
		}

		public static void LoadLevel(string name)
		{
			levelToLoad = name;
		}
	}

	// Kept in memory for the life of the process.
	public class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static string GetString(string key) { return values.ContainsKey(key) ? values[key] as string ?? "" : ""; }
		public static float GetFloat(string key) { return values.ContainsKey(key) && values[key] is float ? (float)values[key] : 0; }
		public static int GetInt(string key) { return values.ContainsKey(key) && values[key] is int ? (int)values[key] : 0; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum KeyCode
	{
		X,
		Z,
		Escape
	}

	public enum TouchPhase
	{
		Stationary,
		Ended
	}

	public struct Touch
	{
		public TouchPhase phase;
		// In pixels from the bottom-left of the screen.
		public Vector2 position;
	}

	public class Input
	{
		public static List<KeyCode> held = new List<KeyCode>();
		public static List<KeyCode> pressed = new List<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static float GetAxis(string axis) { return axes.ContainsKey(axis) ? axes[axis] : 0; }
	}

	public class Resources
	{
		// src/Resources/<name>.png as a texture or <name>.wav as a clip, else null.
		public static Object Load(string name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", name);
			if(File.Exists(path + ".png"))
				return new Texture2D { name = name };
			if(File.Exists(path + ".wav"))
				return new AudioClip { name = name };
			return null;
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
	}

	// One thing drawn by OnGUI in this frame.
	public class GUIDrawn
	{
		public string kind, what, background;
		public Rect rect;
		public float angle;
	}

	public class GUI
	{
		public static Matrix4x4 matrix;
		public static List<GUIDrawn> drawn = new List<GUIDrawn>();
		static Vector2 offset;

		static GUIDrawn Draw(string kind, Rect r, string what, GUIStyle style)
		{
			GUIDrawn d = new GUIDrawn { kind = kind, what = what, angle = matrix.angle,
				rect = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height) };
			if(style != null && style.normal.background)
				d.background = style.normal.background.name;
			drawn.Add(d);
			return d;
		}

		public static void Label(Rect position, Texture image) { Draw("Label", position, image ? image.name : null, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, text, style); }
		public static void DrawTexture(Rect position, Texture image) { Draw("DrawTexture", position, image ? image.name : null, null); }

		// True when a touch ends inside it in this frame; touches count y from the bottom.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect r = Draw("Button", position, text, style).rect;
			foreach(Touch t in Input.touches)
				if(t.phase == TouchPhase.Ended && r.Contains(new Vector2(t.position.x, Screen.height - t.position.y)))
					return true;
			return false;
		}

		public static void BeginGroup(Rect position) { offset = new Vector2(position.x, position.y); }
		public static void EndGroup() { offset = new Vector2(0, 0); }
	}

	public class GUIUtility
	{
		// Only the angle is kept, for the start to print.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.matrix.angle += angle;
		}
	}
}
