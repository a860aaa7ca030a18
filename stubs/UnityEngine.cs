// Stand-in for the Unity engine: only the members that the game and its start call. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		// Copies the component's object, its components and children; the copy gets a transform of its own.
		public static T Instantiate<T>(T original) where T : Component => original.gameObject.Copy().GetComponent<T>();

		public static void Destroy(GameObject obj) => obj.transform.SetParent(null);
	}

	public class GameObject : Object {
		internal List<Component> components = new();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<RectTransform>();
		}

		// Awake runs on an active object when the component is added, as when a scene loads.
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if(activeSelf)
			{
				component.Run("Awake");
			}
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value) => activeSelf = value;

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name) { activeSelf = activeSelf };
			copy.components.AddRange(components.Skip(1).Select(c => c.CopyTo(copy)));
			foreach (Transform child in transform)
			{
				child.gameObject.Copy().transform.SetParent(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal void Run(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

		internal virtual Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component {
		public void Invoke(string methodName, float time) => Time.due.Add((Time.time + time, () => Run(methodName)));
	}

	// The engine's clock: Advance stands in for the frames that pass and runs each Invoke that falls due.
	public static class Time {
		internal static float time;
		internal static List<(float at, Action run)> due = new();

		public static void Advance(float seconds)
		{
			float end = time + seconds;
			while(due.Count > 0 && due.Min(d => d.at) <= end)
			{
				var next = due.MinBy(d => d.at);
				due.Remove(next);
				time = next.at;
				next.run();
			}
			time = end;
		}
	}

	public class Transform : Component, IEnumerable {
		Transform parent;
		List<Transform> children = new();
		public Vector3 localScale;
		public Vector3 localPosition;

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			parent?.children.Add(this);
		}

		public Transform FindChild(string childName) => children.Find(c => c.gameObject.name == childName);

		public void SetAsLastSibling() => SetParent(parent);

		// Over a copy, so that destroying children in a foreach does not break it.
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public record struct Vector2(float x, float y) {
		public static Vector2 operator *(Vector2 v, float d) => new(v.x * d, v.y * d);
	}

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 one => new(1, 1, 1);
	}

	public class Sprite : Object {}

	public class AudioClip : Object {}

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Console.WriteLine("sound: " + clip.name);
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values = new();

		public static int GetInt(string key, int defaultValue) => values.GetValueOrDefault(key, defaultValue);

		public static void SetInt(string key, int value) => values[key] = value;
	}
}

namespace UnityEngine.UI {

	public class Image : Component {
		public Sprite sprite;

		public void SetNativeSize() {}
	}

	public class Button : Component {
		public ButtonClickedEvent onClick = new();

		public class ButtonClickedEvent : List<Action> {
			public void AddListener(Action call) => Add(call);

			public void Invoke() => ForEach(call => call());
		}

		// A copy starts with click listeners of its own.
		internal override Component CopyTo(GameObject owner) => new Button { gameObject = owner };
	}

	public class GridLayoutGroup : Component {
		public Vector2 cellSize;
		public Vector2 spacing;
	}

	public class ScrollRect : Component {
		public float verticalNormalizedPosition;
		public Vector2 velocity;
	}
}
