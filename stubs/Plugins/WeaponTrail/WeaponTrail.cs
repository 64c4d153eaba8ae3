// Stand-in for the weapon trail asset (WeaponTrail) that src/Trail.cs drives: it draws nothing, and keeps the
// trail's length in seconds (time) as SetTime, StartTrail and ClearTrail set it.
using UnityEngine;

public class WeaponTrail : MonoBehaviour
{
    /// <summary>How long the trail lasts; 0 when there is none.</summary>
    public float time;

    public void SetTime(float trailTime, float timeToTweenTo, float tweenSpeed)
    {
        time = trailTime;
    }

    public void StartTrail(float timeToTweenTo, float fadeInTime)
    {
        time = timeToTweenTo;
    }

    public void ClearTrail()
    {
        time = 0f;
    }

    public void Itterate(float itterateTime)
    {
    }

    public void UpdateTrail(float currentTime, float deltaTime)
    {
    }
}
