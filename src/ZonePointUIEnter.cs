/*
 * Labels a town or chapter entrance that follows a world anchor each frame. Near and Far play "In"
 * or "Out" once per change and open or close the click collider, and clicks report TownID.
 * SetActive(false) hides the entrance, and Near and Far do nothing while it is inactive.
 */
using System;

using UnityEngine;

using Destiny.Core;

using Destiny.Game;

using Destiny.Framework;
public class ZonePointUIEnter : MonoBehaviour, IDataFill {
	public int TownID;
	public UILabel TownName;

	public Animator Animator;

	public System.Action<int> OnEnterClick;

	public Transform BindTransform;

	public Transform Arrow;
	public Transform NoEnter;

	public BoxCollider ClickCollider;
	
	void Awake() {
		UIEventListener.Get(ClickCollider.gameObject).onClick = onEnterClick;
		// The entrance starts active but cannot be clicked until Near enables the collider.
		SetActive(true);
		ClickCollider.enabled = false;
	}

	void Start() {
		
	}
	
	void Update() {
		if (BindTransform == null) return;
		transform.position = MapHelper.GetUIPosFromWoldPos(BindTransform.position);
	}
	
	public void SetData(object obj) {
		TownSource cs = (TownSource)obj;
		TownID = cs.TownID;
		TownName.text = cs.Name;
	}

	public void SetChapterID(int id) {
		// The chapter ID is stored in TownID, so clicks then report the chapter ID.
		TownID = id;
		TownName.text = SourceCache<ChapterSource>.GetSource(id).Name;
	}

	public void SetActive(bool b) {
		isActive = b;
		// Disabling the Animator here freezes any running "In" or "Out" until Near or Far turns it
		// back on.
		Animator.enabled = false;
		Arrow.gameObject.SetActive(b);
		NoEnter.gameObject.SetActive(!b);
		this.gameObject.SetActive(b);
	}

	private bool isNear = false;


	private bool isActive = true;


	public void Near() {
		if (!isActive) return;
		if(isNear) return;
		Animator.enabled = true;
		Animator.Play("In");
		isNear = true;
		ClickCollider.enabled = true;
	}
	
	public void Far() {
		if (!isActive) return;
		if(!isNear) return;
		Animator.enabled = true;
		Animator.Play("Out");
		isNear = false;
		ClickCollider.enabled = false;
	}
	
	private void onEnterClick(GameObject go) {
		if(OnEnterClick!=null) OnEnterClick(TownID);
	}
}
