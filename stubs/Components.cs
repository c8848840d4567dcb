// Stand-in for the Unity engine (old 4.x API): the components the scripts in src/ use, with only
// the members they call. Physics is not simulated: rpm and velocity are what the host sets.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera current { get; internal set; }
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class AudioClip : Object
	{
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;

		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }

		// As in the engine: a new object at the point plays the clip.
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			GameObject oneShot = new GameObject ("One shot audio");
			oneShot.transform.position = position;
			AudioSource source = oneShot.AddComponent<AudioSource> ();
			source.clip = clip;
			source.Play ();
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public float mass = 1;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
	}

	public struct JointSpring
	{
		public float spring, damper;
	}

	public struct WheelFrictionCurve
	{
		public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
	}

	public struct WheelHit
	{
		public Vector3 point;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float mass = 1;
		public float rpm;
		public float motorTorque, brakeTorque, steerAngle;
		public float suspensionDistance;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;

		// The ground is the plane y = 0: the wheel touches it while it hangs within its travel.
		public bool GetGroundHit (out WheelHit hit)
		{
			Vector3 p = transform.position;
			hit = new WheelHit { point = new Vector3 (p.x, 0, p.z) };
			return p.y - radius <= suspensionDistance;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}
}
