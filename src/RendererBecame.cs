/*
 * Shows the direct children while this renderer is visible to any camera and hides them when it is
 * not.
 */
using UnityEngine;

public class RendererBecame : MonoBehaviour {

	void OnBecameVisible(){
		foreach (Transform child in transform) NGUITools.SetActive(child.gameObject,true);
	}

	void OnBecameInvisible(){
		foreach (Transform child in transform) NGUITools.SetActive(child.gameObject,false);
	}
}
