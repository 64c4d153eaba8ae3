using UnityEngine;

public class RendererBecame : MonoBehaviour {

	/// <summary>
	/// This relies on a Renderer on the same object.
	/// </summary>
	void OnBecameVisible(){
		NGUITools.SetActive(this.gameObject,true);
	}

	void OnBecameInvisible(){
		NGUITools.SetActive(this.gameObject,false);
	}
}
