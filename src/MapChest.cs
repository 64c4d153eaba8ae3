/*
 * Runs a chest's show, open and hide cycle with two animators: the root plays In and Out, and
 * chestAnimator plays Idle and Open. A click opens the chest, and after animationDuration it plays
 * Out.
 */
using UnityEngine;
using System.Collections;

public class MapChest : MonoBehaviour {
    public Animator chestAnimator;
    public GameObject openEffect;
    public GameObject idleEffect;
    public System.Action OnClick;

    private Animator animator;

    public float animationDuration = 1.2f;

    void Awake() {
        animator = GetComponent<Animator>();
    }    

    public void Display(bool isDisplay) {
        if (isDisplay) {
            animator.Play("In");
            chestAnimator.Play("Idle");
            idleEffect.SetActive(true);
        } else {
            animator.Play("Out");            
            idleEffect.SetActive(false);
            openEffect.SetActive(false);
        }
    }

    void OnMouseDown() {
        // Clicks over NGUI widgets don't open the chest.
        if (UICamera.isOverUI) {
            return;
        }

        if (OnClick != null) {
            OnClick();
        }

        // ZoneOperator stays disabled during the open animation, and Hide turns it back on after
        // animationDuration.
        ZoneOperator.isEnable = false;
        chestAnimator.Play("Open");        
        
        idleEffect.SetActive(false);
        openEffect.SetActive(true);
        StartCoroutine(Hide());
    }

    private IEnumerator Hide() {
        yield return new WaitForSeconds(animationDuration);
        Display(false);
        ZoneOperator.isEnable = true;
    }

    public void OnOutEnd() {
        gameObject.SetActive(false);
    }
}
