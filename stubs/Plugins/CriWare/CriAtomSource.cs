// Stand-in for the CRI ADX2 audio middleware's sound player component (CriAtomSource): it plays nothing and
// keeps the cue sheet, cue name, volume and playing status as the code sets them.
using UnityEngine;

public class CriAtomSource : MonoBehaviour
{
    public enum Status
    {
        Stop,
        Playing,
    }

    public string cueSheet = "";
    public string cueName = "";
    public float volume = 1f;

    Status playStatus = Status.Stop;
    bool paused;

    public Status status
    {
        get { return playStatus; }
    }

    public void Play()
    {
        playStatus = Status.Playing;
        paused = false;
    }

    public void Stop()
    {
        playStatus = Status.Stop;
        paused = false;
    }

    public void Pause(bool pause)
    {
        paused = pause;
    }

    public void Play(string cueName)
    {
        this.cueName = cueName;
        Play();
    }
}
