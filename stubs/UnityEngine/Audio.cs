// Stand-in for Unity's AudioClip and AudioSource (engine not rebuilt): a source keeps its clip, loop,
// mute, volume and whether it is playing or paused; nothing sounds.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		internal bool playing, paused;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;
		public void Play() { playing = true; paused = false; }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { if (playing) paused = true; }
		public void UnPause() { paused = false; }
	}
}

// SkillInfo.cs has `using UnityEngine.SocialPlatforms;` and uses nothing from it; the namespace has to exist.
namespace UnityEngine.SocialPlatforms
{
	internal static class NamespaceOnly { }
}
