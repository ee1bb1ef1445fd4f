// Stand-in for the Unity engine (UnityEngine): a plain single-threaded engine loop written for this
// project, with only the members the scripts call. Engine is the stand-in's own control: the example
// registers scenes and prefabs there, runs the frames and hands it the user's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static string pendingLevel;
		static AsyncOperation pendingOperation;
		internal static bool building;
		internal static int frameCount;
		/// <summary>The game time kept exact, so that waits under a tiny time scale still end.</summary>
		internal static double time;
		internal static bool buildingAsset;

		public static bool quit;
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<string> buttons = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static string typed;
		/// <summary>The on-screen text field's text as last drawn.</summary>
		public static string textField;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Builds a prefab asset: it is not in the scene and its scripts do not run.</summary>
		public static GameObject Asset(Func<GameObject> build)
		{
			buildingAsset = true;
			try { return build(); } finally { buildingAsset = false; }
		}

		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = Asset(build); }

		internal static GameObject Prefab(string path)
		{
			GameObject go;
			return prefabs.TryGetValue(path, out go) ? go : null;
		}

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.live).ToList(); } }

		/// <summary>Destroys every object and clears the input, the time, PlayerPrefs and the clipboard.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
			destroyQueue.Clear();
			coroutines.Clear();
			pendingLevel = null;
			quit = false;
			keysDown.Clear();
			buttons.Clear();
			axes.Clear();
			typed = null;
			PlayerPrefs.prefs.Clear();
			GUIUtility.systemCopyBuffer = string.Empty;
			Time.timeScale = 1f;
			Time.time = 0f;
			time = 0d;
			Application.loadedLevelName = null;
		}

		internal static void LoadLevel(string name, AsyncOperation operation)
		{
			pendingLevel = name;
			pendingOperation = operation;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		/// <summary>One frame: Start, Update, physics and FixedUpdate, OnGUI, the coroutines, then the destroys and a scene load.</summary>
		public static void Frame()
		{
			frameCount++;
			// Every frame here lasts exactly fixedDeltaTime of unscaled time, and deltaTime is
			// that scaled by timeScale. In Unity, deltaTime and unscaledDeltaTime follow the real
			// time between frames, and FixedUpdate keeps its own fixed step, running zero or more
			// times a frame.
			Time.unscaledDeltaTime = Time.fixedDeltaTime;
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			time += Time.deltaTime;
			Time.time = (float)time;
			List<Behaviour> live = objects.Where(o => o.live).SelectMany(o => o.components.OfType<Behaviour>()).ToList();
			foreach (Behaviour b in live) {
				if (!b.started && b.Runs) {
					b.started = true;
					Call(b, "Start");
				}
			}
			// Here Update runs before the physics step and FixedUpdate, each exactly once a frame,
			// and LateUpdate is never called. Unity runs FixedUpdate and physics first, then
			// Update, then LateUpdate.
			RunAll(live, "Update");
			foreach (Rigidbody body in objects.Where(o => o.live).SelectMany(o => o.components.OfType<Rigidbody>()).ToList()) {
				if (body.useGravity) body.velocity += Physics.gravity * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
			}
			RunAll(live, "FixedUpdate");
			textField = null;
			RunAll(live, "OnGUI");
			typed = null;
			// Coroutines resume here after OnGUI. In Unity, yield null and WaitForSeconds resume
			// after Update and before LateUpdate.
			foreach (Coroutine c in coroutines.ToList()) {
				if (c.owner.destroyed || !c.owner.gameObject.live) coroutines.Remove(c);
				else if (c.readyFrame <= frameCount && c.readyTime <= time) c.Step();
			}
			EndFrame();
			keysDown.Clear();
			buttons.Clear();
			axes.Remove("Mouse ScrollWheel");
		}

		static void RunAll(List<Behaviour> live, string method)
		{
			foreach (Behaviour b in live) if (b.started && b.Runs) Call(b, method);
		}

		static void EndFrame()
		{
			List<Object> queue = destroyQueue.ToList();
			destroyQueue.Clear();
			foreach (Object o in queue) DestroyNow(o);
			if (pendingLevel == null) return;
			string name = pendingLevel;
			AsyncOperation operation = pendingOperation;
			pendingLevel = null;
			Action build;
			if (!scenes.TryGetValue(name, out build)) {
				Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) DestroyNow(go);
			Application.loadedLevelName = name;
			building = true;
			try { build(); } finally { building = false; }
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) Sync(go);
			if (operation != null) operation.isDone = true;
		}

		internal static void Destroy(Object o)
		{
			if (o is object && !destroyQueue.Contains(o)) destroyQueue.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			Component component = o as Component;
			if (component != null) {
				if (component.gameObject.live && component is Behaviour && ((Behaviour)component).enabled) Call(component, "OnDisable");
				if (component.awake) Call(component, "OnDestroy");
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject go = (GameObject)o;
			Transform parent = go.transform.parent;
			if (parent != null) parent.children.Remove(go.transform);
			Unmake(go);
		}

		static void Unmake(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToList()) Unmake(child.gameObject);
			foreach (Component c in go.components.ToList()) {
				if (go.live && c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnDisable");
				if (c.awake) Call(c, "OnDestroy");
				c.destroyed = true;
			}
			go.live = false;
			go.destroyed = true;
			objects.Remove(go);
			coroutines.RemoveAll(c => c.owner.gameObject == go);
		}

		/// <summary>Brings the scripts of an object and its children in line with whether it is active: Awake, OnEnable, OnDisable.</summary>
		internal static void Sync(GameObject go)
		{
			if (go.isAsset || building || go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (now != go.live) {
				go.live = now;
				foreach (Component c in go.components.ToList()) {
					if (now) Wake(c);
					else if (c is Behaviour && ((Behaviour)c).enabled) {
						Call(c, "OnDisable");
						coroutines.RemoveAll(r => r.owner == c);
					}
				}
			}
			foreach (Transform child in go.transform.children.ToList()) Sync(child.gameObject);
		}

		internal static void Wake(Component c)
		{
			if (!c.awake) {
				c.awake = true;
				Call(c, "Awake");
			}
			if (c is Behaviour && ((Behaviour)c).enabled && !c.destroyed) Call(c, "OnEnable");
		}

		/// <summary>
		/// Physics report: b's collider enters or leaves a's; both sides are told, of a trigger if
		/// either is one, else of a collision with one contact where the two meet. A disabled
		/// collider or an inactive object reports nothing.
		/// </summary>
		public static void Trigger(GameObject a, GameObject b, bool enter)
		{
			Collider ca = a.collider, cb = b.collider;
			// Neither object needs a Rigidbody here, and nothing checks whether the two colliders
			// touch. Unity sends trigger and collision messages only for actual contacts, with a
			// Rigidbody on at least one side.
			if (!a.live || !b.live || ca == null || cb == null || !ca.enabled || !cb.enabled) return;
			if (ca.isTrigger || cb.isTrigger) {
				string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
				foreach (Component c in a.components.ToList()) Call(c, message, cb);
				foreach (Component c in b.components.ToList()) Call(c, message, ca);
				return;
			}
			Bounds p = ca.bounds, q = cb.bounds;
			float[] meet = new float[3];
			for (int i = 0; i < 3; i++) meet[i] = (Mathf.Max(p.min[i], q.min[i]) + Mathf.Min(p.max[i], q.max[i])) / 2f;
			ContactPoint[] contacts = { new ContactPoint { point = new Vector3(meet[0], meet[1], meet[2]) } };
			string collision = enter ? "OnCollisionEnter" : "OnCollisionExit";
			foreach (Component c in a.components.ToList()) Call(c, collision, new Collision { gameObject = b, contacts = contacts });
			foreach (Component c in b.components.ToList()) Call(c, collision, new Collision { gameObject = a, contacts = contacts });
		}

		/// <summary>Calls a script's method by name, private ones too; an exception is logged, as the engine does.</summary>
		internal static bool Call(Component target, string method, params object[] args)
		{
			MethodInfo info = Find(target.GetType(), method, args.Length);
			if (info == null && args.Length > 0) {
				info = Find(target.GetType(), method, 0);
				args = new object[0];
			}
			if (info == null) return false;
			try {
				info.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
			return true;
		}

		static MethodInfo Find(Type type, string method, int count)
		{
			(Type, string, int) key = (type, method, count);
			MethodInfo info;
			if (methods.TryGetValue(key, out info)) return info;
			for (Type t = type; info == null && t != null && t != typeof(Component); t = t.BaseType) {
				info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == count);
			}
			methods[key] = info;
			return info;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>().ToList()) Remap(c, map);
			copy.transform.parent_ = null;
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			Sync(copy);
			return component != null ? map[component] : copy;
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, source.components.Select(c => c.Copy()).ToList());
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf_ = source.activeSelf_;
			map[source] = copy;
			for (int i = 0; i < source.components.Count; i++) map[source.components[i]] = copy.components[i];
			foreach (Transform child in source.transform.children) Copy(child.gameObject, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					Object o = value as Object;
					if (o is object && map.ContainsKey(o)) f.SetValue(c, map[o]);
					Type item = f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : null;
					if (value is IList && item != null && typeof(Object).IsAssignableFrom(item)) {
						IList list = (IList)Activator.CreateInstance(f.FieldType);
						foreach (Object element in (IList)value) list.Add(element is object && map.ContainsKey(element) ? map[element] : element);
						f.SetValue(c, list);
					}
				}
			}
		}
	}

	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Dead(Object o) { return o is null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !Dead(o); }

		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o is null && destroyed); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object o) { Engine.Destroy(o); }

		public static void DestroyObject(Object o) { Engine.Destroy(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : (GameObject)o;
			// The call keeps the whole hierarchy of the given object's root. Unity honours
			// DontDestroyOnLoad only for a root object or a component on one, and warns otherwise.
			go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool isAsset;
		internal bool live;
		internal bool kept;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, new List<Component> { new Transform() })
		{
			live = !isAsset && !Engine.building;
		}

		internal GameObject(string name, List<Component> parts)
		{
			this.name = name;
			isAsset = Engine.buildingAsset;
			foreach (Component c in parts) Attach(c);
			if (!isAsset) Engine.objects.Add(this);
		}

		void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy { get { return activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value)
		{
			activeSelf_ = value;
			Engine.Sync(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (live) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy) return;
			found.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform.children) Collect(child.gameObject, found);
		}

		/// <summary>Calls the method on every script of this object; a method without parameters takes the call even when a value is sent.</summary>
		public void SendMessage(string method, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToList()) {
				received |= value == null ? Engine.Call(c, method) : Engine.Call(c, method, value);
			}
			if (!received) Debug.Log("SendMessage " + method + " has no receiver!");
		}

		/// <summary>The first active object of that name; a name with '/' must match the object's parents too.</summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (GameObject go in Engine.objects) {
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = names.Length - 1;
				while (i >= 0 && t != null && t.name == names[i]) {
					t = t.parent;
					i--;
				}
				if (i < 0) return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array here, and so null from
			// FindGameObjectWithTag, unlike Unity, which throws.
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awake;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Collider collider { get { return owner.collider; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Animation animation { get { return owner.animation; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }

		internal virtual Component Copy()
		{
			// Every field is copied shallowly, private and non-serialized ones included. Unity's
			// Instantiate copies only serialized fields and leaves the others at their initial
			// values.
			Component c = (Component)MemberwiseClone();
			c.awake = false;
			c.destroyed = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool enabledField = true;
		internal bool started;

		internal bool Runs { get { return enabledField && !destroyed && owner.live; } }

		public bool enabled {
			get { return enabledField; }
			set {
				if (enabledField == value) return;
				enabledField = value;
				if (owner != null && owner.live && awake) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}

		internal override Component Copy()
		{
			Behaviour b = (Behaviour)base.Copy();
			b.started = false;
			return b;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine to its first yield now; each later step comes on a later frame, once any wait is over.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}
	}

	public class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal int readyFrame;
		internal double readyTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Step()
		{
			try {
				while (stack.Count > 0) {
					IEnumerator top = stack.Peek();
					if (!top.MoveNext()) {
						stack.Pop();
						continue;
					}
					if (top.Current is IEnumerator) stack.Push((IEnumerator)top.Current);
					readyFrame = Engine.frameCount + 1;
					WaitForSeconds wait = top.Current as WaitForSeconds;
					readyTime = wait != null ? Engine.time + wait.seconds : 0d;
					return;
				}
			} catch (Exception e) {
				Debug.Log(e);
				stack.Clear();
			}
			Engine.coroutines.Remove(this);
		}
	}

	/// <summary>Resumes on the first frame at or after that many seconds of scaled game time, and never sooner than the next frame.</summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parent_;
		internal List<Transform> children = new List<Transform>();
		Quaternion localRotation_ = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get { return localRotation_; } set { localRotation_ = value.Normalized(); } }

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get { return parent_; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				if (parent_ != null) parent_.children.Remove(this);
				parent_ = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value != null ? value.lossyScale : Vector3.one;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				Engine.Sync(gameObject);
			}
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Transform root { get { return parent_ == null ? this : parent_.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 position {
			get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
			set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parent_ == null ? local : parent_.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = parent_ == null ? p : parent_.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (q - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		public void Translate(Vector3 translation) { position += rotation * translation; }

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// A plain Collider, and so a CharacterController, is a single point of zero size here, so
		/// rays and overlap contacts treat it as that point. Unity gives colliders their real
		/// shape, a capsule for the CharacterController.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// The box's size ignores the object's rotation and stays aligned with the world axes.
		/// Unity's BoxCollider bounds enclose the rotated box.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale).Abs()); } }
	}

	public class CharacterController : Collider
	{
		/// <summary>Moves along the ground at speed units per second; y is ignored.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			// SimpleMove here applies no gravity, meets no colliders and always returns true.
			// Unity's SimpleMove adds gravity, stops at colliders and returns whether the
			// controller is grounded.
			transform.position += new Vector3(speed.x, 0f, speed.z) * Time.deltaTime;
			return true;
		}
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		/// <summary>The stand-in's mesh size; bounds follow the object's position and scale.</summary>
		public Vector3 size = Vector3.one;
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale).Abs()); } }

		internal override Component Copy()
		{
			Renderer r = (Renderer)base.Copy();
			r.material = new Material { color = material.color };
			return r;
		}
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity = true;

		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += force / mass * (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime);
		}

		public void MoveRotation(Quaternion rot) { rotation = rot; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// Play always reports success and nothing is animated. Unity's Play returns false when
		/// there is no clip to play.
		/// </summary>
		public bool Play() { isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// No sound is played, so isPlaying stays true until Stop, and PlayDelayed ignores its
		/// delay. In Unity isPlaying is read-only and turns false when the clip ends.
		/// </summary>
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Does nothing here, whereas Unity creates a temporary audio object at the point that
		/// plays the clip.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		/// <summary>A pinhole camera: the ray from the camera through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 point)
		{
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = (2f * point.x / Screen.width - 1f) * tan * Screen.width / Screen.height;
			float y = (2f * point.y / Screen.height - 1f) * tan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed here, while Unity reports the real window or screen size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public static class Time
	{
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
		public static float timeScale = 1f;
	}

	public enum KeyCode { None, Escape, T, Mouse0 }

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		/// <summary>
		/// A key or button counts only on the frame it was added to Engine, which clears them after
		/// each frame. A held button must therefore be added again every frame, whereas Unity's
		/// GetButton stays true while the button is held.
		/// </summary>
		public static bool GetButton(string name) { return Engine.buttons.Contains(name); }

		public static float GetAxis(string name)
		{
			float value;
			return Engine.axes.TryGetValue(name, out value) ? value : 0f;
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tank-game-data")).FullName;

		public static void LoadLevel(string name) { Engine.LoadLevel(name, null); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			Engine.LoadLevel(name, operation);
			return operation;
		}

		/// <summary>
		/// Only raises Engine.quit, and frames keep running until the caller of Engine.Frame stops.
		/// Unity's Quit closes the player.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>A registered prefab, else the file Resources/path (any extension) as a TextAsset.</summary>
		public static Object Load(string path, Type type = null)
		{
			Object found = Engine.Prefab(path);
			if (found == null) {
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
				string folder = Path.GetDirectoryName(file);
				string match = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(file) + ".*").FirstOrDefault() : null;
				if (match != null) found = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(match) };
			}
			return found != null && (type == null || type.IsInstanceOfType(found)) ? found : null;
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();

		public static string GetString(string key)
		{
			string value;
			return prefs.TryGetValue(key, out value) ? value : string.Empty;
		}

		/// <summary>
		/// Values live only in memory, are cleared by Engine.Reset and are lost when the process
		/// ends. Unity saves PlayerPrefs to disk.
		/// </summary>
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color)) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color)) { }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		/// <summary>As in Unity, the transform of the rigidbody the collider belongs to, else the collider's own.</summary>
		public Transform transform {
			get {
				for (Transform t = collider != null ? collider.transform : null; t != null; t = t.parent) {
					if (t.GetComponent<Rigidbody>() != null) return t;
				}
				return collider != null ? collider.transform : null;
			}
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, ~(1 << 2));
		}

		/// <summary>The nearest enabled collider the ray crosses, leaving out those around the origin and layers outside the mask.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			Ray ray = new Ray(origin, direction);
			foreach (GameObject go in Engine.objects) {
				if (!go.live || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider c in go.components.OfType<Collider>()) {
					Bounds b = c.bounds;
					float d;
					if (c.enabled && !b.Contains(origin) && b.IntersectRay(ray, out d) && d <= maxDistance && d < hit.distance) {
						hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
					}
				}
			}
			return hit.collider != null;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct Plane
	{
		Vector3 normal;
		float distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			normal = inNormal.normalized;
			distance = -Vector3.Dot(normal, inPoint);
		}

		public bool Raycast(Ray ray, out float enter)
		{
			float along = Vector3.Dot(ray.direction, normal);
			float toPlane = -Vector3.Dot(ray.origin, normal) - distance;
			enter = Mathf.Abs(along) < 1e-6f ? 0f : toPlane / along;
			return enter > 0f;
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Contains(Vector3 p)
		{
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}

		/// <summary>Slab test: the distance along the ray to the box's near side.</summary>
		public bool IntersectRay(Ray ray, out float distance)
		{
			float near = 0f, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i], lo = min[i], hi = max[i];
				if (Mathf.Abs(d) < 1e-8f) {
					if (o < lo || o > hi) { distance = 0f; return false; }
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		internal Vector3 Abs() { return new Vector3(Mathf.Abs(x), Mathf.Abs(y), Mathf.Abs(z)); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector3 MoveTowards(Vector3 from, Vector3 to, float step)
		{
			Vector3 d = to - from;
			return d.magnitude <= step ? to : from + d.normalized * step;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		internal Quaternion Normalized()
		{
			float m = Mathf.Sqrt(x * x + y * y + z * z + w * w);
			return m < 1e-6f ? identity : new Quaternion(x / m, y / m, z / m, w / m);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return n < 1e-12f ? identity : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 a = axis.normalized * Mathf.Sin(angle * 0.5f * Mathf.Deg2Rad);
			return new Quaternion(a.x, a.y, a.z, Mathf.Cos(angle * 0.5f * Mathf.Deg2Rad));
		}

		/// <summary>Turns about z, then x, then y, as the engine does.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 angles) { return Euler(angles.x, angles.y, angles.z); }

		public Vector3 eulerAngles {
			get {
				float m12 = 2f * (y * z - w * x);
				float ax = Mathf.Asin(Mathf.Clamp(-m12, -1f, 1f));
				float ay, az;
				if (Mathf.Abs(m12) < 0.9999f) {
					ay = Mathf.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
					az = Mathf.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
				} else {
					ay = Mathf.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z));
					az = 0f;
				}
				return new Vector3(Angle(ax), Angle(ay), Angle(az));
			}
		}

		static float Angle(float radians)
		{
			float degrees = radians * Mathf.Rad2Deg % 360f;
			return degrees < 0f ? degrees + 360f : degrees;
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward == Vector3.zero) return identity;
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
			if (r == Vector3.zero) r = Vector3.right;
			Vector3 u = Vector3.Cross(f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0f) {
				float s = Mathf.Sqrt(trace + 1f) * 2f;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = Mathf.Sqrt(1f + r.x - u.y - f.z) * 2f;
				return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = Mathf.Sqrt(1f + u.y - r.x - f.z) * 2f;
				return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float s2 = Mathf.Sqrt(1f + f.z - r.x - u.y) * 2f;
			return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, 0.25f * s2, (r.y - u.x) / s2);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0f) {
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			float wa = 1f - t, wb = t;
			if (dot < 0.9995f) {
				float angle = Mathf.Acos(dot);
				float sin = Mathf.Sin(angle);
				wa = Mathf.Sin((1f - t) * angle) / sin;
				wb = Mathf.Sin(t * angle) / sin;
			}
			return new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w).Normalized();
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static float Acos(float f) { return (float)Math.Acos(Math.Max(-1f, Math.Min(1f, f))); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Clamp(float v, float min, float max) { return Math.Max(min, Math.Min(max, v)); }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max > min ? random.Next(min, max) : min; }
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }

	public class GUIStyle
	{
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public static class GUIUtility
	{
		public static string systemCopyBuffer = string.Empty;
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		public static void Label(Rect position, string text) { }

		/// <summary>What the user typed this frame, else the text it was given.</summary>
		public static string TextField(Rect position, string text)
		{
			Engine.textField = Engine.typed ?? text;
			return Engine.textField;
		}
	}

	public class TextEditor
	{
		public GUIContent content = new GUIContent(string.Empty);
		public void SelectAll() { }
		public void Copy() { GUIUtility.systemCopyBuffer = content.text; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
