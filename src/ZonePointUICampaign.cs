/*
 * Labels a campaign point on the map. SetData picks the icon and name, Update keeps the label over
 * a world anchor, and the enter and leave calls scrub the "In" animation forward or back. Clicks
 * report CampaignID.
 */
using System;

using UnityEngine;

using Destiny.Core;

using Destiny.Game;

public class ZonePointUICampaign : MonoBehaviour, IDataFill {
	public int CampaignID;
	public UILabel QuestName;
	public UISprite Icon;

	public Animator Animator;
	public GameObject EffectObj;

	public System.Action<int> OnEnterClick;

	public Transform BindTransform;

	public bool IsMainMission;
	
	private bool _IsGamerNear;

	private Transform _MyTransform;

	void Awake() {
		UIEventListener.Get(gameObject).onClick = onEnterClick;
		_MyTransform = transform;
		// Any assigned BindTransform is replaced by a new empty object. Moving that object in the
		// world moves the label.
		BindTransform = new GameObject("QuestPosition").transform;
		// Speed 0 keeps the Animator from advancing on its own, so Update sets its time by hand.
		Animator.speed = 0;
	}

	private float _PlayTime = 0f;
	private float _Speed = 2f;

	public void Update() {
		_MyTransform.position = MapHelper.GetUIPosFromWoldPos(BindTransform.position);
		// With _Speed 2, _PlayTime climbs from 0 past 1 in about half a second while near and
		// falls back below 0 when away. Play at that normalized time plus Update(0) applies the
		// pose at once.
		if (_IsGamerNear && _PlayTime <= 1) {
			_PlayTime += Time.deltaTime * _Speed;
			Animator.Play("In",0,_PlayTime);
			Animator.Update (0);
		} else if (!_IsGamerNear && _PlayTime >= 0) {
			_PlayTime -= Time.deltaTime * _Speed;
			Animator.Play("In",0,_PlayTime);
			Animator.Update (0);
		}
	}
	
	public void SetData(object obj) {
		CampaignSource cs = (CampaignSource)obj;
		IsMainMission = CampaignHelper.IsCampaignMainMission(cs);
		if(IsMainMission) Icon.spriteName = "icon_1";
		else Icon.spriteName = "icon_2";
		CampaignID = cs.CampaignID;
		QuestName.text = cs.Name;
	}
	
	private void onEnterClick(GameObject go) {
		if(OnEnterClick!=null) OnEnterClick(CampaignID);
	}

	public void OnEnterArea() {
		if (!_IsGamerNear) {
			_IsGamerNear = true;
		}
	}
	
	public void OnLeaveArea() {
		if (_IsGamerNear) {
			_IsGamerNear = false;
		}
	}

}
