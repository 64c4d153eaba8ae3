/// <summary>
/// Declares small contracts for data filling, effect-level renewal, hero UI items, and map chests.
/// It also declares a generic observer whose OnEvent receives an Observable&lt;T&gt; notifier and a
/// T value and returns a bool.
/// </summary>
public interface IDataFill
{
    void SetData(object obj);
}

public interface IEffectConfigUser
{
    void RenewEffect(EffectLevelType type);
}

public interface IHeroUIComponent
{
    bool Using { get; set; }

    int GetID();
}

public interface IMapChest
{
    void SetData(Destiny.Game.MapChestSource data, System.Action<int> action);

    void PlayOpen();

    UnityEngine.Transform GetTransform();

    int GetChestID();
}

public interface IObserver<T>
{
    bool OnEvent(Observable<T> notifier, T evet);
}
