// Stand-in for the game engine (Unity): objects, game objects, components and transforms, with only
// the members that the game's scripts call. The scene itself and the frames are run by Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => o != null;

		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// This stub returns the bare name, whereas Unity's Object.ToString also appends the type
		/// in parentheses.
		/// </summary>
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, position, rotation);

		public static void Destroy(Object obj) => Engine.Destroy(obj, 0);

		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Component => Engine.objects.Where(o => !o.destroyed && !o.asset && (includeInactive || o.activeInHierarchy)).SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool asset;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// In this stub SetActive only sets the flag, whereas Unity's SetActive also calls OnEnable
		/// or OnDisable on the object's behaviours at once.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(need.type.Name) == null)
				{
					AddComponent(need.type);
				}
			}
			return Attach((Component)Activator.CreateInstance(type, true));
		}

		internal Component Attach(Component component)
		{
			component.go = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				Engine.behaviours.Add(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

		public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);

		/// <summary>
		/// This stub also searches inactive children, whereas Unity's parameterless
		/// GetComponentInChildren skips inactive game objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T own = GetComponent<T>();
			return own != null ? own : transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				received |= activeInHierarchy && !behaviour.destroyed && Engine.Call(behaviour, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		internal static IEnumerable<GameObject> InScene => Engine.objects.Where(o => !o.destroyed && !o.asset && o.activeInHierarchy).ToList();

		public static GameObject Find(string name) => InScene.FirstOrDefault(o => o.name == name);

		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => InScene.FirstOrDefault(o => o.tag == tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => InScene.Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;

		public Transform transform => go.transform;

		public override string name { get => go.name; set => go.name = value; }

		public string tag { get => go.tag; set => go.tag = value; }

		public T GetComponent<T>() => go.GetComponent<T>();

		public Component GetComponent(string type) => go.GetComponent(type);

		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// In this stub enabled is a plain field, whereas setting Unity's enabled property also
		/// calls OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;
		[NonSerialized] internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();
		[NonSerialized] internal readonly List<Engine.Repeat> repeats = new List<Engine.Repeat>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routines.All(r => r.enumerator != routine))
			{
				Engine.Routine started = new Engine.Routine { enumerator = routine };
				routines.Add(started);
				Engine.Resume(this, started);
			}
			return new Coroutine();
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Engine.Routine r in routines.Where(r => r.enumerator == routine).ToList())
			{
				r.stopped = true;
				routines.Remove(r);
			}
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			repeats.Add(new Engine.Repeat { method = methodName, next = Engine.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) => repeats.RemoveAll(r => r.method == methodName);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root => parentTransform == null ? this : parentTransform.root;

		public Vector3 forward => rotation * Vector3.forward;

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition)
		{
			if ((worldPosition - position).sqrMagnitude > 0)
			{
				rotation = Quaternion.LookRotation(worldPosition - position);
			}
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
