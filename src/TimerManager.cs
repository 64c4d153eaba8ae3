/*
 * Runs delegates on a schedule by wrapping each Action in a TimerAction and handing it to a
 * TimerControl found in the scene. The TimerControl drives each TimerAction by writing its
 * TimerTick. Each time the tick reaches a multiple of Interval, the delegate may run and the count
 * restarts. InvokeTimes of 0 means no limit, and AddTimeOutDo passes 1 so its delegate runs once.
 */
using UnityEngine;
using System;

public class TimerManager{
    
    // 定时控件关联的Object
    /// <summary>
    /// A object for update timer event
    /// </summary>
    private static TimerControl _timerControl;
    
    
    /// <summary>
    /// Initializes a new instance of the <see cref="TimerManager"/> class.
    /// </summary>
    public TimerManager() {
    
    }
    
    private static TimerControl timerControl {
        get {
            // Looked up lazily and cached. Unity's overloaded null check also treats a destroyed
            // TimerControl as null, so a fresh search runs then. With none in the scene, every Add
            // and Remove method silently does nothing.
            if(_timerControl == null) {
               _timerControl = UnityEngine.Object.FindObjectOfType<TimerControl>();
            }
            return _timerControl;
        }

    }

    #region 每隔一段时间触发
    public static void AddTask(int interval, Action fun) {
        if(timerControl != null) {
            timerControl.AddTask(new TimerAction(interval,fun));
        }
    }
    
    public static void RemoveTask(Action fun) {
        if(timerControl != null) {
            timerControl.RemoveTask(fun);
        }
    }
    #endregion

    #region 每隔一段时间触发-永久
    public static void AddPermanentTask(int interval, Action fun) {
        if(timerControl != null) {
            timerControl.AddPermanentTask(new TimerAction(interval,fun));
        }
    }
    
    public static void RemovePermanentTask(Action fun) {
        if(timerControl != null) {
            timerControl.RemovePermanentTask(fun);
        }
    }
    #endregion


    #region 超时后只执行一次
    public static void AddTimeOutDo(int seconds, Action fun) {
        if(timerControl != null) {
            timerControl.AddTimeOutDo(new TimerAction(seconds,fun,1));
        }
    }
    
    public static void RemoveTimeOutDo(Action fun) {
        if(timerControl != null) {
            timerControl.RemoveTimeOutDo(fun);
        }
    }
    #endregion


}

public class TimerAction {
    
    public string guid; 
    
    // 触发事件的间隔时间
    public int Interval;
    
    /// <summary>
    /// 时间任务，委托函数
    /// </summary>
    public Action TaskFun;
    
    public int InvokeTimes;
    private int _invokeNum;
    
    // 用来计数的关键字段
    private int _timerTick;
    
    /// <summary>
    /// Interval must be nonzero because TimerTick takes the remainder by it. An argInvokeTimes of 0
    /// lets the delegate run any number of times.
    /// </summary>
    public TimerAction(int tick,Action fun, int argInvokeTimes = 0) {
        Interval = tick;
        TaskFun = fun; 
        InvokeTimes = argInvokeTimes;
        guid = System.Guid.NewGuid().ToString();
    }
    
    public int TimerTick{
        get{ return _timerTick;}
        set{ 
            _timerTick = value;

            if(_timerTick % Interval == 0) {
                // Once InvokeNum reaches a nonzero InvokeTimes the delegate is skipped, but the
                // tick still resets and the count keeps rising. Example: with InvokeTimes 1, only
                // the first firing calls TaskFun.
                if(_invokeNum < InvokeTimes || InvokeTimes == 0) 
                    TaskFun.Invoke ();
                 // Resets to 0, so the next firing needs Interval more ticks. Example:
                 // with Interval 3, the first firing is at tick 3, later ones every 3 ticks.
                 _timerTick = 0;
                 _invokeNum += 1;
            }
        }
    }
    
    public int InvokeNum{
        get{return _invokeNum; }
    }


}
