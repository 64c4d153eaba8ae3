/*
 * Counts clicks on ClickGO: the first plays Open, the second plays Out and continues the BattleUI,
 * and later clicks only raise the counter.
 */
using UnityEngine;

public class NoviceMail : MonoBehaviour
{
	public GameObject ClickGO;
	public Animator Animator;
	int step = 0;

	void Start ()
	{
		UIEventListener.Get (ClickGO).onClick = OnGOClick;
	}

	void Update ()
	{
	}

	void OnGOClick (GameObject go)
	{
        switch (step) {
		case 0:
			Animator.Play ("Open");
			break;
		case 1:
			Animator.Play ("Out");
			UIContainer.Instance.UIRoot.GetComponent<BattleUI> ().OnClickContinue ();
			break;
		}
		step++;
	}
}
