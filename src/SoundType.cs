/// <summary>
/// The kind of a sound played by name.
/// </summary>
public enum SoundType
{
    UI
}
