/*
 * Shows the current game notices in a label one at a time, switching every five seconds. It hides
 * itself when there are no notices. Show and Hide change its visibility, either at once or through
 * its TweenAlpha fade.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;
using System;
using XLua;

public class ChatNotice : MonoBehaviour {

    public bool loop = true;
    public bool autoClose;

    public UILabel contentLabel;
    int currentIndex;

    List<GameNotice> notices;

    float changeTime = 5;

	// Use this for initialization
	void Start () {
        this.StartPlay();
	}
	
	// Update is called once per frame
	void Update () {

        // With no notices, the object is deactivated once, and later frames return early.
        if (notices == null || notices.Count == 0) {

            if (!this.gameObject.activeSelf) {
                return;
            }

            UnityHelper.SetGOActive(this, false);
            return;
        }

        changeTime -= Time.deltaTime;
        if (changeTime <= 0) {
            changeTime = 5f;
            currentIndex++;
            // At the end of the list, loop wraps around to the first notice. autoClose returns
            // without changing the label, and otherwise the index steps back so the last notice
            // stays shown. With three notices and loop on, the index goes 2, then 3, then back to
            // 0.
            if (currentIndex >= notices.Count) {
                if (loop) {
                    currentIndex = 0;
                }
                else if (autoClose) {
                    return;
                }
                else {
                    currentIndex--;
                }
            }
            var notice = notices[currentIndex];
            setNotice(notice);
        }
	}

    public void StartPlay() {

        // Reloads the list and restarts from the first notice with a full five-second timer.
        notices = NoticeManager.GetCurrentNoticeList();

        if (notices == null || notices.Count == 0) {

            UnityHelper.SetGOActive(this, false);
            return;
        }

        UnityHelper.SetGOActive(this, true);
        currentIndex = 0;
        changeTime = 5;

        setNotice(notices[0]);
    }

    void setNotice(GameNotice notice) {
        contentLabel.text = notice.Content;
    }

    [ContextMenu("Show")]
    public void Show() {

        notices = NoticeManager.GetCurrentNoticeList();

        if (notices == null || notices.Count == 0) {
            return;
        }

        this.gameObject.SetActive(true);

        //纯&仅显示，播放转场动画时显示alpha有问题

        var color = GetComponent<UIWidget>().color;
        color.a = 1f;
        GetComponent<UIWidget>().color = color;
        GetComponent<TweenAlpha>().enabled = false;
    }

    [ContextMenu("Hide")]
    public void Hide() {

        var tweenAlpha = GetComponent<TweenAlpha>();
        // Restarts the fade from its beginning each time, even if it was already part way through.
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
    }

    public void SetActiveFalse() {
        this.gameObject.SetActive(false);
    }
}
