/*
 * Removes a spawned effect once it is finished, either after a set number of physics steps or when
 * its particle system is no longer alive. FixedUpdate counts turn down and, at zero or below,
 * returns the object to a PathologicalGames pool or destroys it. OnEnable resets the count to
 * LastTurn and clears the despawned flag so a pooled object can be reused. The countdown is frozen
 * while a skill plays, except for objects on the HeroSkill layer, and while BattleCache reports
 * EffectLoop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using Destiny.Game;

public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public ParticleSystem ps;

    public int turn;
    public int LastTurn = -1;

    public bool OnlyDeactivate = true;//缓存系统和非缓存系统： 缓存-SetActive(false) ； 非缓存-Destroy(gameobject)
    bool despawned = false;

    bool play = false;
    ParticleSystem[] pss;
    Animator[] anim;

    void Start()
    {
        // Falls back to the first child's ParticleSystem when none is assigned.
        if (ps == null && transform.childCount > 0)
        {
            ps = transform.GetChild(0).GetComponent<ParticleSystem>();
        }
    }

    public void ResetTurn(int t)
    {
        turn = t;
    }

    void OnEnable()
    {
        turn = LastTurn;
        despawned = false;
    }

    void FixedUpdate()
    {
        if (GameControl.Instance != null && GameControl.Instance.SkillControl != null)
        {
            if (GameControl.Instance.SkillControl.IsSkilling && gameObject.layer != Layer.HeroSkill)
            {
                return;
            }
        }

        if (BattleCache.GetInstance().EffectLoop)
        {
            return;
        }

        // With turn at the default -1 nothing happens until the particle system dies; then one
        // decrement takes it to -2 and the effect is removed. After ResetTurn(5) it is removed on
        // the fifth step, when turn reaches 0.
        if (turn > 0 || (ps != null && !ps.IsAlive(false)))
        {
            turn--;
            if (turn <= 0)
            {
                if (OnlyDeactivate)
                {
                    if (despawned) return;
                    // If the pool is missing, despawned stays false, so removal is retried on each
                    // step.
                    if (!PoolManager.Pools.ContainsKey("BattleSpawn")) return;
                    SpawnPool particlesPool = PoolManager.Pools["BattleSpawn"];
                    // Objects whose parent is not the BattleSpawn pool's own object are handed to
                    // the BattleSpawnParent pool instead.
                    if (transform.parent != null && transform.parent.gameObject != particlesPool.gameObject)
                    {
                        particlesPool = PoolManager.Pools["BattleSpawnParent"];
                    }
                    if (particlesPool.IsSpawned(transform))
                        particlesPool.Despawn(transform);
                    else
                        Destroy(this.gameObject);

                    despawned = true;
                }
                else
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.25f);
            if (ps != null && !ps.IsAlive(false))
            {
                if (OnlyDeactivate)
                {
                    if (despawned) break;
                    if (!PoolManager.Pools.ContainsKey("BattleSpawn")) break;
                    SpawnPool particlesPool = PoolManager.Pools["BattleSpawn"];
                    if (transform.parent != null && transform.parent.gameObject != particlesPool.gameObject)
                    {
                        particlesPool = PoolManager.Pools["BattleSpawnParent"];
                    }
                    if (particlesPool.IsSpawned(transform))
                        particlesPool.Despawn(transform);
                    else
                        Destroy(this.gameObject);
                    despawned = true;
                }
                else
                {
                    Destroy(this.gameObject);
                }
                break;
            }
        }
    }
}
