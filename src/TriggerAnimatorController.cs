/*
 * Plays the enter animation trigger when a unit on the safe, monster or NPC layer stays inside
 * this trigger. It plays the exit trigger once no such contact has been reported for half a
 * second, and isOpen pairs each enter with exactly one exit.
 */
using UnityEngine;

public class TriggerAnimatorController : MonoBehaviour
{
    public Animator AnimatorComponent;

    public string TriggerEnterAnimName;
    public string TriggerExitAnimName;

    private bool trigger;
    /// <summary>
    /// 距离上次接收到trigger开始直接的时间
    /// </summary>
    private float curTime;
    /// <summary>
    /// 停留等待的时间
    /// </summary>
    private float waitTime;
    private bool isOpen;    // 防止run start stop start run 不正常问题

    void Start()
    {
        isOpen = false;
        trigger = false;
        curTime = 0;
        waitTime = 0.5f;
    }

    void OnTriggerStay(Collider collider)
    {
        //进入,安全,怪物,NPC层
        if (collider.gameObject.layer == Layer.NoMonster
            || collider.gameObject.layer == Layer.Monster
            || collider.gameObject.layer == Layer.NPC
            )
        {
            trigger = true;
            curTime = 0;
        }
    }

    void Update()
    {
        if (trigger)
        {
            if (!isOpen)
            {
                AnimatorComponent.SetTrigger(TriggerEnterAnimName);
                isOpen = true;
            }
        }

        // Time advances by a fixed 0.03333 per frame rather than by measured time. With waitTime
        // 0.5, the exit fires on the sixteenth frame without contact.
        curTime += 0.03333f;

        if (curTime >= waitTime)
        {
            if (isOpen)
            {
                trigger = false;
                AnimatorComponent.SetTrigger(TriggerExitAnimName);
                isOpen = false;
            }
        }
    }
}
