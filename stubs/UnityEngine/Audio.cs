// Stand-in for Unity's audio: clips are names, and what a source plays is recorded by name in
// Host.Sounds (nothing is recorded while AudioListener.pause is set). Nothing is heard.
using System;

namespace UnityEngine
{
    // Made with AudioClip.Create(name, ...), as Unity makes clips in code; only the name is kept.
    public sealed class AudioClip : Object
    {
        private AudioClip()
        {
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        [NonSerialized] private bool _playing;

        // From Play until Stop.
        public bool isPlaying => _playing;

        public void Play()
        {
            if (isActiveAndEnabled)
            {
                _playing = true;
                Record(clip);
            }
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (isActiveAndEnabled)
            {
                Record(oneShot);
            }
        }

        public void Stop() => _playing = false;

        private static void Record(AudioClip played)
        {
            if (played != null && !AudioListener.pause)
            {
                Host.Sounds.Add(played.name);
            }
        }
    }

    public class AudioListener : Behaviour
    {
        // Pauses all audio: nothing played is recorded.
        public static bool pause;
    }
}
