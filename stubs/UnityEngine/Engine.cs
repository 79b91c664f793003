// Stand-in for the Unity engine: the part that a host program drives (scene objects, messages, coroutines,
// triggers, the simulated clock, level loading), plus Time, Application, Screen, Debug and SystemInfo.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<string> touching = new HashSet<string>();
		public static List<string> errors = new List<string>();
		public static bool building, makingAsset;
		public static string pendingLevel;
		public static bool quitRequested;
		public static float time, levelLoadTime;

		/// <summary>
		/// With no target frame rate, each frame is 1/30 s of simulated time, whereas Unity runs as
		/// fast as it can and measures real time.
		/// </summary>
		public static float FrameStep { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }

		// Runs a script message, logging what it throws as Unity does, and going on.
		public static object Send(MonoBehaviour mb, string method, object value = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), method, value);
			if (m == null) return null;
			try
			{
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + " in " + mb.GetType().Name + "." + method + ": " + e.InnerException);
				errors.Add(e.InnerException.ToString());
				return null;
			}
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static MethodInfo FindMethod(Type type, string name, object value)
		{
			string key = type.FullName + "." + name + "/" + (value == null ? "" : value.GetType().Name);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 || (ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value)))) { found = m; break; }
				}
			methods[key] = found;
			return found;
		}

		public static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour && !c.destroyed && ((MonoBehaviour)c).enabled) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Send(mb, "Awake");
		}

		public static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Awake((MonoBehaviour)c);
			foreach (Transform t in go.transform) AwakeTree(t.gameObject);
		}

		public static void AwakeAll()
		{
			foreach (MonoBehaviour mb in Behaviours()) Awake(mb);
		}

		// One frame of the player loop: Start, Update, coroutines, triggers; the host then calls OnGUI and EndFrame.
		public static void BeginFrame()
		{
			time += FrameStep;
			foreach (MonoBehaviour mb in Behaviours())
			{
				Awake(mb);
				if (!mb.started) { mb.started = true; Send(mb, "Start"); }
			}
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started) Send(mb, "Update");
			StepCoroutines();
			CheckTriggers();
		}

		// OnGUI of every started behaviour, each from a fresh GUI state; the pending click lasts this pass.
		public static void DrawGUI()
		{
			// OnGUI runs once per pass here, whereas Unity calls it several times a frame, once
			// per GUI event.
			GUI.draws.Clear();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started) { GUI.Reset(); Send(mb, "OnGUI"); }
			GUI.click = null;
		}

		public static void SendToAll(string message, object value = null)
		{
			foreach (MonoBehaviour mb in Behaviours()) Send(mb, message, value);
		}

		public static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (Step(c)) coroutines.Add(c);
			return c;
		}

		static bool Step(Coroutine c)
		{
			try { return c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.ToString()); errors.Add(e.ToString()); return false; }
		}

		static void StepCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				// What a coroutine yields is never read, so each yield, WaitForSeconds included,
				// waits exactly one frame, and deactivating the owner's object does not stop it,
				// as it does in Unity.
				if (c.owner.destroyed || c.owner.gameObject.destroyed || !Step(c)) coroutines.Remove(c);
			}
		}

		// Sends OnTriggerEnter to both objects when two sphere colliders, one of them a trigger, start to overlap.
		static void CheckTriggers()
		{
			// Only SphereCollider is checked and no Rigidbody is needed, and OnTriggerStay and
			// OnTriggerExit are never sent, unlike Unity.
			List<SphereCollider> cs = new List<SphereCollider>();
			foreach (GameObject go in objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components) if (c is SphereCollider) cs.Add((SphereCollider)c);
			HashSet<string> now = new HashSet<string>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					SphereCollider a = cs[i], b = cs[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					float d = (a.transform.position - b.transform.position).magnitude;
					if (d > a.radius + b.radius) continue;
					string key = a.GetHashCode() + "/" + b.GetHashCode();
					now.Add(key);
					if (touching.Contains(key)) continue;
					foreach (Component c in a.gameObject.components.ToArray()) if (c is MonoBehaviour) Send((MonoBehaviour)c, "OnTriggerEnter", b);
					foreach (Component c in b.gameObject.components.ToArray()) if (c is MonoBehaviour) Send((MonoBehaviour)c, "OnTriggerEnter", a);
				}
			touching = now;
		}

		// End of frame: destroys what was destroyed, then switches level if one was asked for.
		public static string EndFrame(Action<string> buildScene)
		{
			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			if (pendingLevel == null) return null;
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.transform.root.gameObject.persistent) DestroyNow(go);
			building = true;
			try { buildScene(level); } finally { building = false; }
			Application.loadedLevelName = level;
			levelLoadTime = time;
			AwakeAll();
			return level;
		}

		static void DestroyNow(Object o)
		{
			// No OnDisable or OnDestroy message is sent to destroyed behaviours here, whereas
			// Unity sends both.
			o.destroyed = true;
			GameObject go = o as GameObject;
			if ((object)go == null)
			{
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				return;
			}
			objects.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform t in go.transform) DestroyNow(t.gameObject);
			go.transform.SetParentLocal(null);
		}

		public static string Setting(string variable, string fallback)
		{
			string v = Environment.GetEnvironmentVariable(variable);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}

		public static string DataFolder
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "football-game"); }
		}
	}

	public static class Time
	{
		public static float time { get { return Engine.time; } }
		/// <summary>
		/// This reads the simulated clock, not wall time, unlike Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return Engine.time; } }
		public static float timeSinceLevelLoad { get { return Engine.time - Engine.levelLoadTime; } }
		public static float deltaTime { get { return Engine.FrameStep; } }
	}

	public enum RuntimePlatform { Android = 11 }
	public enum SystemLanguage { Chinese = 6, English = 10 }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName = "";
		/// <summary>
		/// Both values are fixed here, whereas Unity reports the device it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		// Holds the saved competitions and nothing else: GAME_SAVES, or a folder beside the PlayerPrefs file.
		public static string persistentDataPath
		{
			get
			{
				string path = Engine.Setting("GAME_SAVES", Path.Combine(Engine.DataFolder, "saves"));
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.quitRequested = true; }
		public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 540;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("[log] " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("[error] " + message); }
	}

	public static class SystemInfo
	{
		// This machine's identity, derived from the machine's name.
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName));
				return Convert.ToHexString(hash, 0, 8);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	/// <summary>
	/// The type is ignored here, whereas Unity adds the required component when this one is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
}

namespace UnityEngine.SocialPlatforms
{
	// Unity's social platform API: the game imports the namespace and calls nothing in it.
	public interface ISocialPlatform { }
}
