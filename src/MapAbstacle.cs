/*
 * Turns its mesh off at Start so the object acts only as an invisible box-collider obstacle, whose
 * collision HideCollider can switch off and on.
 */
using UnityEngine;

public class MapAbstacle : MonoBehaviour {
    public bool IsRoof;
    private MeshRenderer _render;

    private BoxCollider _collider;

    void Awake() {
        _render = GetComponent<MeshRenderer>();
        _collider = GetComponent<BoxCollider>();
    }

    void Start() {
        _render.enabled = false;
    }

    public void HideCollider(bool isHide) {
        _collider.enabled = !isHide;
    }
}
