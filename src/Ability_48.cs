/*
 * Spawns the effect named EffectName at eight marker offsets in turn. Start launches one coroutine
 * that waits delay seconds, creates the first effect, then creates each following one after
 * another interval seconds. With the defaults the effects appear at 2.5, 2.7 and so on up to 3.9
 * seconds. All eight Trans fields must be assigned, and the sequence runs once per Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;

public class Ability_48 : MonoBehaviour
{
    public string EffectName;
    public Transform Trans1;
    public Transform Trans2;
    public Transform Trans3;
    public Transform Trans4;
    public Transform Trans5;
    public Transform Trans6;
    public Transform Trans7;
    public Transform Trans8;
    public float delay = 2.5f;
    /// <summary>
    /// Gap between consecutive spawns. Eight effects take seven gaps, so the last one lands at
    /// delay + 7 * interval.
    /// </summary>
    public float interval = 0.2f;

    void Start()
    {
        StartCoroutine(DelayTodo());
    }

    IEnumerator DelayTodo()
    {
        yield return new WaitForSeconds(delay);
        // The marker's localPosition is added to this object's world position as a plain offset,
        // so this object's rotation and scale are not applied to it.
        EffectFactory.CreateEffect(BattleEffectShowType.Effect, transform.position + Trans1.localPosition, EffectName, 0, -1, 1.0f);
        yield return new WaitForSeconds(interval);
        EffectFactory.CreateEffect(BattleEffectShowType.Effect, transform.position + Trans2.localPosition, EffectName, 0, -1, 1.0f);
        yield return new WaitForSeconds(interval);
        EffectFactory.CreateEffect(BattleEffectShowType.Effect, transform.position + Trans3.localPosition, EffectName, 0, -1, 1.0f);
        yield return new WaitForSeconds(interval);
        EffectFactory.CreateEffect(BattleEffectShowType.Effect, transform.position + Trans4.localPosition, EffectName, 0, -1, 1.0f);
        yield return new WaitForSeconds(interval);
        EffectFactory.CreateEffect(BattleEffectShowType.Effect, transform.position + Trans5.localPosition, EffectName, 0, -1, 1.0f);
        yield return new WaitForSeconds(interval);
        EffectFactory.CreateEffect(BattleEffectShowType.Effect, transform.position + Trans6.localPosition, EffectName, 0, -1, 1.0f);
        yield return new WaitForSeconds(interval);
        EffectFactory.CreateEffect(BattleEffectShowType.Effect, transform.position + Trans7.localPosition, EffectName, 0, -1, 1.0f);
        yield return new WaitForSeconds(interval);
        EffectFactory.CreateEffect(BattleEffectShowType.Effect, transform.position + Trans8.localPosition, EffectName, 0, -1, 1.0f);
    }
}
