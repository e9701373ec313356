// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the members that the mod and its host use.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public class Object
	{
		/// <summary>
		/// Copies only components, each shallowly, and not position or children, unlike Unity's
		/// full clone.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Transform parent)
		{
			var copy = new GameObject();
			copy.transform.parent = parent;
			foreach (var component in original.components)
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (var component in components)
				if (component is T found) return found;
			return default;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Transform
	{
		public Vector3 position;
		public Transform parent;
	}

	public static class Random
	{
		/// <summary>
		/// Never returns max, since NextSingle stays below 1; Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public Color color;
		public int fontSize;
		public string text;
	}
}
