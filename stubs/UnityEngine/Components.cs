// Stand-in for Unity's engine: vectors, ray casts and the components that mostly hold state
// (animation, camera, audio, navigation, UI).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => (float)Math.Sqrt(Dot(this, this));

		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 way = target - current;
			return way.magnitude <= maxDistanceDelta ? target : current + way.normalized * maxDistanceDelta;
		}

		public override string ToString() => "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
	}

	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest sphere collider of an active object that the ray meets.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			direction = direction.normalized;
			foreach (GameObject target in Engine.objects)
			{
				SphereCollider sphere = target.GetComponent<SphereCollider>();
				if (sphere == null || !target.activeInHierarchy)
				{
					continue;
				}
				Vector3 offset = origin - target.transform.position;
				float along = Vector3.Dot(offset, direction);
				float root = along * along - Vector3.Dot(offset, offset) + sphere.radius * sphere.radius;
				float distance = -along - (float)Math.Sqrt(root);
				if (root >= 0 && distance >= 0 && distance < hitInfo.distance)
				{
					hitInfo = new RaycastHit { collider = sphere, distance = distance };
				}
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>Remembers the clip it was last asked to play.</summary>
	public class Animation : Behaviour
	{
		public string clipName;

		public void CrossFade(string animation) => clipName = animation;
	}

	public class Animator : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The camera of the active object tagged "MainCamera".</summary>
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop is called, even for a clip that does not loop, unlike
		/// Unity, where it turns false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}
}

namespace UnityEngine.AI
{
	/// <summary>Moves straight toward its destination at speed.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		void Update()
		{
			if (destination != null)
			{
				transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public float fillAmount = 1;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class ScrollRect : Component
	{
	}

	public class Slider : Component
	{
		public float minValue, maxValue = 1;
		public readonly SliderEvent onValueChanged = new SliderEvent();
		float current;

		/// <summary>Kept within minValue and maxValue; a change reaches the listeners.</summary>
		public float value
		{
			get
			{
				return current;
			}
			set
			{
				float clamped = Math.Clamp(value, minValue, maxValue);
				if (clamped != current)
				{
					current = clamped;
					onValueChanged.listeners.ForEach(listener => listener(clamped));
				}
			}
		}

		public class SliderEvent
		{
			internal readonly List<Action<float>> listeners = new List<Action<float>>();

			public void AddListener(Action<float> call) => listeners.Add(call);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		/// <summary>
		/// An instance is always present here, unlike Unity, where current is null while no
		/// EventSystem is active.
		/// </summary>
		public static EventSystem current { get; } = new EventSystem();

		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
	}
}
