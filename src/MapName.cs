/*
 * PlaySpecial hides both side items and plays the MapName2 state on the attached Animator.
 */
using UnityEngine;

public class MapName : MonoBehaviour
{
	public UILabel LableFirst;
	public UILabel LableLast;
	public UILabel LableBottom;
	public UILabel txtGuildName;
	public GameObject LeftItem;
	public GameObject RightItem;

	public void PlaySpecial()
	{
		LeftItem.SetActive(false);
		RightItem.SetActive(false);
		GetComponent<Animator>().Play("MapName2");
	}
}
