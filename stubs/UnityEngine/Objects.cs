// Stand-in for the Unity engine: game objects, the transform tree, components and the messages sent by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object o) { if ((object)o != null) Engine.toDestroy.Add(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.transform.root.gameObject.persistent = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied in this stub, because any other Object fails this
			// cast. Unity also instantiates a component, returning the copy's matching component,
			// or an asset such as a Material.
			GameObject copy = ((GameObject)original).Clone(null, new Dictionary<object, object>());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!Engine.building) Engine.AwakeTree(copy);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelfValue = true;
		internal bool persistent;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (!Engine.makingAsset) Engine.objects.Add(this);
		}

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Only the flag changes in this stub. In Unity, activating an object also runs Awake and
		/// OnEnable on its scripts, and deactivating it runs OnDisable.
		/// </summary>
		public void SetActive(bool value) { activeSelfValue = value; }
		public void SetActiveRecursively(bool value)
		{
			activeSelfValue = value;
			foreach (Transform t in transform) t.gameObject.SetActiveRecursively(value);
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (!Engine.building && !Engine.makingAsset && c is MonoBehaviour && activeInHierarchy) Engine.Awake((MonoBehaviour)c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage(string method, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Send((MonoBehaviour)c, method, value);
		}

		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy || go.destroyed) continue;
				if (parts.Length == 1 ? go.name == path : go.transform.parent == null && go.name == parts[0])
				{
					if (parts.Length == 1) return go;
					Transform t = go.transform.Find(path.Substring(parts[0].Length + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that was never defined just matches nothing here and gives an empty array,
			// unlike Unity, which throws for an undefined tag.
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy && !go.destroyed).ToArray();
		}

		// Copy for Instantiate: components are copied field by field, and references inside the copied tree
		// point at the copies, as Unity does.
		internal GameObject Clone(Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(name + (parent == null ? "(Clone)" : ""));
			go.tag = tag;
			go.activeSelfValue = activeSelfValue;
			map[this] = go;
			map[transform] = go.transform;
			go.transform.SetParentLocal(parent);
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			go.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component copy = c.CloneFor(go);
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in transform) child.gameObject.Clone(go.transform, map);
			if (parent == null) go.RemapReferences(map);
			return go;
		}

		void RemapReferences(Dictionary<object, object> map)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c), mapped;
						if (v != null && map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
					}
			foreach (Transform child in transform) child.gameObject.RemapReferences(map);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		internal virtual Component CloneFor(GameObject go)
		{
			// The copy is shallow and takes every field, private ones too, so a list or array
			// field is shared between the original and the copy. Unity copies only serialized
			// fields and gives the copy its own lists.
			Component c = (Component)MemberwiseClone();
			c.gameObject = go;
			c.awoken = c.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentValue;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentValue; } set { Vector3 p = position; Quaternion r = rotation; SetParentLocal(value); position = p; rotation = r; } }
		public Transform root { get { return parentValue == null ? this : parentValue.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		internal void SetParentLocal(Transform p)
		{
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = p;
			if (p != null) p.children.Add(this);
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			// Only this transform's own localScale is applied to p here, not its parents'. Unity's
			// TransformPoint applies the scale of every ancestor as well.
			return position + rotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		// A path of child names separated by '/'.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.gameObject.name == part && !c.gameObject.destroyed);
				if (t == null) return null;
			}
			return t;
		}

		internal override Component CloneFor(GameObject go) { throw new InvalidOperationException(); }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// This is a plain field here. In Unity, reading renderer.material makes a per-renderer
		/// copy of the shared material on first access.
		/// </summary>
		public Material material = new Material();

		internal override Component CloneFor(GameObject go)
		{
			Renderer r = (Renderer)base.CloneFor(go);
			r.material = new Material(material);
			return r;
		}
	}

	public class Camera : Behaviour { }

	public class GUITexture : Behaviour { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool loop;
		public float length = 1;
		float playUntil = -1;
		public bool isPlaying { get { return playUntil > Time.time; } }
		public void Play() { playUntil = loop ? float.MaxValue : Time.time + length; }
		public void Stop() { playUntil = -1; }
		public void Pause() { playUntil = -1; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public enum WrapMode { Once = 1, Loop = 2 }
	public enum QueueMode { PlayNow = 2 }

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class AnimationState
	{
		public string name;
		public WrapMode wrapMode;
		public int layer;
		public float speed = 1;
		public float time;
		public float length;
	}

	// Keeps the clips and their states; playing a clip changes nothing here.
	public class Animation : Behaviour, IEnumerable
	{
		public WrapMode wrapMode;
		List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, length = clip.length }); }
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		public void Play() { }
		public void Play(string name) { }
		public void Stop() { }
		public void CrossFade(string name) { }
		public void CrossFadeQueued(string name, float fadeLength, QueueMode mode) { }

		internal override Component CloneFor(GameObject go)
		{
			Animation a = (Animation)base.CloneFor(go);
			a.states = states.ConvertAll(s => new AnimationState { name = s.name, length = s.length });
			return a;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	// Overlaps are checked between spheres placed at their object's position.
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
	}
}
