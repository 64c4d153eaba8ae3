/*
 * Plays a marker animation at a given world position; scale one shows the marker, and EffectEnd
 * hides it by scaling to zero.
 */
using UnityEngine;

public class MapInputPosition : MonoBehaviour {
    public Animator animator;

    void Awake() {
        animator = GetComponent<Animator>();
    }    

    public void Play(Vector3 pos) {
        transform.position = pos;
        transform.localScale = Vector3.one;
        animator.Play("Run");
    }

    public void EffectEnd() {
        transform.localScale = Vector3.zero;
    }
}
