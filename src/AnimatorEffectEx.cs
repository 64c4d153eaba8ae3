/// <summary>
/// A plain holder pairing a Path string with a LeftFrame integer.
/// </summary>
public class AnimatorEffectEx
{
    public string Path;
    public int LeftFrame;
}
