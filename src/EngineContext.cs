/// <summary>
/// State kept across scene loads.
/// </summary>
public class EngineContext
{
    public static readonly EngineContext Instance = new EngineContext();

    public SceneLoadContext SceneLoadContext = new SceneLoadContext();
}
