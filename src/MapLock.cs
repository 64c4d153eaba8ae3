/*
 * Keeps a lock icon over BindTransform on each frame by converting its world position to a UI
 * position, and enables the animator when PlayUnLock runs as a coroutine.
 */
using System.Collections;
using Destiny.Framework;
using UnityEngine;

public class MapLock : MonoBehaviour {
    private Animator animator;

    private UIPanel panel;

    public Transform BindTransform;

    private Transform _MyTransform;

    void Awake() {
        this.animator = this.GetComponentInChildren<Animator>();
        this.panel = this.GetComponent<UIPanel>();
        this._MyTransform = this.transform;
    }

    public IEnumerator PlayUnLock() {
        this.animator.enabled = true;
        yield return null;
    }

    void Update() {
        this._MyTransform.position = MapHelper.GetUIPosFromWoldPos(this.BindTransform.position);
    }
}
