// Stand-in for Unity's VideoPlayer (no Unity here, no video decoding): Play runs a clock of `length` seconds and
// raises loopPointReached when it has passed.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;

        /// <summary>Length of the clip in seconds (there is no clip to read it from).</summary>
        public double length { get; set; } = 3;
        public double time { get; set; }
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }

        public void Play()
        {
            isPlaying = true;
            isPaused = false;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            isPlaying = false;
            isPaused = true;
        }

        public void Stop()
        {
            isPlaying = false;
            isPaused = false;
            time = 0;
        }

        // The video clock runs on unscaled time, like Unity's default DSP-time update mode.
        void Update()
        {
            if (!isPlaying) return;
            time += Time.unscaledDeltaTime;
            if (time >= length)
            {
                time = length;
                isPlaying = false;
                loopPointReached?.Invoke(this);
            }
        }
    }
}
