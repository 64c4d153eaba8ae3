/*
 * Keeps observers in a list and passes each event to all of them, iterating over an array copy so
 * observers can add or remove during dispatch. Duplicates are allowed, and RemoveObserver drops
 * only the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;

public class Observable<T>
{
    protected List<IObserver<T>> observers = new List<IObserver<T>>();

    public void AddObserver(IObserver<T> observer)
    {
        observers.Add(observer);
    }

    public void RemoveObserver(IObserver<T> observer)
    {
        observers.Remove(observer);
    }

    protected void NotifyAll(T evt)
    {
        foreach (var observer in observers.ToArray())
        {
            observer.OnEvent(this, evt);
        }
    }
}
