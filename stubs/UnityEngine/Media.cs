// Stand-in for the Unity engine (4.x API): camera, animator, audio and art. Nothing is drawn or
// heard; what is played is recorded for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
				return tagged == null ? null : tagged.GetComponent<Camera>();
			}
		}
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger (string name, int value) => integers[name] = value;
	}

	public class AudioSource : Behaviour
	{
		public static readonly List<(string clip, float volume)> played = new List<(string clip, float volume)>();
		public float volume = 1;

		public void PlayOneShot (AudioClip clip, float volumeScale) => played.Add((clip.name, volumeScale));
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) => played.Add((clip.name, volume));
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}
}
