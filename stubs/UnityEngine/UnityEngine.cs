// A plain stand-in for the Unity engine: only the types and members that
// src/ calls, plus the few that a host (the example, the tests) needs to play the engine's part.
// Nothing is rendered or played; the host runs the frames by SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Unity clones the whole object with its components; this makes an empty object named with
		/// (Clone) and only sets its place and turn.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		/// <summary>
		/// Unity destroys at the end of the frame and also removes components; this takes a
		/// GameObject out of the scene at once and ignores any other object.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject.scene.Remove(obj as GameObject);
		}
	}

	public class GameObject : Object {
		// The live objects of the scene: a destroyed object leaves it.
		internal static List<GameObject> scene = new List<GameObject>();
		private List<Component> components = new List<Component>();
		private bool active = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public void SetActive (bool value) {
			active = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			if (component is RectTransform) {
				components.Remove(transform);
				transform = component as Transform;
			}
			components.Add(component);
			return component;
		}

		public Component GetComponent (Type type) {
			return components.Find(component => type.IsInstanceOfType(component));
		}

		public T GetComponent<T> () where T : Component {
			return (T) GetComponent(typeof(T));
		}

		/// <summary>
		/// Unity logs an error when no component has the method; here a missing receiver is skipped
		/// silently.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			if (!active || !scene.Contains(this))
				return;
			Type[] types = value == null ? Type.EmptyTypes : new Type[] { value.GetType() };
			foreach (Component component in components.ToArray()) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
				if (method != null)
					method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new object[] { value }, null);
			}
		}

		/// <summary>
		/// Inactive objects are found too, unlike Unity, whose Find returns only active ones.
		/// </summary>
		public static GameObject Find (string name) {
			return scene.Find(go => go.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;

		public void Rotate (Vector3 axis, float angle) {
			// Holding Euler angles, the turn is added about each axis.
			rotation.eulerAngles.x += axis.x * angle;
			rotation.eulerAngles.y += axis.y * angle;
			rotation.eulerAngles.z += axis.z * angle;
		}
	}

	public class RectTransform : Transform {
		public Rect rect;

		public void GetWorldCorners (Vector3[] corners) {
			// As on an overlay canvas: screen pixels, bottom left first, then clockwise.
			corners[0] = new Vector3(position.x + rect.x, position.y + rect.y, position.z);
			corners[1] = new Vector3(position.x + rect.x, position.y + rect.y + rect.height, position.z);
			corners[2] = new Vector3(position.x + rect.x + rect.width, position.y + rect.y + rect.height, position.z);
			corners[3] = new Vector3(position.x + rect.x + rect.width, position.y + rect.y, position.z);
		}
	}

	public struct Vector2 {
		public float x, y;
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }

		public static float Angle (Vector2 from, Vector2 to) {
			float lengths = (float) Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
			if (lengths == 0)
				return 0;
			return (float) (Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1f, 1f)) * 180 / Math.PI);
		}

		public static float Distance (Vector2 a, Vector2 b) {
			return (float) Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Matrix4x4 {
		// GUI turns only in the plane, so a 2D matrix is enough.
		internal System.Numerics.Matrix3x2 m;
		public static Matrix4x4 identity { get { return new Matrix4x4 { m = System.Numerics.Matrix3x2.Identity }; } }
	}

	public static class Mathf {
		public static float Abs (float f) {
			return Math.Abs(f);
		}

		public static bool Approximately (float a, float b) {
			return Math.Abs(a - b) < 1e-6f * Math.Max(1f, Math.Max(Math.Abs(a), Math.Abs(b)));
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Screen {
		public static int height;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
	}

	public static class PlayerPrefs {
		// Kept in memory for the run.
		private static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key, int defaultValue) {
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public class AudioClip : Object {
	}

	public class Texture2D : Object {
	}

	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			// Nothing is played; the one-shot object is left at the point, as in Unity.
			new GameObject("One shot audio").transform.position = position;
		}
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawTexture (Rect position, Texture2D image) {
			double angle = Math.Atan2(matrix.m.M12, matrix.m.M11) * 180 / Math.PI;
			Console.WriteLine("DrawTexture " + image.name + " at (" + position.x + ", " + position.y + ", " + position.width + ", " + position.height + ") turned " + Math.Round(angle, 2));
		}
	}

	public static class GUIUtility {
		public static void RotateAroundPivot (float angle, Vector2 pivot) {
			GUI.matrix.m = System.Numerics.Matrix3x2.CreateRotation(angle * (float) Math.PI / 180, new System.Numerics.Vector2(pivot.x, pivot.y)) * GUI.matrix.m;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
	}

	public class Scrollbar : MonoBehaviour {
		public float size;
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		public static EventSystem current;
		private Vector3[] corners = new Vector3[4];

		/// <summary>
		/// Unity raycasts against UI graphics; this counts a touch of that finger inside any active
		/// RectTransform, edges included.
		/// </summary>
		public bool IsPointerOverGameObject (int pointerId) {
			foreach (Touch touch in Input.touches) {
				if (touch.fingerId != pointerId)
					continue;
				foreach (GameObject go in GameObject.scene) {
					RectTransform rect = go.transform as RectTransform;
					if (!go.activeSelf || rect == null)
						continue;
					rect.GetWorldCorners(corners);
					if (touch.position.x >= corners[0].x && touch.position.x <= corners[2].x && touch.position.y >= corners[0].y && touch.position.y <= corners[2].y)
						return true;
				}
			}
			return false;
		}
	}
}
