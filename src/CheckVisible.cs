/*
 * Mirrors Unity's visibility callbacks in the public Visible flag, which is true while any camera
 * renders this object.
 */
using UnityEngine;

public class CheckVisible : MonoBehaviour {
	
	public bool Visible= false;

    private void OnBecameVisible()
    {
        this.Visible = true;
    }

    private void OnBecameInvisible()
    {
        this.Visible = false;
    }

}
