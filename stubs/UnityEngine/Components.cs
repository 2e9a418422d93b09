// Stand-in for the game engine (Unity): the engine's own components and assets that the game's
// scripts use (audio, animation, physics, UI). Nothing is rendered or heard: what a game would show
// or play is kept as state, and sounds, animation triggers and mixer snapshots print a line.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Engine.Print("Sound: " + clip?.name + " on " + name);
		}

		public void PlayOneShot(AudioClip clip) => Engine.Print("Sound: " + clip?.name + " on " + name);

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Print("Sound: " + clip?.name + " at " + position);
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(string name) => Engine.Print("Animation: " + this.name + " " + name);
	}

	public class Rigidbody : Component
	{
		public void AddForce(Vector3 force) { }

		public void AddTorque(Vector3 torque) { }
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class SphereCollider : Collider { }

	public class Collision
	{
		public Vector3 relativeVelocity;
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly System.Collections.Generic.Dictionary<string, float> parameters = new System.Collections.Generic.Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			parameters[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
	}

	public class AudioMixerSnapshot : Object
	{
		public void TransitionTo(float timeToReach) => Engine.Print("Snapshot: " + name + " in " + timeToReach.ToString("0.##") + " s");
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public Color color;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Scrollbar : Behaviour
	{
		public float value;
	}
}
