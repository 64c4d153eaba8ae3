using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts the ticks of TimerManager's actions, one tick a second of real time: repeating tasks,
/// permanent tasks, and timeouts that are dropped once they have fired.
/// </summary>
public class TimerControl : MonoBehaviour
{
    private List<TimerAction> _tasks = new List<TimerAction>();
    private List<TimerAction> _permanentTasks = new List<TimerAction>();
    private List<TimerAction> _timeOuts = new List<TimerAction>();

    private float _elapsed;

    public void AddTask(TimerAction action)
    {
        _tasks.Add(action);
    }

    public void RemoveTask(Action fun)
    {
        _tasks.RemoveAll(t => t.TaskFun == fun);
    }

    public void AddPermanentTask(TimerAction action)
    {
        _permanentTasks.Add(action);
    }

    public void RemovePermanentTask(Action fun)
    {
        _permanentTasks.RemoveAll(t => t.TaskFun == fun);
    }

    public void AddTimeOutDo(TimerAction action)
    {
        _timeOuts.Add(action);
    }

    public void RemoveTimeOutDo(Action fun)
    {
        _timeOuts.RemoveAll(t => t.TaskFun == fun);
    }

    void Update()
    {
        _elapsed += Time.unscaledDeltaTime;
        while (_elapsed >= 1)
        {
            _elapsed -= 1;
            Tick(_tasks);
            Tick(_permanentTasks);
            Tick(_timeOuts);
            _timeOuts.RemoveAll(t => t.InvokeNum >= t.InvokeTimes);
        }
    }

    /// <summary>
    /// A callback may add or remove timers, so a copy is ticked; one removed meanwhile is skipped.
    /// </summary>
    private void Tick(List<TimerAction> actions)
    {
        foreach (TimerAction action in actions.ToArray())
        {
            if (actions.Contains(action))
            {
                action.TimerTick++;
            }
        }
    }
}
