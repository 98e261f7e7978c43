// Stand-in for Unity's engine: objects, components, behaviours and transforms.
using System;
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

		/// <summary>True only for an object that exists and is not destroyed.</summary>
		public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.Schedule(obj, Engine.After(t), obj.Remove);
		}

		/// <summary>
		/// Destroying a component only marks it: it stays in its object's list, so GetComponent
		/// still returns it. No == is defined here, so a destroyed object never equals null,
		/// whereas Unity removes the component and compares destroyed objects equal to null.
		/// </summary>
		internal virtual void Remove() => destroyed = true;

		public override string ToString() => name;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public bool activeSelf => active;

		/// <summary>Active only while every parent is active too.</summary>
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
			{
				Engine.Wake();
			}
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(require.type) == null)
				{
					AddComponent(require.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T component = t.gameObject.GetComponent<T>();
				if (component != null)
				{
					return component;
				}
			}
			return default;
		}

		/// <summary>The first active object with the tag, or null.</summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);

		internal override void Remove()
		{
			base.Remove();
			Engine.objects.Remove(this);
			components.ForEach(c => c.destroyed = true);
			transform.children.ToList().ForEach(c => c.gameObject.Remove());
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awake, live, started;

		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(this, Engine.After(time), () => Engine.Send(this, methodName));
		}

		public void StartCoroutine(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Step((IEnumerator)method.Invoke(this, value == null ? null : new[] { value }));
		}

		/// <summary>Runs the coroutine to its next yield, then waits for what it yielded.</summary>
		void Step(IEnumerator routine)
		{
			if (!routine.MoveNext())
			{
				return;
			}
			int frame = Engine.frame;
			Func<bool> ready = () => Engine.frame > frame;
			if (routine.Current is WaitForSeconds wait)
			{
				ready = Engine.After(wait.seconds);
			}
			else if (routine.Current is AsyncOperation load)
			{
				ready = () => load.isDone;
			}
			Engine.Schedule(this, ready, () => Step(routine));
		}
	}

	/// <summary>Positions only; a child keeps its offset from its parent.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 forward = new Vector3(0, 0, 1);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get
			{
				return parentTransform;
			}
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			get
			{
				return parent == null ? localPosition : parent.position + localPosition;
			}
			set
			{
				localPosition = parent == null ? value : value - parent.position;
			}
		}

		/// <summary>
		/// Only forward changes, and a child's forward does not follow its parent's, unlike Unity,
		/// where LookAt sets the rotation and children turn with it.
		/// </summary>
		public void LookAt(Transform target) => forward = (target.position - position).normalized;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type type) => this.type = type;
	}
}
