// Stand-in for the Unity engine's components and assets, with only the members the game calls.
// Nothing is simulated: animations and sounds are only remembered, and velocity, rpm and slip
// hold what the start sets, as the physics would report them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * point;
		}
	}

	public enum WrapMode
	{
		Default,
		Loop
	}

	public class AnimationState
	{
		public float speed = 1;
		public WrapMode wrapMode;
	}

	public class Animation : Component
	{
		// The clip playing now.
		public string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void Play(string clip)
		{
			playing = clip;
		}

		public AnimationState this[string clip]
		{
			get
			{
				if(!states.ContainsKey(clip))
					states[clip] = new AnimationState();
				return states[clip];
			}
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying;
		// The names of the clips started, in order.
		public List<string> started = new List<string>();

		public void Play()
		{
			isPlaying = true;
			started.Add(clip ? clip.name : null);
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			started.Add(oneShot ? oneShot.name : null);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
	}

	public class Collider : Component
	{
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public class WheelCollider : Collider
	{
		public float rpm;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public WheelFrictionCurve sidewaysFriction;
		public Vector3 center;
		public float suspensionDistance;
		public float radius;
		// The sideways slip the physics would report, set by the start.
		public float sidewaysSlip;

		// The contact with the ground under the wheel, when it reaches the ground.
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			RaycastHit ground;
			if(!Physics.Raycast(transform.TransformPoint(center), -transform.up, out ground, suspensionDistance + radius))
				return false;
			hit.point = ground.point;
			hit.sidewaysSlip = sidewaysSlip;
			return true;
		}
	}

	public class Physics
	{
		public static Vector3 gravity;

		// The only thing to hit is the flat ground at y = 0.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float along = direction.y < 0 ? origin.y / -direction.y : -1;
			if(along < 0 || along * direction.magnitude > distance)
				return false;
			hit.point = origin + direction * along;
			return true;
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material
	{
		// Colours and textures by property name.
		public Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetColor(string property, Color color)
		{
			values[property] = color;
		}

		public void SetTexture(string property, Texture texture)
		{
			values[property] = texture;
		}
	}

	public class Renderer : Component
	{
		public Material[] materials;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;

		public bool HitTest(Vector2 screenPosition)
		{
			return pixelInset.Contains(screenPosition);
		}
	}
}
