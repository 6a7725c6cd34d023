// Stand-in for the Unity engine: an audio source that keeps its values and plays no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool loop { get; set; }
		public float time { get; set; }
		public float volume { get; set; } = 1f;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}
}
