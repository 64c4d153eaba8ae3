/*
 * One ClientNotifier handler, with its owner and module-type name.
 */
using System;

public class NotifyObserver
{
    public string ModuleKey;
    public object owner;
    public Action<GameEvent> Action;
}
