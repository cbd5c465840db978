// Stand-in for Unity's services: Debug (standard output), PlayerPrefs (a JSON file under
// PERSISTENT_DATA_PATH), Resources (text assets beside the program, registered prefabs, blank art),
// Application, Screen, SystemInfo, WWW (real HTTP), Texture2D, Sprite, and the Android bridge
// (which throws, as outside Android).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(FilePath)
						? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return values;
			}
		}
		static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }
		/// <summary>
		/// Every Set rewrites the whole file at once, whereas Unity keeps changes until Save is
		/// called or the application quits.
		/// </summary>
		static void Set(string key, string v) { Values[key] = v; Save(); }
		public static int GetInt(string key, int def) { int r; string v = Get(key); return v != null && int.TryParse(v, out r) ? r : def; }
		public static void SetInt(string key, int v) { Set(key, v.ToString()); }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float def) { float r; string v = Get(key); return v != null && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out r) ? r : def; }
		public static void SetFloat(string key, float v) { Set(key, v.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string def) { return Get(key) ?? def; }
		public static void SetString(string key, string v) { Set(key, v); }
		public static bool HasKey(string key) { return Get(key) != null; }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(Values));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		static Dictionary<string, Object> registered = new Dictionary<string, Object>();
		// The host registers the prefabs a Unity project keeps under Resources (stand-in only).
		public static void Register(string path, Object asset) { registered[path] = asset; }
		public static Object Load(string path)
		{
			Object o;
			if (registered.TryGetValue(path, out o)) return o;
			foreach (string ext in new[] { ".json", ".txt", ".bytes" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file));
			}
			// An unknown path gives a blank Sprite here rather than the null Unity returns, so
			// callers' null checks never fire.
			return Sprite.Blank(path);
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		// Every live object of the type, inactive ones too.
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			// Only components on GameObjects are gathered, so assets such as textures or materials
			// are never returned, unlike Unity.
			List<T> r = new List<T>();
			foreach (GameObject go in GameObject.all.ToArray())
				foreach (Component c in go.components)
					if (c is T && !c.destroyed) r.Add((T)(object)c);
			return r.ToArray();
		}
	}

	public enum RuntimePlatform { WindowsEditor, LinuxPlayer, Android, IPhonePlayer }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// The value is fixed, while Unity reports the platform the game runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string bundleIdentifier = "com.example.game";
		public static string loadedLevelName = "Game";
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				return string.IsNullOrEmpty(p) ? Path.Combine(AppContext.BaseDirectory, "persistent") : p;
			}
		}
		/// <summary>
		/// The URL is only printed; Unity would hand it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// These are plain fixed fields, whereas Unity reports the real display and orientation.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "device-" + Environment.MachineName; } }
	}

	// Real HTTP: the request completes when the WWW is created (the servers this talks to are on
	// this machine), so runs stay repeatable. POST when a body is given, else GET.
	public class WWW : IDisposable, System.Collections.IEnumerator
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string url { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public bool isDone { get { return true; } }
		public WWW(string url) : this(url, null) { }
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			try
			{
				HttpResponseMessage r = postData == null ? client.GetAsync(url).Result
					: client.PostAsync(url, new ByteArrayContent(postData)).Result;
				bytes = r.Content.ReadAsByteArrayAsync().Result;
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = (e.InnerException ?? e).Message;
				bytes = new byte[0];
			}
		}
		public void Dispose() { }
		object System.Collections.IEnumerator.Current { get { return null; } }
		bool System.Collections.IEnumerator.MoveNext() { return false; }
		void System.Collections.IEnumerator.Reset() { }
	}

	public enum TextureFormat { RGB24, RGBA32, ARGB32 }
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		// Reads the size from a PNG header; false (and size unchanged) for anything else.
		public bool LoadImage(byte[] data)
		{
			if (data == null) throw new ArgumentNullException("data");
			if (data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
				return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The pivot argument is dropped, while Unity keeps it on the sprite.
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
		// The blank placeholder that stands for any missing art.
		internal static Sprite Blank(string path)
		{
			return new Sprite { texture = new Texture2D(1, 1), rect = new Rect(0, 0, 100, 100), name = path };
		}
	}
	public class Material : Object { }

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { throw new Exception("AndroidJavaObject is only available on Android"); }
		public T Call<T>(string method, params object[] args) { throw new Exception("AndroidJavaObject is only available on Android"); }
		public T GetStatic<T>(string field) { throw new Exception("AndroidJavaObject is only available on Android"); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine
{
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public static class Input
	{
		public static DeviceOrientation deviceOrientation = DeviceOrientation.Portrait;
	}
}
