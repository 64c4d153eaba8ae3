/*
 * Marks a fog area that is removed once quest UnlockCampaign is rewarded, and lets callers switch
 * all of its child box colliders on or off.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;

public class MapFog : MonoBehaviour {
    public int UnlockCampaign;
    public MoveRect MaxRect;
    public MoveRect MinRect;
    
    private bool isHide = false;

	private List<BoxCollider> listColliders;

	void Awake() {
        // Activating the object first lets GetComponentsInChildren, which skips inactive objects
        // by default, collect every child collider.
        NGUITools.SetActive(gameObject, true);
		listColliders = new List<BoxCollider> (GetComponentsInChildren<BoxCollider> ());
	}

    void Start() {
        if (QuestHelper.HasRewardedQuest(UnlockCampaign)) {
            NGUITools.SetActive(gameObject, false);
        }
    }

    public void HideFog() {
        if (isHide) return;
        NGUITools.SetActive(gameObject, false);
    }

	public void EnableFogCollider(bool enable) {
		for (int i = 0, size =listColliders.Count; i < size; ++i) {
			BoxCollider col = listColliders [i];
			col.enabled = enable;
		}
	}
}
