// Stand-in for Unity's PlayableDirector (no Unity here, no timeline): Play runs a clock of `duration` seconds of
// game time and raises stopped when it has passed.
using System;

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Behaviour
    {
        public event Action<PlayableDirector> stopped;

        public double duration { get; set; } = 3;
        public double time { get; set; }
        public PlayState state { get; private set; } = PlayState.Paused;

        public void Play() => state = PlayState.Playing;

        public void Pause() => state = PlayState.Paused;

        public void Stop()
        {
            bool wasPlaying = state == PlayState.Playing;
            state = PlayState.Paused;
            time = 0;
            if (wasPlaying) stopped?.Invoke(this);
        }

        void Update()
        {
            if (state != PlayState.Playing) return;
            time += Time.deltaTime;
            if (time >= duration) Stop();
        }
    }
}
