// Stand-in for the CRI ADX2 audio middleware's loaded cue sheet (CriAtomCueSheet).
public class CriAtomCueSheet
{
    public string name;
    public string acbFile;
    public string awbFile;
    public CriAtomExAcb acb;
}
