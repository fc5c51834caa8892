// Stand-in for the Unity engine, which these machines lack: only what the game's scripts call, and what a
// host needs to play the engine's part (a scene, the keys of this frame, the sound the listener heard).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		bool destroyed;
		public virtual string name { get; set; }
		internal virtual bool dead => destroyed;

		// As in the engine, a destroyed object and its components compare equal to null.
		public static bool operator ==(Object a, Object b) => (ReferenceEquals(a, null) || a.dead) && (ReferenceEquals(b, null) || b.dead) || ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			GameObject.scene.Remove(obj as GameObject);
		}

		public static T FindObjectOfType<T>() where T : Object => GameObject.scene.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		public static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag).ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		// Calls the named method, public or not, on each script of this object, as the engine calls Start and Update.
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>())
				script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(script, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool dead => base.dead || gameObject.dead;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = gameObject.components.OfType<T>().ToList();
			foreach (Transform child in transform.children)
				found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		internal List<Transform> children = new List<Transform>();

		public void SetParent(Transform parent) => parent.children.Add(this);
		public Transform FindChild(string name) => children.Find(child => child.name == name);
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public enum KeyCode { Escape, K }

	public static class Input
	{
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Resources
	{
		// There are no engine assets here.
		public static Object Load(string path) => null;
	}

	public static class AudioListener
	{
		public static List<float> heard = new List<float>();

		// Fills samples with the newest of what was heard, the newest last. As in the engine, a length that is not a
		// power of two from 64 to 8192 is reported and leaves samples unfilled.
		public static void GetOutputData(float[] samples, int channel)
		{
			if (samples.Length < 64 || samples.Length > 8192 || (samples.Length & (samples.Length - 1)) != 0)
			{
				Debug.Log("GetOutputData: length must be a power of two from 64 to 8192");
				return;
			}
			int count = Math.Min(samples.Length, heard.Count);
			heard.CopyTo(heard.Count - count, samples, samples.Length - count, count);
		}
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour { }
}

// Stands for Unity's networking module; the scripts name it in a using line only.
namespace UnityEngine.Networking { }
