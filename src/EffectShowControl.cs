/*
 * Waits, checking every half second, until BattleCache's SpecialRuleCount reaches
 * spectialRuleCount. It then activates each object in effects in order, waiting interval seconds
 * before each one, the first included.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;

public class EffectShowControl : MonoBehaviour
{
    public GameObject[] effects;
    public int spectialRuleCount;
    public float interval;

	void Start () 
    {
        StartCoroutine(Do());
	}

    IEnumerator Do()
    {
        while (spectialRuleCount > BattleCache.GetInstance().SpecialRuleCount)
        {
            yield return new WaitForSeconds(0.5f);
        }
        int len = effects.Length;
        for (int i = 0; i < len; i++)
        {
            yield return new WaitForSeconds(interval);
            effects[i].SetActive(true);
        }
    }
}
