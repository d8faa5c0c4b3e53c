// Stand-in for Unity's engine (UnityEngine), which can't run here: time, input, screen, saved
// preferences, scene loading, the immediate-mode GUI, coroutine waits and the web request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime;
		public const float fixedDeltaTime = 0.02f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Set by the host each frame.</summary>
	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		internal static KeyCode keyDown;
		public static Vector3 acceleration;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	/// <summary>Kept in a file whose path the host sets, written whenever a value changes.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		internal static void Open(string file)
		{
			path = file;
			values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static int GetInt(string key) { int v; return int.TryParse(GetString(key), out v) ? v : 0; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static string GetString(string key) { return values.GetValueOrDefault(key, ""); }

		public static void SetString(string key, string value)
		{
			if (GetString(key) == value && values.ContainsKey(key))
				return;
			values[key] = value;
			if (path != null)
				File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		/// <summary>The scene is swapped at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.nextLevel = name; }
		public static void Quit() { Engine.quit = true; }
	}

	public class GUIStyle
	{
	}

	public class GUISettings
	{
		public Color cursorColor;
	}

	public class GUISkin
	{
		public GUISettings settings = new GUISettings();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		internal static string focused = "", typed;

		public static void SetNextControlName(string name) { }
		public static void FocusControl(string name) { focused = name; }
		public static string GetNameOfFocusedControl() { return focused; }

		/// <summary>Returns what the host typed, cut to maxLength, once; else the text it was given.</summary>
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (typed == null)
				return text;
			text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			typed = null;
			return text;
		}
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
	}

	/// <summary>A GET, or a POST of a form, over real HTTP.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		readonly Task<string> request;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			request = Send(url, form);
		}

		static async Task<string> Send(string url, WWWForm form)
		{
			HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
			string body = await response.Content.ReadAsStringAsync();
			if (!response.IsSuccessStatusCode)
				throw new HttpRequestException((int) response.StatusCode + " " + response.ReasonPhrase);
			return body;
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
		public string error { get { return request.IsFaulted ? request.Exception.InnerException.Message : null; } }

		/// <summary>A coroutine waiting on the request waits for it in real time, so frames stay the same from run to run.</summary>
		internal void Finish()
		{
			((IAsyncResult) request).AsyncWaitHandle.WaitOne();
		}
	}

	/// <summary>There is no Java here: it keeps the class name it was made for.</summary>
	public class AndroidJavaObject
	{
		public readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
	}
}
