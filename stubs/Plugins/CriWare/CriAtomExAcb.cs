// Stand-in for the CRI ADX2 audio middleware's cue data of a sheet (CriAtomExAcb). Sound assets are blank here,
// as the engine stand-in's are: a blank sheet holds every cue, and each one is silent.
public class CriAtomExAcb
{
    public bool Exists(string cueName)
    {
        return !string.IsNullOrEmpty(cueName);
    }
}
