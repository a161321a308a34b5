// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform,
// written from the calls that the game's scripts make. Objects live in one static scene, as in Unity;
// Destroy takes effect at the end of the frame (see Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string own_name;

		public virtual string name { get => own_name; set => own_name = value; }

		// A destroyed object counts as null, as in Unity.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool la = a, lb = b;
			return la && lb ? ReferenceEquals(a, b) : la == lb;
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Gives only the name, whereas Unity adds the type in brackets after it.
		/// </summary>
		public override string ToString() => name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var copies = new Dictionary<Object, Object>();
			GameObject copy = GameObject.CopyTree(source, null, copies);
			copy.name = source.name + "(Clone)";
			foreach (Object c in copies.Values)
				if (c is MonoBehaviour mb) mb.PointInside(copies);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? copy : copies[original];
		}

		public static void Destroy(Object obj)
		{
			if (obj) Host.MarkDestroy(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active_self = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Host.scene.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active_self;
		public bool activeInHierarchy => active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only sets the flag; no OnEnable or OnDisable is called on the object's scripts, unlike
		/// Unity.
		/// </summary>
		public void SetActive(bool value) => active_self = value;

		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();
		public Collider collider => GetComponent<Collider>();

		T Attach<T>(T c) where T : Component
		{
			c.game_object = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() => Attach(new T());

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

		public T GetComponent<T>() => GetComponent(typeof(T)) is T found ? found : default;

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component found = GetComponent(type);
			foreach (Transform child in transform.children)
				found = found ?? child.gameObject.GetComponentInChildren(type);
			return found;
		}

		// Calls the named method, private ones too, on every script of this object; a coroutine is started.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = Host.FindMethod(mb.GetType(), methodName);
				// A script without the method is passed over silently, even when no script
				// receives the message, unlike Unity, which by default logs an error when a
				// message has no receiver.
				if (method == null || mb.destroyed) continue;
				object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
				if (method.Invoke(mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
			}
		}

		static IEnumerable<GameObject> Live => Host.scene.Where(g => !g.destroyed && g.activeInHierarchy);

		public static GameObject Find(string path)
		{
			string[] names = path.Trim('/').Split('/');
			return Live.FirstOrDefault(g =>
			{
				Transform t = g.transform;
				for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
					if (t == null || t.name != names[i]) return false;
				return !path.StartsWith("/") || t == null;
			});
		}

		/// <summary>
		/// Any tag string is accepted, and an unknown one simply finds nothing, unlike Unity, which
		/// throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Live.FirstOrDefault(g => g.tag == tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Live.Where(g => g.tag == tag).ToArray();

		// Copies this object, its components and its children, as Instantiate does.
		internal static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active_self = source.active_self };
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.transform.parent_tf = parent;
			parent?.children.Add(copy.transform);
			copy.transform.CopyLocal(source.transform);
			foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
				copies[c] = copy.Attach(c.Copy());
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, copy.transform, copies);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject game_object;

		public GameObject gameObject => game_object;
		public Transform transform => game_object.transform;
		public override string name { get => game_object.name; set => game_object.name = value; }

		public Renderer renderer => game_object.renderer;
		public AudioSource audio => game_object.audio;
		public Rigidbody rigidbody => game_object.rigidbody;
		public Animation animation => game_object.animation;
		public Camera camera => game_object.camera;
		public Collider collider => game_object.collider;

		public Component GetComponent(Type type) => game_object.GetComponent(type);
		public T GetComponent<T>() => game_object.GetComponent<T>();
		public Component GetComponentInChildren(Type type) => game_object.GetComponentInChildren(type);

		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here; changing it calls no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);

		static IEnumerable<FieldInfo> Serialized(Type type) => type.GetFields(BindingFlags.Public | BindingFlags.Instance);

		// A new script of the same class that takes over the public (serialized) fields, as Instantiate does;
		// arrays are copied.
		internal override Component Copy()
		{
			var copy = (MonoBehaviour)Activator.CreateInstance(GetType());
			// Only public fields carry over, and only arrays get a copy of their own; Unity also
			// copies private fields marked SerializeField and gives lists and serializable classes
			// their own copies.
			foreach (FieldInfo f in Serialized(GetType()))
				f.SetValue(copy, f.GetValue(this) is System.Array a ? a.Clone() : f.GetValue(this));
			return copy;
		}

		// Points references to objects of the copied hierarchy at their copies.
		internal void PointInside(Dictionary<Object, Object> copies)
		{
			foreach (FieldInfo f in Serialized(GetType()))
			{
				object value = f.GetValue(this);
				if (value is Object o && copies.TryGetValue(o, out Object c)) f.SetValue(this, c);
				if (value is Object[] list)
					for (int i = 0; i < list.Length; i++)
						if (list[i] != null && copies.TryGetValue(list[i], out Object e)) list[i] = e;
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 local_position;
		Quaternion local_rotation = Quaternion.identity;
		Vector3 local_scale = Vector3.one;
		internal Transform parent_tf;
		internal readonly List<Transform> children = new List<Transform>();

		// Setting the parent keeps the world position and rotation, as in Unity.
		public Transform parent
		{
			get => parent_tf;
			set
			{
				// World scale is not kept: the local scale stays, so the object's size follows the
				// new parent, unlike Unity, which also keeps the world scale where it can.
				Vector3 pos = position;
				Quaternion rot = rotation;
				parent_tf?.children.Remove(this);
				parent_tf = value;
				value?.children.Add(this);
				position = pos;
				rotation = rot;
			}
		}

		public Vector3 localPosition { get => local_position; set => local_position = value; }
		public Quaternion localRotation { get => local_rotation; set => local_rotation = value.Normalized(); }
		public Vector3 localScale { get => local_scale; set => local_scale = value; }
		public Vector3 localEulerAngles { get => local_rotation.eulerAngles; set => local_rotation = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => parent_tf == null ? local_position : parent_tf.TransformPoint(local_position);
			set => local_position = parent_tf == null ? value : parent_tf.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parent_tf == null ? local_rotation : parent_tf.rotation * local_rotation;
			set => localRotation = parent_tf == null ? value : Quaternion.Inverse(parent_tf.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = local_rotation * Vector3.Scale(local_scale, point) + local_position;
			return parent_tf == null ? p : parent_tf.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			if (parent_tf != null) point = parent_tf.InverseTransformPoint(point);
			Vector3 p = Quaternion.Inverse(local_rotation) * (point - local_position);
			return new Vector3(Div(p.x, local_scale.x), Div(p.y, local_scale.y), Div(p.z, local_scale.z));
		}

		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);

		public void Rotate(float x, float y, float z) => localRotation = local_rotation * Quaternion.Euler(x, y, z);

		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 1e-6f) rotation = Quaternion.LookRotation(d);
		}

		// A child by name or "a/b" path, inactive ones too.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				if ((t = t?.children.FirstOrDefault(c => !c.destroyed && c.name == part)) == null) return null;
			return t;
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		internal void CopyLocal(Transform source)
		{
			local_position = source.local_position;
			local_rotation = source.local_rotation;
			local_scale = source.local_scale;
		}
	}
}
