// Stand-in for the Unity engine's built-in components and assets (Rigidbody, Collider, Collision,
// Camera, Renderer, AudioSource, Animation, clips, textures): they keep what they are told and
// draw or play nothing; art is blank.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}

	// A box of the given size around its transform's position.
	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(Collider o) {
			Vector3 d = transform.position - o.transform.position;
			return Math.Abs(d.x) * 2 < size.x + o.size.x && Math.Abs(d.y) * 2 < size.y + o.size.y && Math.Abs(d.z) * 2 < size.z + o.size.z;
		}
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public readonly Collider collider;
		public readonly ContactPoint[] contacts;
		public Transform transform { get { return collider.transform; } }

		internal Collision(Collider other, Vector3 point) {
			collider = other;
			contacts = new[] { new ContactPoint { point = point } };
		}
	}

	public class Camera : Behaviour {
		public static Camera main { get { return Engine.Find<Camera>(); } }
	}

	public class Material {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		// Every clip played once, in order.
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public void Play() { isPlaying = clip != null; }
		public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
	}

	public class AnimationClip : Object {
		public float length = 1;
	}

	public class AnimationState {
		public float time;
		public float speed = 1;
	}

	public class Animation : Component {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(); }
		public AnimationState this[string clipName] { get { return states[clipName]; } }
		public bool Play(string clipName) { playing = clipName; return true; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
