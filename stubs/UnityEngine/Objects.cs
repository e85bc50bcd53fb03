// Stand-in for the UnityEngine game engine (Unity 4 style), written from what the game's scripts
// call, with only those members: the scene's objects, their components and the assets. It draws
// nothing and has no physics; Host.cs runs the frames and shows each screen as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Copies a GameObject and its components into the scene; each copy is woken at once.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			GameObject source = (GameObject) original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform = source.transform.Copy();
			foreach (Component component in source.components)
			{
				copy.Add(component.Copy());
			}
			return copy;
		}

		public static void Destroy (Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				Host.objects.Remove(go);
				foreach (Component component in go.components)
				{
					component.destroyed = true;
				}
			}
			else
			{
				Component component = (Component) obj;
				component.gameObject.components.Remove(component);
				component.destroyed = true;
			}
		}

		/// <summary>
		/// The array's element type is the type asked for, so "as AudioSource[]" works.
		/// </summary>
		public static Object[] FindObjectsOfType (Type type)
		{
			Component[] found = Host.Live().Where(c => type.IsInstanceOfType(c)).ToArray();
			Object[] result = (Object[]) Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return result;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();

		public GameObject (string name)
		{
			this.name = name;
			Host.objects.Add(this);
		}

		public GameObject (string name, Type[] components) : this(name)
		{
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		public static GameObject Find (string name)
		{
			return Host.objects.Find(go => go.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Host.objects.FindAll(go => go.tag == tag).ToArray();
		}

		public Component AddComponent (string className)
		{
			return AddComponent(Type.GetType("UnityEngine." + className));
		}

		public Component AddComponent (Type componentType)
		{
			return Add((Component) Activator.CreateInstance(componentType));
		}

		public T AddComponent<T> () where T : Component
		{
			return (T) AddComponent(typeof(T));
		}

		/// <summary>
		/// The first component of that type, or that implements that interface.
		/// </summary>
		public Component GetComponent (Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T> () where T : Component
		{
			return (T) GetComponent(typeof(T));
		}

		public GUIText guiText
		{
			get { return GetComponent<GUIText>(); }
		}

		public GUITexture guiTexture
		{
			get { return GetComponent<GUITexture>(); }
		}

		/// <summary>
		/// Calls the method of that name on every component that has one; none is no error.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (Component component in components.ToArray())
			{
				Host.Call(component, methodName, value);
			}
		}

		/// <summary>
		/// Wakes the component at once, except while the start builds a scene: then the scene's
		/// components are woken together once it is built, as the engine does.
		/// </summary>
		internal Component Add (Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (!Host.building)
			{
				Host.Call(component, "Awake", null);
			}
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;
		internal bool destroyed;

		internal Component Copy ()
		{
			Component copy = (Component) MemberwiseClone();
			copy.started = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message)
		{
			Console.WriteLine(message);
		}

		/// <summary>
		/// Runs the routine up to its first yield now; Host resumes it when it is due.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Host.StartCoroutine(this, routine);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			StartCoroutine(Repeat(methodName, time, repeatRate));
		}

		private IEnumerator Repeat (string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Host.Call(this, methodName, null);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	/// <summary>
	/// Plain values: a parent does not move its children.
	/// </summary>
	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale;
		public Transform parent;

		internal Transform Copy ()
		{
			return (Transform) MemberwiseClone();
		}
	}

	public class Camera : Behaviour
	{
	}

	/// <summary>
	/// No sound is played.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public void Pause ()
		{
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	/// <summary>
	/// Shown on the screen as its text while it is enabled.
	/// </summary>
	public class GUIText : Behaviour
	{
		public string text;
		public int fontSize;
		public Font font;
		public Material material;
		public Vector2 pixelOffset;
	}

	/// <summary>
	/// Shown on the screen as its texture's name while it is enabled.
	/// </summary>
	public class GUITexture : Behaviour
	{
		public Texture2D texture;
		public Rect pixelInset;

		public bool HitTest (Vector2 screenPosition)
		{
			return pixelInset.Contains(screenPosition);
		}
	}

	public class Texture2D : Object
	{
	}

	public class Font : Object
	{
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class GUIStyle
	{
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	/// <summary>
	/// What the asset files would hold, registered by the start. An asset is outside every scene:
	/// it is never woken or updated and outlives a scene load.
	/// </summary>
	public static class Resources
	{
		private static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Add (string path, Object asset)
		{
			assets[path] = asset;
			Host.objects.Remove(asset as GameObject);
		}

		public static Object Load (string path, Type systemTypeInstance)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset))
			{
				return asset;
			}
			return null;
		}
	}
}
