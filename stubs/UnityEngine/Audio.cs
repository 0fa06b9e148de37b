// Stand-in for the Unity engine (UnityEngine.AudioClip, AudioSource): plays are recorded, not heard.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute, loop;
        public bool isPlaying { get; private set; }
        /// <summary>Recorded: the name of the last clip played (Play or PlayOneShot) and how many plays.</summary>
        public string lastPlayed;
        public int playCount;

        public void Play() { isPlaying = clip != null; Record(clip); }
        public void PlayOneShot(AudioClip c) { Record(c); }
        public void PlayOneShot(AudioClip c, float volumeScale) { Record(c); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        void Record(AudioClip c) { lastPlayed = c == null ? null : c.name; playCount++; }
    }
}
