/// <summary>
/// What the scene being loaded needs to know about how it was reached.
/// </summary>
public class SceneLoadContext
{
    public Destiny.SceneStateChangeType levelState;
}
