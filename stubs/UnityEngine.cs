// A plain stand-in for the Unity engine, without physics, rendering or sound.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	/// <summary>
	/// This stub checks only for null, while Unity's operator also gives false for destroyed
	/// objects.
	/// </summary>
	public static implicit operator bool(Object o) => o is not null;
	
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		GameObject source = (GameObject)original, clone = new GameObject(source.name + "(Clone)");
		clone.tag = source.tag;
		clone.transform.position = position;
		foreach(Component c in source.components)
		{
			Component copy = (Component)c.MemberwiseClone();
			copy.gameObject = clone;
			clone.components.Add(copy);
		}
		return clone;
	}
}

public class GameObject : Object {
	public static List<GameObject> scene = new List<GameObject>();
	public string name, tag;
	public bool activeSelf = true;
	public Transform transform;
	public List<Component> components = new List<Component>();
	
	public GameObject(string name)
	{
		this.name = name;
		transform = new Transform{gameObject = this};
		scene.Add(this);
	}
	
	public bool activeInHierarchy => activeSelf && scene.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	/// <summary>
	/// This stub only sets the flag, while Unity also calls OnEnable or OnDisable on the
	/// components.
	/// </summary>
	public void SetActive(bool value) { activeSelf = value; }
	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	
	public T AddComponent<T>() where T : Component, new()
	{
		T c = new T{gameObject = this};
		components.Add(c);
		return c;
	}
	
	// How the engine and NGUI buttons call hooks, public or not.
	public void SendMessage(string methodName, params object[] args)
	{
		// When no component has the method nothing happens here, while Unity by default logs an
		// error.
		foreach(Component c in components.ToArray())
			c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
	}
	
	// A name with '/' is a path from a root object; a plain name matches anywhere.
	string path => transform.parent == null ? name : transform.parent.gameObject.path + "/" + name;
	public static GameObject Find(string name) => scene.Find(o => o.activeInHierarchy && (o.path == name || o.name == name));
	public static GameObject FindGameObjectWithTag(string tag) => scene.Find(o => o.activeInHierarchy && o.tag == tag);
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public AudioSource audio => gameObject.GetComponent<AudioSource>();
	public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
}

public class MonoBehaviour : Component {}
public class Collider : Component {}
public class AudioClip : Object {}

public class Transform : Component { public Transform parent; public Vector3 position; }

public class AudioSource : Component {
	public bool loop, isPlaying;
	public float volume;
	public AudioClip clip;
	public void Play() { isPlaying = true; }
}

public class Rigidbody : Component {
	public Vector3 velocity;
	// Mass 1, fixed step 0.02 s.
	public void AddForce(Vector3 force) { velocity += force * 0.02f; }
}

public class Collision { public GameObject gameObject; public ContactPoint[] contacts; }
public struct ContactPoint { public Vector3 normal; public Collider otherCollider; }

public record struct Vector3(float x, float y, float z) {
	public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}

public struct Quaternion { public static Quaternion identity; }

public static class PlayerPrefs {
	static Dictionary<string, int> ints = new Dictionary<string, int>();
	public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
	public static void SetInt(string key, int value) { ints[key] = value; }
	public static void DeleteAll() { ints.Clear(); }
}

public static class Random {
	public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Time {
	public static float time, deltaTime, timeScale = 1;
}

public enum KeyCode { None, Escape, Home }

public static class Input {
	public static KeyCode down;
	public static bool GetKeyDown(KeyCode key) => key == down;
}

public static class Application {
	public static int loadedLevel;
	
	public static void LoadLevel(int index)
	{
		loadedLevel = index;
		// This stub clears the scene at once, while Unity loads the new level only after the
		// current frame.
		GameObject.scene.Clear();
	}
}

public static class Mathf {
	public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);
}
