/*
 * Plays an effect in three phases, begin, loop and end, one turn per physics step. When the end
 * phase finishes, it hands the object back to the BattleSpawn pool. The phases overlap: begin
 * keeps playing halfway into the loop, and loop keeps playing a third of the way into the end.
 * With LoopTill set, only begin and loop are used and the loop never ends from here.
 */
using UnityEngine;
using PathologicalGames;

//Effect分为开始，循环，结束三个阶段
public class EffectBeginLoopEndControl : MonoBehaviour
{
    //持续时间
    public int LoopTurn;
    public int BeginTurn;
    public int EndTurn;
    //开始结束期间也要继续播放
    public bool LoopTill = false;
    public ParticleSystem BeginEffect;
    public ParticleSystem LoopEffect;
    public ParticleSystem EndEffect;

    private GameObject BeginGo;
    private GameObject LoopGo;
    private GameObject EndGo;

    private int curBeginTurn;
    private int curLoopTurn;
    private int curEndTurn;

    private int halfLoopTrun;//剩的时间开始结束
    private int halfEndTurn;

    int state;

    private bool isDestorying = false;

    void Awake()
    {
        Reset();
    }

    void Start()
    {
        BeginGo = BeginEffect.gameObject;
        LoopGo = LoopEffect.gameObject;
        BeginGo.SetActive(false);
        LoopGo.SetActive(false);
        BeginEffect.Stop();
        LoopEffect.Stop();
        if (!LoopTill)
        {
            // LoopTurn is given as the total length and reduced to what remains for the loop.
            // Example: 100, 10 and 30 give a loop of 60, with begin stopping at loop turn 30 and
            // loop stopping at end turn 10. Start runs once per object, so pooled reuse does not
            // subtract again.
            LoopTurn = LoopTurn - BeginTurn - EndTurn;
            halfLoopTrun = LoopTurn / 2;
            halfEndTurn = EndTurn / 3;//结束时maintain时间

            EndGo = EndEffect.gameObject;
            EndGo.SetActive(false);
            EndEffect.Stop();
        }
    }

    void Reset()
    {
        curBeginTurn = curLoopTurn = curEndTurn = 0;
        state = 0;
    }

    void FixedUpdate()
    {
        if (isDestorying)
        {
            return;
        }

        switch (state)
        {
            case 0:
                if (curBeginTurn == 0)
                {
                    BeginGo.SetActive(true);
                    BeginEffect.Play();
                }
                curBeginTurn++;
                if (curBeginTurn >= BeginTurn)
                {
                    LoopGo.SetActive(true);
                    LoopEffect.Play();
                    state = 1;
                    // In LoopTill mode begin stops here, since the loop phase returns early and
                    // never reaches the halfway check.
                    if (LoopTill)
                    {
                        BeginGo.SetActive(false);
                        BeginEffect.Stop();
                    }
                }
                break;

            case 1:
                if (LoopTill) return;
                curLoopTurn++;
                if (curLoopTurn >= halfLoopTrun)
                {
                    BeginGo.SetActive(false);
                    BeginEffect.Stop();
                }
                if (curLoopTurn >= LoopTurn)
                {
                    EndGo.SetActive(true);
                    EndEffect.Play();
                    state = 2;
                }
                break;

            case 2:
                curEndTurn++;
                if (curEndTurn >= halfEndTurn)
                {
                    LoopGo.SetActive(false);
                    LoopEffect.Stop();
                }
                if (curEndTurn >= EndTurn)
                {
                    EndGo.SetActive(false);
                    EndEffect.Stop();
                    var pool = PoolManager.Pools["BattleSpawn"];
                    pool.Despawn(transform);
                    // Counters and state return to zero so the next spawn starts from the begin
                    // phase.
                    Reset();
                }
                break;
        }
    }
}
