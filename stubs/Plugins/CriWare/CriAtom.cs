// Stand-in for the CRI ADX2 audio middleware's cue sheet registry (CriAtom): there is no sound device here,
// so it keeps the loaded cue sheets by name and plays nothing.
using System.Collections.Generic;

public static class CriAtom
{
    static readonly Dictionary<string, CriAtomCueSheet> cueSheets = new Dictionary<string, CriAtomCueSheet>();

    public static CriAtomCueSheet AddCueSheet(string name, string acbFile, string awbFile, object binder)
    {
        CriAtomCueSheet cueSheet = new CriAtomCueSheet { name = name, acbFile = acbFile, awbFile = awbFile, acb = new CriAtomExAcb() };
        cueSheets[name] = cueSheet;
        return cueSheet;
    }

    public static CriAtomCueSheet GetCueSheet(string name)
    {
        CriAtomCueSheet cueSheet;
        cueSheets.TryGetValue(name, out cueSheet);
        return cueSheet;
    }

    public static void RemoveCueSheet(string name)
    {
        cueSheets.Remove(name);
    }
}
