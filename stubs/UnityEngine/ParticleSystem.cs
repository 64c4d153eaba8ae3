// Stands in for the engine's particle effects: ParticleSystem and ParticleSystemRenderer.
namespace UnityEngine
{
    // Keeps whether it plays and for how long; it emits nothing. New systems loop for 5 seconds and play on awake, as the engine's do.
    public class ParticleSystem : Component
    {
        bool playing, paused;

        public ParticleSystem()
        {
            playing = playOnAwake;
            FrameTicker.Register(this);
        }

        public bool loop { get; set; } = true;

        public float duration { get; set; } = 5f;

        public bool playOnAwake { get; set; } = true;

        public float time { get; set; }

        public bool isPlaying { get { return playing && !paused; } }

        public bool isStopped { get { return !playing; } }

        internal void Advance(float deltaTime)
        {
            if (!isPlaying)
                return;
            time += deltaTime;
            if (!loop && time >= duration)
                playing = false;
        }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                if (!system.playing)
                    system.time = 0f;
                system.playing = true;
                system.paused = false;
            }
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
                system.playing = system.paused = false;
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
                system.paused = system.playing;
        }

        public void Clear() { Clear(true); }

        public void Clear(bool withChildren)
        {
        }

        public bool IsAlive() { return IsAlive(true); }

        public bool IsAlive(bool withChildren)
        {
            // Only the playing flag counts here, since no particles are kept, whereas Unity also
            // reports a stopped system as alive while its particles still live.
            foreach (ParticleSystem system in Systems(withChildren))
                if (system.playing)
                    return true;
            return false;
        }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; } = 2f;
    }
}
