// Stand-in for Unity's built-in components, with only the members the game's scripts call. No
// rendering, sound or physics is simulated: sounds are printed, wheels and characters only move
// their transforms. Not Unity's code.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public int pixelWidth = 1280, pixelHeight = 720;

		/// <summary>A simple perspective projection: pixels from the bottom left, z the depth in world units.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = pixelHeight / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(pixelWidth / 2f + p.x / p.z * f, pixelHeight / 2f + p.y / p.z * f, p.z);
		}
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	public class Animator : Behaviour
	{
		int stateHash;

		public static int StringToHash(string name)
		{
			unchecked
			{
				int hash = (int)2166136261;
				foreach (char c in name) hash = (hash ^ c) * 16777619;
				return hash;
			}
		}

		public void Play(string stateName) { stateHash = StringToHash(stateName); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { nameHash = stateHash }; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; Print(clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Print(clip); }

		void Print(AudioClip played)
		{
			if (!mute && played != null) Debug.Log(name + " plays " + played.name + (loop ? " (loop)" : ""));
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public class CanvasRenderer : Component { }

	public class Renderer : Behaviour { }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 centerOfMass;
	}

	public class Collider : Behaviour { }

	public class WheelCollider : Collider
	{
		public float steerAngle, motorTorque, brakeTorque;

		public void GetWorldPose(out Vector3 pos, out Quaternion quat)
		{
			pos = transform.position;
			quat = transform.rotation;
		}
	}

	public class CharacterController : Collider
	{
		/// <summary>Moves the transform; there are no collisions.</summary>
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
	}
}
