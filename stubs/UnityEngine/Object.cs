// Stand-in for the Unity engine (UnityEngine): the object model that the game's scripts are written against
// (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform). UnityHost.cs runs it frame by frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>Null is ignored; the object goes at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null) UnityHost.doomed.Add(obj);
		}

		/// <summary>A copy of the object and its components, named "name(Clone)" and placed there.</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var component in original.components.Where(c => !(c is Transform)))
				copy.Attach(component.Copy());
			copy.SetActive(original.activeSelf);
			return copy;
		}

		/// <summary>The components of type T on the active objects of the loaded scene.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return UnityHost.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			UnityHost.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			UnityHost.Wake(this);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = Attach(new T());
			UnityHost.Wake(this);
			return component;
		}

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var component = t.gameObject.GetComponent<T>();
				if (component != null) return component;
			}
			return default(T);
		}

		/// <summary>Calls the method of that name, private or public, on each behaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				UnityHost.Send(behaviour, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal Component Copy()
		{
			var copy = (Component)MemberwiseClone();
			var behaviour = copy as MonoBehaviour;
			if (behaviour != null) behaviour.awoken = behaviour.started = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { UnityHost.StartCoroutine(this, routine); }

		public void StartCoroutine(string methodName)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			StartCoroutine((IEnumerator)method.Invoke(this, null));
		}

		/// <summary>Calls the method after time seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) { UnityHost.Invoke(this, methodName, time); }

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Position and rotation are kept relative to the parent, as in Unity.</summary>
	public class Transform : Component
	{
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
	}
}
