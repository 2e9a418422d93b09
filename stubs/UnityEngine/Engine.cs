// Stand-in for the game engine (Unity): the part of the engine that runs the scene, frame by frame,
// and the host-side calls that the example and the tests use in place of the engine's editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame here advances game time by exactly 1/32 s times the time scale, so Run(1) is
		/// 32 Steps, whereas Unity's frame time follows the real frame rate.
		/// </summary>
		public const float FrameTime = 1 / 32f;
		public static readonly List<string> Output = new List<string>();
		public static UnityEngine.Advertisements.ShowResult? AdResult;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<(Object obj, double at)> delayed = new List<(Object, double)>();
		internal static double time;
		internal static long frame;
		internal static string scene = "";

		internal class Routine
		{
			public IEnumerator enumerator;
			public bool stopped;
			public double resumeAt;
			public long resumeAfterFrame;
		}

		internal class Repeat
		{
			public string method;
			public double next;
			public float rate;
		}

		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			resources.Clear();
			pressed.Clear();
			keysDown.Clear();
			doomed.Clear();
			delayed.Clear();
			Output.Clear();
			PlayerPrefs.DeleteAll();
			time = 0;
			frame = 0;
			scene = "";
			AdResult = null;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Cursor.visible = true;
			Application.targetFrameRate = -1;
			QualitySettings.vSyncCount = 1;
		}

		/// <summary>Takes an object out of the scene, as a prefab made in the editor.</summary>
		public static GameObject Asset(GameObject go)
		{
			go.asset = true;
			foreach (Transform child in go.transform)
			{
				Asset(child.gameObject);
			}
			return go;
		}

		/// <summary>Lets Resources.Load find the asset under path.</summary>
		public static T AddResource<T>(string path, T asset) where T : Object
		{
			if (asset is GameObject go)
			{
				Asset(go);
			}
			resources[path] = asset;
			return asset;
		}

		/// <summary>The active objects of the scene, in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects => GameObject.InScene;

		public static void PressKey(KeyCode key) => pressed.Add(key);

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
			{
				Step();
			}
		}

		public static void Step()
		{
			keysDown.Clear();
			keysDown.UnionWith(pressed);
			pressed.Clear();
			Starts();
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			frame++;
			foreach (MonoBehaviour b in Running().Where(b => b.enabled))
			{
				Call(b, "Update");
			}
			foreach (MonoBehaviour b in Running().Where(b => b.enabled))
			{
				Call(b, "LateUpdate");
			}
			// Coroutines resume here, after every LateUpdate, whereas Unity resumes those waiting
			// on null or WaitForSeconds after Update and before LateUpdate.
			foreach (MonoBehaviour b in Running())
			{
				foreach (Routine r in b.routines.ToList())
				{
					if (!r.stopped && !b.destroyed && frame > r.resumeAfterFrame && time >= r.resumeAt)
					{
						Resume(b, r);
					}
				}
				foreach (Repeat r in b.repeats.ToList())
				{
					if (!b.destroyed && b.repeats.Contains(r) && time >= r.next)
					{
						r.next += r.rate;
						Call(b, r.method);
					}
				}
			}
			foreach (var d in delayed.Where(d => time >= d.at).ToList())
			{
				delayed.Remove(d);
				doomed.Add(d.obj);
			}
			while (doomed.Count > 0)
			{
				Object obj = doomed[0];
				doomed.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		static IEnumerable<MonoBehaviour> Running() => behaviours.Where(b => b.started && Alive(b)).ToList().Where(Alive);

		static bool Alive(MonoBehaviour b) => !b.destroyed && !b.go.asset && b.go.activeInHierarchy;

		static void Starts()
		{
			while (true)
			{
				List<MonoBehaviour> batch = behaviours.Where(b => Alive(b) && (!b.awoken || (b.enabled && !b.started))).ToList();
				if (batch.Count == 0)
				{
					return;
				}
				foreach (MonoBehaviour b in batch.Where(b => !b.awoken))
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				foreach (MonoBehaviour b in batch.Where(b => Alive(b) && b.enabled && !b.started))
				{
					b.started = true;
					Call(b, "Start");
				}
			}
		}

		internal static void Resume(MonoBehaviour owner, Routine r)
		{
			bool more;
			try
			{
				more = r.enumerator.MoveNext();
			}
			catch
			{
				owner.routines.Remove(r);
				throw;
			}
			if (r.stopped)
			{
				return;
			}
			if (!more)
			{
				owner.routines.Remove(r);
				return;
			}
			r.resumeAfterFrame = frame;
			// Any yielded value other than WaitForSeconds, a nested coroutine included, waits one
			// frame here, while Unity holds the caller until a yielded coroutine finishes.
			r.resumeAt = r.enumerator.Current is WaitForSeconds wait ? time + wait.seconds : 0;
		}

		/// <summary>Calls the method by name, private ones too, as the engine's messages do.</summary>
		internal static bool Call(MonoBehaviour target, string method, object arg = null)
		{
			for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
				if (m != null)
				{
					try
					{
						m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
					}
					catch (TargetInvocationException e)
					{
						// A script's exception leaves Step and ends the frame there, where Unity
						// logs it and goes on with the other scripts.
						ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
					return true;
				}
			}
			return false;
		}

		internal static void Print(string line)
		{
			Output.Add(line);
			Console.WriteLine(line);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj is null)
			{
				return;
			}
			if (t > 0)
			{
				delayed.Add((obj, time + t));
			}
			else
			{
				doomed.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform)
				{
					DestroyNow(child.gameObject);
				}
				go.destroyed = true;
				go.transform.parent?.children.Remove(go.transform);
				objects.Remove(go);
				foreach (Component c in go.components.ToList())
				{
					DestroyNow(c);
				}
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.go.components.Remove(c);
				if (c is MonoBehaviour b)
				{
					behaviours.Remove(b);
					if (b.awoken)
					{
						Call(b, "OnDestroy");
					}
				}
			}
			else
			{
				obj.destroyed = true;
			}
		}

		internal static void LoadScene(string name)
		{
			// Unlike Unity, which completes a scene load in the next frame, this destroys the
			// scene's root objects at once, with OnDestroy on their awoken scripts.
			foreach (GameObject go in objects.Where(o => !o.asset && o.transform.parent == null).ToList())
			{
				DestroyNow(go);
			}
			scene = name;
			Print("Scene loaded: " + name);
		}

		/// <summary>Clones the whole hierarchy; fields that point into it point at the clone's parts.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
				{
					// Every instance field not marked NonSerialized is copied, private ones too,
					// while Unity's Instantiate copies only public fields and fields marked
					// SerializeField.
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsNotSerialized))
					{
						f.SetValue(pair.Value, Copy(f.GetValue(pair.Key), map));
					}
				}
			}
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			}
			foreach (Transform child in source.transform)
			{
				Transform copy = CopyTree(child.gameObject, map).transform;
				copy.parentTransform = go.transform;
				go.transform.children.Add(copy);
			}
			return go;
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
			{
				return map.TryGetValue(o, out Object inClone) ? inClone : o;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Copy(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(Copy(item, map));
				}
				return copy;
			}
			Type type = value?.GetType();
			if (value == null || type.IsPrimitive || type.IsEnum || value is string || (type.Attributes & TypeAttributes.Serializable) == 0)
			{
				return value;
			}
			object data = RuntimeHelpers.GetUninitializedObject(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				f.SetValue(data, Copy(f.GetValue(value), map));
			}
			return data;
		}
	}
}
