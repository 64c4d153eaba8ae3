/*
 * Runs a start action with three string parameters, then polls a check every 0.1 s until it
 * returns true, at which point it destroys its own object and sends a NoviceEvent. SetData must be
 * called before Start runs the action; the object survives scene loads and stays in
 * NoviceManager's object list while it exists.
 */
using UnityEngine;
using System;

public class NoviceDoSomeThingAndWait : MonoBehaviour
{
    public void SetData(string para1, string para2, string para3, Action<string, string, string> starttodo, Func<string, string, string, bool> checktodo)
    {
        _Param1 = para1;
        _Param2 = para2;
        _Param3 = para3;
        _StartTodo = starttodo;
        _CheckTodo = checktodo;
    }

    private float _LastCheckTime = 0f;
    private float _CheckDelay = 0.1f;
    private float _RestartDelay = 5f;

    private Action<string, string, string> _StartTodo;
    private Func<string, string, string, bool> _CheckTodo;
    private string _Param1;
    private string _Param2;
    private string _Param3;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        _StartTodo(_Param1, _Param2, _Param3);
    }

    void Awake()
    {
        NoviceManager.Controller.NoviceObjectList.Add(gameObject);
    }

    void OnDestroy()
    {
        if (NoviceManager.Controller != null && NoviceManager.Controller.NoviceObjectList.Contains(gameObject))
        {
            NoviceManager.Controller.NoviceObjectList.Remove(gameObject);
        }
    }

    void LateUpdate()
    {
        _LastCheckTime += Time.deltaTime;
        // Counted every frame but acted on only at check time: the action runs again after about 5
        // s, then every 15 s while the check stays false.
        _RestartDelay -= Time.deltaTime;
        if (_LastCheckTime > _CheckDelay)
        {
            _LastCheckTime = 0;
            if (_RestartDelay < 0)
            {
                _RestartDelay = 15f;
                _StartTodo(_Param1, _Param2, _Param3);
            }
            if (_CheckTodo(_Param1, _Param2, _Param3))
            {
                Destroy(gameObject);
                GameEvent _ge = new GameEvent();
                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, _ge);
            }
        }
    }
}
