// Stand-in for Unity's engine: AudioSource and AudioClip (no sound; plays are recorded).
using System.Collections.Generic;

namespace UnityEngine
{
	// A host makes one with `new AudioClip { name = "...", length = 2f }`.
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		// Every clip played, by Play (its clip) or PlayOneShot.
		public List<AudioClip> played { get; } = new List<AudioClip>();

		public void Play()
		{
			played.Add(clip);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			played.Add(oneShot);
		}
	}
}
