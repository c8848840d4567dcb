// Stand-in for the Unity engine (old 4.x API): Object, GameObject, Component and Transform, with
// only the members the scripts in src/ call. It renders nothing and simulates no physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object reads as null, as in the engine.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			if (!a || !b)
				return !a && !b;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public override bool Equals (object o) { return ReferenceEquals (this, o); }

		public override int GetHashCode () { return base.GetHashCode (); }

		// Deferred to the end of the frame, as in the engine.
		public static void Destroy (Object o) { Engine.destroying.Add (o); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only GameObjects can be copied here; a Component throws on this cast, while Unity
			// copies its GameObject and returns the matching component.
			GameObject copy = ((GameObject)original).Copy ();
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelf = true;
		/// <summary>
		/// Any string is accepted as a tag in this stub, while Unity rejects a tag that is not
		/// defined.
		/// </summary>
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			AddComponent (typeof(Transform));
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public Camera camera { get { return GetComponent<Camera> (); } }

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// This stub only sets the flag; Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof(T)); }

		internal Component GetComponent (Type type) { return components.Find (c => type.IsInstanceOfType (c)); }

		// A copy with copies of the components (their fields as they stand) and of the children.
		internal GameObject Copy ()
		{
			GameObject copy = new GameObject (name);
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform)
					continue;
				Component d = c.Clone ();
				d.gameObject = copy;
				copy.components.Add (d);
			}
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.Copy ().transform.Attach (copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }

		internal virtual Component Clone () { return (Component)MemberwiseClone (); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				bool disabling = isEnabled && !value;
				isEnabled = value;
				if (disabling && this is MonoBehaviour script && script.started)
					Engine.Disabled (script);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override Component Clone ()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone ();
			copy.started = false;
			return copy;
		}
	}

	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		// Reparenting keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Attach (value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach (Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = value;
			if (value != null)
				value.children.Add (this);
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Scale (parent.lossyScale, localPosition); }
			set { localPosition = parent == null ? value : Scale (Invert (parent.lossyScale), Quaternion.Inverse (parent.rotation) * (value - parent.position)); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : Quaternion.Multiply (parent.rotation, localRotation); }
			set { localRotation = parent == null ? value : Quaternion.Multiply (Quaternion.Inverse (parent.rotation), value); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value.x, value.y, value.z); } }

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value.x, value.y, value.z); } }

		public Vector3 lossyScale { get { return parent == null ? localScale : Scale (parent.lossyScale, localScale); } }

		public Vector3 InverseTransformDirection (Vector3 direction) { return Quaternion.Inverse (rotation) * direction; }

		static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }

		static Vector3 Invert (Vector3 a) { return new Vector3 (1 / a.x, 1 / a.y, 1 / a.z); }
	}
}
