/*
 * A component with empty Awake and Start that holds no state.
 */
using UnityEngine;

public class MapEventUnit : MonoBehaviour {
    void Awake() {

    }

    void Start() {

    }
}
