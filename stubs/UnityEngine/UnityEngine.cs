// A stand-in for the Unity engine's API: only the members that the scripts and the example host call.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine {
public class Object {
	public static List<GameObject> live = new(), kept = new();
	/// <summary>
	/// Unity's Instantiate copies the original's components; this stub makes a new object with only
	/// the name plus "(Clone)", the tag, position and rotation.
	/// </summary>
	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
		var g = new GameObject(original.name + "(Clone)") { tag = original.tag };
		g.transform.position = position;
		g.transform.rotation = rotation;
		return g;
	}
	public static void DontDestroyOnLoad(GameObject target) { kept.Add(target); }
	public static T[] FindObjectsOfType<T>() => live.SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object {
	public string name, tag = "Untagged";
	public List<Component> components = new();
	public Transform transform;
	public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); live.Add(this); }
	public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public Animation animation => GetComponent<Animation>();
	public static GameObject Find(string name) => live.Find(g => g.name == name);
	public static GameObject[] FindGameObjectsWithTag(string tag) => live.FindAll(g => g.tag == tag).ToArray();
	/// <summary>
	/// GetMethod finds only public methods and a missing receiver is ignored, unlike Unity, which
	/// also calls non-public methods and by default reports a message with no receiver as an error.
	/// </summary>
	public void SendMessage(string methodName, object value = null) {
		foreach (var c in components.ToArray())
			c.GetType().GetMethod(methodName)?.Invoke(c, value == null ? null : new[] { value });
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public Rigidbody2D rigidbody2D => gameObject.GetComponent<Rigidbody2D>();
	public Renderer renderer => gameObject.GetComponent<Renderer>();
}
public class MonoBehaviour : Component { }
public class Transform : Component { public Vector3 position; public Quaternion rotation = Quaternion.identity; }
public class Collider2D : Component { public Vector2 size = new Vector2(1, 1); }
public class Rigidbody2D : Component {
	public Vector2 velocity;
	public float mass = 1;
	public void AddForce(Vector2 force) { velocity = velocity + force / mass * Time.fixedDeltaTime; }
}
public enum QueueMode { CompleteOthers }
public class Animation : Component {
	public string clip, queued;
	public void CrossFade(string animation, float fadeLength) { clip = animation; queued = null; }
	public void CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { queued = animation; }
}
/// <summary>
/// material returns the shared one here, while Unity's renderer.material gives the renderer its own
/// copy.
/// </summary>
public class Renderer : Component { public Material sharedMaterial; public Material material => sharedMaterial; }
public class Material {
	public Texture mainTexture;
	public Dictionary<string, Vector3> vectors = new();
	public void SetVector(string name, Vector3 vector) { vectors[name] = vector; }
}
public class Texture { }
// A blank placeholder: no video is decoded.
public class MovieTexture : Texture { public bool isPlaying; public void Play() { isPlaying = true; } }
public class ExecuteInEditMode : Attribute { }

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
	public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}
public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
	public Vector3 normalized => magnitude > 1e-5f ? new Vector3(x / magnitude, y / magnitude, z / magnitude) : new Vector3();
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}
public struct Quaternion {
	public N.Quaternion q;
	public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };
	// Unity turns about z, then x, then y: the order of yaw-pitch-roll.
	public static Quaternion Euler(Vector3 e) => new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(e.y * MathF.PI / 180, e.x * MathF.PI / 180, e.z * MathF.PI / 180) };
	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)) };
}

public static class Input {
	public static Dictionary<string, float> axes = new();
	public static HashSet<string> buttonsDown = new();
	public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
}
public static class Time { public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f; }
public static class Application {
	public static string loadedLevelName;
	public static Action<string> levelMaker;
	public static void LoadLevel(string name) {
		Object.live.RemoveAll(g => !Object.kept.Contains(g));
		loadedLevelName = name;
		levelMaker(name);
	}
}
}
