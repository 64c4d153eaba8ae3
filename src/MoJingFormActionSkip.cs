/// <summary>
/// A view the crystal window opens at once when asked to on opening.
/// </summary>
public enum MoJingFormActionSkip
{
    None,
    Forge,
}
