// Stand-in for the Unity engine's sound, animation, rendering and UI parts (not the engine): no sound is
// heard and nothing is drawn; sounds print what they play. Only the members that the game's scripts
// and the start call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) => this.name = name;
	}

	public class Sprite : Object
	{
		public Sprite(string name) => this.name = name;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine($"sound: play {clip.name} at {volume}{(loop ? ", looping" : "")}");
		}

		public void Stop()
		{
			isPlaying = false;
			Console.WriteLine($"sound: stop {clip.name}");
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"sound: once {clip.name} at {volumeScale}");
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
	}

	public class Material : Object
	{
		public Color color;
		public Material(Color color) => this.color = color;
	}

	public class MeshRenderer : Component
	{
		Material shared;
		bool ownCopy;

		// Reading gives the renderer its own copy of the material, once.
		public Material material
		{
			get
			{
				if (!ownCopy)
				{
					shared = new Material(shared.color);
					ownCopy = true;
				}
				return shared;
			}
			set
			{
				shared = value;
				ownCopy = false;
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
	}
}

namespace UnityStandardAssets.Utility
{
	using UnityEngine;

	// Stand-in for the Standard Assets camera script: keeps its starting offset from the target.
	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;
		Vector3 offset;

		void Start() => offset = transform.position - target.position;
		void LateUpdate() => transform.position = target.position + offset;
	}
}
