// Stand-in for the Unity engine, which can't run here: the members the scripts call and the few a host
// needs to drive them, done plainly. There is no renderer, no physics and no scene file.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public record struct Vector2(float x, float y);
	public record struct Vector3(float x, float y, float z);
	public record struct Rect(float x, float y, float width, float height) {
		public bool Contains(Vector2 p) => p.x >= x && p.x <= x + width && p.y >= y && p.y <= y + height;
	}
	public record struct Color(float r, float g, float b, float a) {
		public static Color red => new Color(1, 0, 0, 1);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
	}
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Ended }
	public record struct Touch(Vector2 position, TouchPhase phase);

	public class Object {
		public string name;
		public static implicit operator bool(Object o) => o is not null;
	}
	public class Transform : Object { public Vector3 position; }
	public class Component : Object { public Transform transform = new Transform(); }
	public class Behaviour : Component { public bool enabled = true; }
	public class GUISkin : Object {}
	public class GUIText : Behaviour {}
	public class GUITexture : Behaviour {
		public Color color;
		public Rect pixelInset;
		public bool HitTest(Vector2 screenPosition) => pixelInset.Contains(screenPosition);
	}

	public class MonoBehaviour : Behaviour {
		// The scripts of the scene that is loaded, in the order they were made.
		public static List<MonoBehaviour> live = new List<MonoBehaviour>();
		public MonoBehaviour() { live.Add(this); }
		// Runs a method found by name, as Unity runs Update or a message; a script without it is skipped.
		public void Call(string method, params object[] args) => GetType().GetMethod(method)?.Invoke(this, args);
		public void Invoke(string method, float delay) => Time.due.Add((Time.time + delay, () => Call(method)));
		public static void SendMessage(string objectName, string method, object value) {
			foreach (MonoBehaviour script in live.Where(s => s.name == objectName).ToList())
				script.Call(method, value);
		}
	}

	public static class Time {
		public static float timeScale = 1, time;
		internal static List<(float at, Action run)> due = new List<(float at, Action run)>();
		public static void Advance(float realSeconds) {
			time += realSeconds * timeScale;
			foreach (var invoke in due.Where(d => d.at <= time).ToList()) {
				due.Remove(invoke);
				invoke.run();
			}
		}
	}

	public static class PlayerPrefs {
		public static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Application {
		public static string[] levels = {};
		public static int loadedLevel;
		public static string loadedLevelName;
		public static bool quitAsked;
		public static void LoadLevel(int index) {
			loadedLevel = index;
			loadedLevelName = levels[index];
			Debug.Log("LoadLevel " + index + " " + loadedLevelName);
		}
		public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(levels, name));
		public static void Quit() => quitAsked = true;
	}

	public static class Input {
		public static Touch[] touches = {};
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	public static class Screen { public static int width = 800, height = 600; }

	public static class GUI {
		public static GUISkin skin;
		// GUI rects count y from the top of the screen, touches from the bottom.
		public static bool Button(Rect position, string text) => Input.touches.Any(t =>
			t.phase == TouchPhase.Ended && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
	}

	public class Camera {
		public static Camera main = new Camera();
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}
}
