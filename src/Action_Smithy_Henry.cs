/*
 * Cycles a smithy NPC between standing and sitting. It replaces the base Update, so no paths are
 * walked. The int status field is a small state machine: 0 standing idle, 2 sitting down, 1
 * seated, 3 standing up, and -1 before Start. Every 300th frame, a stable state may roll to the
 * next transition. Coroutines wait out each animation clip before moving on. Only states 0 and 1
 * can roll, so a transition in progress is never interrupted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Destiny.Framework;

public class Action_Smithy_Henry : RoomNPCAction
{
    public Transform reverseIdleTarget;
    /// <summary>
    /// Chance per roll of sitting down when standing; standing up uses 1 - Rate. With 0.4,
    /// HasChance gets 4000 when standing and 6000 when seated.
    /// </summary>
    public float Rate = 0.4f;
    int status = -1;
    protected override void Awake()
    {
        base.Awake();

        Vector3 idlePos = IdleTargetPoint.localPosition;
    }
    protected override void Start()
    {
        base.Start();
        Idle();
    }


    protected override void Update()
    {
        if (Time.frameCount % 300 == 0)
        {
            if (status != 0 && status != 1)
            {
                return;
            }

            float rate = status == 0 ? Rate : 1 - Rate;
            bool hasChance = MathHelper.HasChance((int)(rate * 10000));
            if (hasChance)
            {
                StartAction();
            }
        }
    }

    void StartAction()
    {
        if (status == 0)
        {
            SitDown();
        }
        else if (status == 1) {
            Standup();
        }
    }

    void Idle()
    {
        status = 0;
        unit.PlayIdle();
        DirectionTarget(IdleTargetPoint.position);
    }

    void SitDown()
    {
        status = 2;
        // Plays the sit-down clip while turning toward reverseIdleTarget.
        unit.PlayAction("Plot01");
        DirectionTarget(reverseIdleTarget.position);
        StartCoroutine(yieldToSit());
    }

    IEnumerator yieldToSit()
    {
        // Reads the length of the clip just started, so each wait matches its animation.
        float length = AnimatorHelper.GetAnimationClipTime(unit.unitAnimator.animator, unit.StateName);
        yield return new WaitForSeconds(length);
        unit.PlayAction("Plot02");
        length = AnimatorHelper.GetAnimationClipTime(unit.unitAnimator.animator, unit.StateName);
        yield return new WaitForSeconds(length);
        // Only after both clips finish does the seated state become eligible to stand.
        status = 1;
    }

    void Standup()
    {
        status = 3;
        unit.PlayAction("Plot03");
        DirectionTarget(IdleTargetPoint.position);
        StartCoroutine(yieldToStand());
    }

    IEnumerator yieldToStand()
    {
        float length = AnimatorHelper.GetAnimationClipTime(unit.unitAnimator.animator, unit.StateName);
        // The extra 0.05 seconds lets the stand-up clip finish before idle is played.
        yield return new WaitForSeconds(length + 0.05f);
        Idle();
    }
}
