/*
 * Shows a bubble with one of two sprites. Play activates it and runs "In", Hide runs "Out", and
 * the bubble stays visible until OnOutEnd deactivates it.
 */
using UnityEngine;

using Destiny.Core;

public class ZonAudioBubble : MonoBehaviour {
	public UISprite spriteContent;
	public float StayTime = 5f;

	public Vector2 OffsetPos = new Vector2(0, 100f);
	
	private Animator animator;
	private UISpriteAnimation spriteAnimation;

	void Awake() {
		animator = GetComponent<Animator>();
		spriteAnimation = spriteContent.GetComponent<UISpriteAnimation>();
		spriteAnimation.enabled = false;
	}
	public void Play(int type) {
		gameObject.SetActive(true);
		animator.Play("In");
		// Type 1 shows a still sprite and type 2 turns frame animation on. Any other value keeps
		// the previous sprite.
		if (type == 1) {
			spriteAnimation.enabled = false;
			spriteContent.spriteName = "ba_gan";
		} else if (type == 2) {
			spriteAnimation.enabled = true;
			spriteContent.spriteName = "ba_dian1";

		}
	}
	
	public void Hide() {
		animator.Play("Out");
	}
	
	public void SetPos(Vector3 vec) {
		transform.position = vec;

		// OffsetPos is added in local space after the world position is set.
		Vector3 lp = transform.localPosition;
		transform.localPosition = new Vector2(lp.x + OffsetPos.x, lp.y + OffsetPos.y);
	}
	
	public void OnOutEnd() {
		gameObject.SetActive(false);
	}
}
