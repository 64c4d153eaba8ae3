/*
 * Keeps an animator's integer parameter "state" equal to the SpecialCount of a DropItemController,
 * found on this object or else on its parent. The parameter is written only when the count
 * changes.
 */
using UnityEngine;

public class PhaseAnimatorController : MonoBehaviour {
    public Animator AnimatorComponent;

    private int phase;

    private Destiny.Game.DropItemController dropItemController;

    void Start() {
        dropItemController = GetComponent<Destiny.Game.DropItemController>();
        if (dropItemController == null) {
            dropItemController = transform.parent.GetComponent<Destiny.Game.DropItemController>();
        }

        phase = 0;
        AnimatorComponent.SetInteger("state", phase);
    }

    void Update() {
        if (dropItemController.SpecialCount != phase) {
            phase = dropItemController.SpecialCount;
            AnimatorComponent.SetInteger("state", phase);
        }
    }
}
