// Stand-in for Unity's audio (no Unity here, no sound): a source "plays" a clip for the clip's length (real time, as
// audio ignores timeScale); one-shots are recorded.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Length in seconds (settable here: there is no sound data to read it from).</summary>
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        /// <summary>Every clip passed to PlayOneShot, in order.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        bool playing;
        float playEnd, oneShotEnd = -1f;

        public bool isPlaying => (playing && (loop || Time.unscaledTime < playEnd)) || Time.unscaledTime < oneShotEnd;

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            playEnd = Time.unscaledTime + clip.length;
        }

        public void Stop()
        {
            playing = false;
            oneShotEnd = -1f;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            oneShots.Add(clip);
            oneShotEnd = Mathf.Max(oneShotEnd, Time.unscaledTime + clip.length);
        }

        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        void OnDisable()
        {
            Stop();
        }
    }

    public class AudioListener : Behaviour
    {
    }
}
