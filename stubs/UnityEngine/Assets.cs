// Stand-in for the Unity engine: assets read from Assets/Resources, PlayerPrefs kept in a file, WWW downloads,
// and the Android bridge that hands Java calls to the stand-ins in the Stubs assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		// Size from the PNG header; null when the bytes are not a PNG.
		internal static Texture2D FromPng(string name, byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return null;
			Func<int, int> be = i => (data[i] << 24) | (data[i + 1] << 16) | (data[i + 2] << 8) | data[i + 3];
			return new Texture2D { name = name, width = be(16), height = be(20) };
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}

	public class Font : Object { }

	public class Sprite : Object
	{
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			// Rect, pivot and pixelsPerUnit are ignored here, whereas Unity cuts the sprite from
			// that part of the texture and uses the pivot and scale.
			return new Sprite { texture = texture, name = texture.name };
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		// The Assets/Resources folder above the program.
		public static string Root
		{
			get
			{
				for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources"))) return Path.Combine(d.FullName, "Assets", "Resources");
				throw new DirectoryNotFoundException("Assets/Resources");
			}
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			Object asset;
			if (!cache.TryGetValue(path, out asset))
			{
				string dir = Path.Combine(Root, Path.GetDirectoryName(path));
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
				asset = file == null ? null : LoadFile(file);
				cache[path] = asset;
			}
			return asset != null && type.IsInstanceOfType(asset) ? asset : null;
		}

		public static Object[] LoadAll(string folder)
		{
			return Directory.GetFiles(Path.Combine(Root, folder)).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => Load(folder + "/" + Path.GetFileNameWithoutExtension(f))).ToArray();
		}

		static Object LoadFile(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			byte[] data = File.ReadAllBytes(file);
			switch (Path.GetExtension(file))
			{
				case ".png": return Texture2D.FromPng(name, data);
				case ".guiskin": return GUISkin.Parse(name, Encoding.UTF8.GetString(data));
				case ".ttf": return new Font { name = name };
				default: return new TextAsset { name = name, bytes = data };
			}
		}
	}

	// Kept in a file outside persistentDataPath: GAME_PREFS, or prefs.txt in the game's data folder.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Engine.Setting("GAME_PREFS", Path.Combine(Engine.DataFolder, "prefs.txt")); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
					}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			// A stored value that is not an integer throws FormatException here, whereas Unity
			// keeps int and string keys apart and gives the default.
			return Values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			// Nothing is written until Save is called, whereas Unity also writes PlayerPrefs on
			// its own when the application quits.
			File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + kv.Value.Replace("\n", "\\n")));
		}
	}

	// Downloads at once, through the proxy that the usual http_proxy setting names.
	public class WWW : IDisposable
	{
		public byte[] bytes;
		public string error;

		public WWW(string url)
		{
			// The download finishes inside the constructor, blocking for up to ten seconds, so
			// isDone is always true, whereas Unity's WWW downloads in the background.
			try
			{
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
				{
					HttpResponseMessage response = client.GetAsync(url).Result;
					if (response.IsSuccessStatusCode) bytes = response.Content.ReadAsByteArrayAsync().Result;
					else error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = (e.InnerException ?? e).Message;
			}
		}

		public bool isDone { get { return true; } }
		public Texture2D texture { get { return Texture2D.FromPng("www", bytes); } }
		public void Dispose() { }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}

	// A Java object: calls go to the C# class of the same full name in the Stubs assembly; others do nothing.
	public class AndroidJavaObject : IDisposable
	{
		internal object target;
		internal Type type;

		internal AndroidJavaObject(object target) { this.target = target; type = target == null ? null : target.GetType(); }
		protected AndroidJavaObject() { }

		public AndroidJavaObject(string className, params object[] args)
		{
			type = Type.GetType(className + ", Stubs");
			if (type != null) target = Activator.CreateInstance(type, Unwrap(args));
		}

		internal static object[] Unwrap(object[] args)
		{
			return args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).target : a).ToArray();
		}

		internal static T Wrap<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value);
			return value == null ? default(T) : (T)value;
		}

		internal object Invoke(string method, object[] args, BindingFlags kind)
		{
			// An unknown class, method or field yields null or default here, and methods are
			// matched by name and argument count alone, whereas Unity matches by the Java
			// signature and throws an AndroidJavaException.
			MethodInfo m = type == null ? null : type.GetMethods(kind | BindingFlags.Public).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			return m == null ? null : m.Invoke(kind == BindingFlags.Static ? null : target, Unwrap(args));
		}

		public void Call(string method, params object[] args) { Invoke(method, args, BindingFlags.Instance); }
		public T Call<T>(string method, params object[] args) { return Wrap<T>(Invoke(method, args, BindingFlags.Instance)); }

		public T Get<T>(string field)
		{
			FieldInfo f = type == null ? null : type.GetField(field);
			return Wrap<T>(f == null ? null : f.GetValue(target));
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { type = Type.GetType(className + ", Stubs"); }

		public T GetStatic<T>(string field)
		{
			FieldInfo f = type == null ? null : type.GetField(field, BindingFlags.Static | BindingFlags.Public);
			return Wrap<T>(f == null ? null : f.GetValue(null));
		}

		public void CallStatic(string method, params object[] args) { Invoke(method, args, BindingFlags.Static); }
		public T CallStatic<T>(string method, params object[] args) { return Wrap<T>(Invoke(method, args, BindingFlags.Static)); }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
