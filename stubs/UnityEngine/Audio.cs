// Stands in for the engine's sound: AudioSource, AudioListener and Microphone (no device).
using System;

namespace UnityEngine
{
    // Keeps its clip and settings; a clip counts as playing for its length, nothing is heard.
    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool playOnAwake { get; set; } = true;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() { playing = false; }

        public void Pause() { playing = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;

    }

    // There is no recording device: nothing records and no clip is made.
    public static class Microphone
    {

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) { return null; }

        public static void End(string deviceName) { }

        public static bool IsRecording(string deviceName) { return false; }

        public static int GetPosition(string deviceName) { return 0; }
    }
}
