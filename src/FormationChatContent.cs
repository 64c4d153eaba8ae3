/*
 * An EffectAnimator subclass that adds only an empty Start.
 */
using UnityEngine;

public class FormationChatContent : EffectAnimator {

	void Start () {
	
	}

}
