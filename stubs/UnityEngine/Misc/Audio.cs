// Stand-in for UnityEngine.AudioSource and AudioClip (sound): play state over time, no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;

        bool playing;
        float startedAt;

        // Playing from Play until Stop, or until the clip's length has passed when not looping.
        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length); }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.realtimeSinceStartup;
        }

        public void Stop() { playing = false; }

        // Like Unity: a temporary "One shot audio" object plays the clip and is destroyed after it.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Object.Destroy(go, clip.length);
        }
    }
}
