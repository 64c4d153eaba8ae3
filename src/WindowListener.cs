/*
 * Observer base that ignores every message by returning false unless a subclass overrides OnEvent.
 */
using Destiny;
using Destiny.Framework;
using UnityEngine;

/// <summary>
/// 窗口监听
/// </summary>
public class WindowListener : MonoBehaviour, IObserver<Message> {
    public virtual bool OnEvent(Observable<Message> notifier, Message msg) {
        return false;
    }
}
