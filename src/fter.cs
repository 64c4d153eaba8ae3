using UnityEngine;

/// <summary>
/// Times the set-up of a scene: Reset starts the clock, Start logs the time taken.
/// </summary>
public static class fter
{
    static float _StartTime;

    public static void Reset(bool restart)
    {
        if (restart)
        {
            _StartTime = Time.realtimeSinceStartup;
        }
    }

    public static void Start(MonoBehaviour owner)
    {
        Debug.Log(owner.name + " set up in " + (Time.realtimeSinceStartup - _StartTime) + " s");
    }
}
