/*
 * Shows a speaker's name and line in a bubble that animates in and out. It sizes its background by
 * text length and picks a side by screen position.
 */
using UnityEngine;

using Destiny.Core;

public class ZoneTalkBubble : MonoBehaviour {
	public UILabel TalkingTxt;
	public UIWidget bg;

	public GameObject leftJiaobiao;
	public GameObject rightJiaobiao;

	public float StayTime = 5f;

	public Vector2 OffsetPos = new Vector2(-50f, 100f);
	
	private Animator animator;
	private TextShowComponent showText;

	void Awake() {
		animator = GetComponent<Animator>();
		showText = GetComponent<TextShowComponent>();
	}
	public void SetText(string name,string text) {
		gameObject.SetActive(true);
		animator.Play("In");

		// Name and text are wrapped in NGUI colour tags, each closed by [-].
		string str = "[00ff00]" + name + ":[-]";
		str += "[9f5b1e]" + text + "[-]";

		// Height grows by 30 per started block of eight characters. For example, a 3-character
		// name and 10-character text give ceil(13/8)=2, so the height is 80.
		int c = Mathf.CeilToInt((name.Length + text.Length) / 8f) * 30;
		bg.height = 20 + c;

		showText.SetText(str, TalkingTxt, false, true, 0);
	}
	
	public void Hide() {
		animator.Play("Out");
	}
	
	public void SetPos(Vector3 vec) {
		transform.position = vec;

		Vector3 lp = transform.localPosition;
		transform.localPosition = new Vector2(lp.x + OffsetPos.x, lp.y + OffsetPos.y);
		
		// Example: a local x of -200 gives -440, which is below -375, so the background extends
		// from a left pivot and leftJiaobiao is shown.
		if (transform.localPosition.x - 240 < -375) {
			bg.pivot = UIWidget.Pivot.Left;
			bg.transform.localPosition = Vector2.zero;
			leftJiaobiao.SetActive(true);
			rightJiaobiao.SetActive(false);
		} else {
			bg.pivot = UIWidget.Pivot.Right;
			bg.transform.localPosition = Vector2.zero;
			leftJiaobiao.SetActive(false);
			rightJiaobiao.SetActive(true);
		}
	}
	
	public void OnOutEnd() {
		gameObject.SetActive(false);
	}
}
