// Stand-in for the Unity engine (UnityEngine): objects, components and transforms, the frames that
// the host steps (Awake, Start, Update, Invoke, coroutines, LateUpdate), messages found
// by name, input and the application. Nothing is drawn; time is game time.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.roots.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes; unlike in Unity, no OnEnable or OnDisable is called.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!active && !includeInactive)
				return;
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform)
				child.gameObject.Collect(found, includeInactive);
		}

		/// <summary>
		/// A message that no component answers is dropped silently, and inactive objects receive it
		/// too; Unity logs an error for a missing receiver and sends nothing to an inactive object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in components.ToArray())
				Engine.Call(component, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => _parent;
			// null can't be given here, unlike in Unity, where it unparents; localPosition also
			// stays as it was, where Unity keeps the world position.
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				value.children.Add(this);
				Engine.roots.Remove(gameObject);
			}
		}

		Vector3 lossyScale => _parent == null ? localScale : Scale(_parent.lossyScale, localScale);

		// World position: through the parents' positions and scales, with no rotation.
		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.position + Scale(_parent.lossyScale, localPosition);
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 origin = _parent.position, scale = _parent.lossyScale;
				localPosition = new Vector3((value.x - origin.x) / scale.x, (value.y - origin.y) / scale.y, (value.z - origin.z) / scale.z);
			}
		}

		static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public Transform FindChild(string name) => children.FirstOrDefault(child => child.name == name);

		public Transform Find(string path)
		{
			var found = this;
			foreach (var part in path.Split('/'))
				found = found?.FindChild(part);
			return found;
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate });

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));

		// Runs up to the first yield now; the rest resumes frame by frame (a yielded WWW is done).
		public void StartCoroutine(IEnumerator routine)
		{
			// Yielded values are not read, so any yield, waits included, resumes next frame, and
			// routines go on after their object is deactivated; Unity honours the wait and stops
			// them.
			if (Engine.Resume(routine))
				Engine.routines.Add(routine);
		}
	}

	/// <summary>The host's side: it registers the level builder and steps the frames.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> roots = new List<GameObject>();
		public static Action<int> levelBuilder;
		public static bool quitted;
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<IEnumerator> routines = new List<IEnumerator>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		public static void PressKey(KeyCode key) => keysDown.Add(key);

		// The host's input (a tap) comes after the frame's Awake and Start calls, before the updates.
		public static void Step(float deltaTime, Action input = null)
		{
			Time.time += deltaTime;
			var behaviours = roots.ToArray().SelectMany(root => root.GetComponentsInChildren<MonoBehaviour>()).ToList();
			// Awake also needs the component to be enabled here; Unity calls it for a disabled
			// script on an active object.
			foreach (var behaviour in behaviours.Where(b => !b.awoken && IsLive(b)))
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake", null);
			}
			foreach (var behaviour in behaviours.Where(b => !b.started && IsLive(b)))
			{
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
			input?.Invoke();
			Send(behaviours, "Update");
			foreach (var invocation in invokes.Where(i => i.due <= Time.time).ToList())
			{
				if (invocation.rate > 0)
					invocation.due += invocation.rate;
				else
					invokes.Remove(invocation);
				Call(invocation.target, invocation.method, null);
			}
			foreach (var routine in routines.ToList())
				if (!Resume(routine))
					routines.Remove(routine);
			Send(behaviours, "LateUpdate");
			keysDown.Clear();
		}

		static bool IsLive(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

		static void Send(List<MonoBehaviour> behaviours, string message)
		{
			foreach (var behaviour in behaviours)
				if (behaviour.started && IsLive(behaviour))
					Call(behaviour, message, null);
		}

		internal static void LoadLevel(int index)
		{
			// Old objects are simply dropped, with none of the OnDestroy calls that Unity makes;
			// pending Invokes and coroutines go with them.
			roots.Clear();
			invokes.Clear();
			routines.Clear();
			levelBuilder(index);
		}

		// As in Unity, an exception in a script is logged, and the frame goes on.
		internal static bool Resume(IEnumerator routine)
		{
			try
			{
				return routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return false;
			}
		}

		// A message reaches a method of that name at any access level, on the class or a base class.
		internal static object Call(object target, string name, object value)
		{
			var key = (target.GetType(), name);
			if (!methods.TryGetValue(key, out var method))
			{
				for (var type = key.Item1; method == null && type != null; type = type.BaseType)
					method = type.GetMethods(Members).FirstOrDefault(m => m.Name == name);
				methods[key] = method;
			}
			try
			{
				return method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		static MemberInfo Member(Type type, string name)
		{
			for (; type != null; type = type.BaseType)
			{
				var member = (MemberInfo)type.GetField(name, Members) ?? type.GetProperty(name, Members);
				if (member != null)
					return member;
			}
			throw new MissingMemberException(name);
		}

		/// <summary>Sets a field or property by name, as Unity's loader sets serialized fields.</summary>
		public static void SetField(object target, string name, object value) => Assign(Member(target.GetType(), name), target, value);

		static void Assign(MemberInfo member, object target, object value)
		{
			if (member is FieldInfo field)
				field.SetValue(target, value);
			else
				((PropertyInfo)member).SetValue(target, value);
		}

		// An object tree in the stand-in's bundle format (JSON), loaded as an asset, not in the scene.
		internal static GameObject Load(string json)
		{
			using var document = System.Text.Json.JsonDocument.Parse(json);
			var loaded = Build(document.RootElement, null);
			roots.Remove(loaded);
			return loaded;
		}

		static GameObject Build(System.Text.Json.JsonElement element, Transform parent)
		{
			var gameObject = new GameObject(element.GetProperty("name").GetString());
			if (parent != null)
				gameObject.transform.parent = parent;
			foreach (var property in element.EnumerateObject())
			{
				var value = property.Value;
				if (property.Name == "active")
					gameObject.active = value.GetBoolean();
				else if (property.Name == "position")
					gameObject.transform.localPosition = (Vector3)Value(value, typeof(Vector3));
				else if (property.Name == "components")
					foreach (var component in value.EnumerateObject())
						SetFields(gameObject.AddComponent(FindComponentType(component.Name)), component.Value);
				else if (property.Name == "children")
					foreach (var child in value.EnumerateArray())
						Build(child, gameObject.transform);
			}
			return gameObject;
		}

		static void SetFields(object target, System.Text.Json.JsonElement fields)
		{
			foreach (var field in fields.EnumerateObject())
			{
				var member = Member(target.GetType(), field.Name);
				var type = member is FieldInfo info ? info.FieldType : ((PropertyInfo)member).PropertyType;
				Assign(member, target, Value(field.Value, type));
			}
		}

		static object Value(System.Text.Json.JsonElement value, Type type)
		{
			if (type == typeof(Vector3))
			{
				var xyz = value.EnumerateArray().Select(v => v.GetSingle()).ToArray();
				return new Vector3(xyz[0], xyz[1], xyz[2]);
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				var asset = Activator.CreateInstance(type);
				SetFields(asset, value);
				return asset;
			}
			return System.Text.Json.JsonSerializer.Deserialize(value, type);
		}

		static Type FindComponentType(string name)
		{
			var engine = typeof(Component).Assembly;
			return AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => a == engine || a.GetReferencedAssemblies().Any(r => r.Name == engine.GetName().Name))
				.SelectMany(a => a.GetTypes())
				.First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
		}

		// A copy of an asset's tree, with the public and serialized field values of its components.
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			// Object references in the copied fields still point into the original tree; Unity's
			// Instantiate redirects references to the original's own objects to their copies.
			var copy = new GameObject(original.name);
			copy.transform.parent = parent;
			copy.active = original.active;
			foreach (var component in original.components)
			{
				var target = component is Transform ? copy.transform : copy.AddComponent(component.GetType());
				for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields(Members))
						if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
							field.SetValue(target, field.GetValue(component));
			}
			foreach (Transform child in original.transform)
				Clone(child.gameObject, copy.transform);
			return copy;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class Application
	{
		public static string persistentDataPath;
		public static int loadedLevel { get; private set; }

		public static void Quit() => Engine.quitted = true;
		public static void OpenURL(string url) => Console.WriteLine("Open url: " + url);

		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Engine.LoadLevel(index);
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed values, which the UI Root's scale and WorldToScreenPoint read; Unity reports the
		/// real screen.
		/// </summary>
		public static int width = 720, height = 1280, sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
