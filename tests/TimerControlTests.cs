/*
 * Drives TimerControl through whole engine frames and counts how often each kind of timer task
 * fires: a removable repeating task, a permanent one and a one-shot timeout.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class TimerControlTests
{
    [Fact]
    public void TimersFireOnceASecondOfFrames()
    {
        var timers = new GameObject("Timers");
        timers.AddComponent<TimerControl>();
        int everySecond = 0, permanent = 0, timeOut = 0;
        System.Action second = () => everySecond++;
        TimerManager.AddTask(1, second);
        TimerManager.AddPermanentTask(1, () => permanent++);
        TimerManager.AddTimeOutDo(2, () => timeOut++);

        // 16 frames of 0.25 s make 4 seconds, so both repeating tasks fire 4 times and the
        // 2-second timeout fires once.
        for (int frame = 0; frame < 16; frame++)
        {
            EngineHost.RunFrame(0.25f);
        }
        TimerManager.RemoveTask(second);
        // 8 more frames add 2 seconds: only the permanent task still fires, which brings it to 6.
        for (int frame = 0; frame < 8; frame++)
        {
            EngineHost.RunFrame(0.25f);
        }
        // The timer object is destroyed so it does not keep ticking in later tests of the shared
        // collection.
        Object.DestroyImmediate(timers);

        Assert.Equal(4, everySecond);
        Assert.Equal(6, permanent);
        Assert.Equal(1, timeOut);
    }
}
