/*
 * Shows an item's phase through animator parameters and per-phase effect objects. SetPhase and
 * NextPhase only store a requested phase, clamped to MaxPhase. Trigger applies the request when it
 * differs from the shown phase: it sets the crossfade flag, then the phase integer, then refreshes
 * the effects. SetPhase applies at once and marks the change as a cut. NextPhase marks it as a
 * crossfade, and the next Update applies it.
 */
using UnityEngine;

public class PhaseItemController : MonoBehaviour {
    private const string animatorPara = "phase";
    private const string animatorPara2 = "useCross";

    public Animator animator;

    public GameObject[] effectStateEffect;
    public GameObject[] effectStateEffect1;
    public bool noAnimator;
    public bool noEffect;
    public int MaxPhase;

    private Destiny.Game.DropItemController dropItemController;
    private bool useCross;

    private int phase;
    private int setPhase;

    void Start() {
        dropItemController = GetComponent<Destiny.Game.DropItemController>();
        if (dropItemController == null) {
            dropItemController = transform.parent.GetComponent<Destiny.Game.DropItemController>();
        }

        phase = 0;
        ShowEffect();
        useCross = false;
    }

    /// <summary>
    /// 根据phase显示隐藏当前需要显示的effect
    /// </summary>
    private void ShowEffect() {
        if (noEffect) {
            return;
        }

        // In each array, only the element at the current phase index stays active. Null slots are
        // skipped, and a phase beyond an array's length hides every element.
        int length = effectStateEffect.Length;
        for (int i = 0; i < length; i++) {
            if (effectStateEffect[i] == null) {
                continue;
            }

            if (i == phase) {
                effectStateEffect[i].SetActive(true);
            }
            else {
                effectStateEffect[i].SetActive(false);
            }
        }

        length = effectStateEffect1.Length;
        for (int i = 0; i < length; i++) {
            if (effectStateEffect1[i] == null) {
                continue;
            }

            if (i == phase) {
                effectStateEffect1[i].SetActive(true);
            }
            else {
                effectStateEffect1[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 强制重置阶段
    /// </summary>
    /// <param name="p"></param>
    public void SetPhase(int p) {
        useCross = false;
        setPhase = p;
        // Only the upper bound is clamped; a negative value is stored as given.
        if (setPhase > MaxPhase) {
            setPhase = MaxPhase;
        }
        Trigger();
    }

    /// <summary>
    /// 转到下一个阶段，下一个阶段用转场动画
    /// </summary>
    /// <returns></returns>
    public int NextPhase() {
        useCross = true;
        setPhase++;
        // At MaxPhase the request stays the same, so Trigger has nothing to apply. For example,
        // with MaxPhase 2 and a request of 2, the call returns 2 again.
        if (setPhase > MaxPhase) {
            setPhase = MaxPhase;
        }
        return setPhase;
    }

    void Update() {
        Trigger();
    }


    private void Trigger() {
        if (setPhase != phase) {
            phase = setPhase;

            //触发动画
            if (!noAnimator) {
                animator.SetBool(animatorPara2, useCross);
                animator.SetInteger(animatorPara, phase);
            }

            //根据phase显示隐藏当前需要显示的effect
            ShowEffect();
        }
    }
}
