/*
 * Shows a list of notices one at a time in a popup. Prepare takes the list from its first argument
 * and shows index 0, and renewData fills the title, image, optional time range, go-to button and
 * daily-ignore toggle for a given index. The arrows step through the list, stopping at either end.
 * Close and the background click advance to the next notice until the last index has been shown,
 * and only then close the window. The ignore choice is written and read under one key built from
 * notice ID, gamer ID and today's date. The root background is hidden while this window is enabled
 * and shown again on disable.
 */
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public class NoticeActivityWindow : WindowBase
{
	public UILabel txtNameTitle;

	public UITexture txtureNotice;

	public UILabel txtTime;

	public UIToggle toggleDailyIgnore;

	public UISprite spBlackBG;

	public ButtonBase btnClose;

	public ButtonBase btnGoTo;

	public UIGrid gridBtnOuter;

	public ButtonBase btnLeft;

	public ButtonBase btnRight;

	List<NoticeSource> sourceList = new List<NoticeSource>();

	int curIndex;

	NoticeSource curSource;

	/// <summary>
	/// Set once renewData reaches the last index, by arrow or by close. Nothing here clears it, and
	/// it decides whether close shuts the window or advances.
	/// </summary>
	bool hasShowMaxIndex;

	void Start()
	{
		UIEventListener.Get(spBlackBG.gameObject).onClick = onCloseClick;
		UIEventListener.Get(btnClose.gameObject).onClick = onCloseClick;
		UIEventListener.Get(btnGoTo.gameObject).onClick = onGotoClick;
		UIEventListener.Get(btnLeft.gameObject).onClick = onLeftClick;
		UIEventListener.Get(btnRight.gameObject).onClick = onRightClick;
		UIEventListener.Get(toggleDailyIgnore.gameObject).onClick = onToggleClick;
		UIEventListener.Get(txtureNotice.gameObject).onPress = onImagePress;
		if (WindowManager.WinRoot != null)
		{
			WindowManager.WinRoot.HideBG(true);
		}
	}

	private void OnEnable()
	{
		if (IsOpened && WindowManager.WinRoot != null)
		{
			WindowManager.WinRoot.HideBG(true);
		}
	}

	void OnDisable()
	{
		if (WindowManager.WinRoot != null)
		{
			WindowManager.WinRoot.HideBG(false);
		}
	}

	public override IEnumerator Prepare(params object[] vars)
	{
		// With no arguments the list is empty and the arrows stay hidden.
		sourceList = vars.Length > 0 ? (List<NoticeSource>)CollectionHelper.Get<object>(vars, 0) : new List<NoticeSource>();
		renewData(0);
		UnityHelper.SetGOActive(btnLeft, sourceList.Count > 1);
		UnityHelper.SetGOActive(btnRight, sourceList.Count > 1);
		return base.Prepare(vars);
	}



	void renewData(int index)
	{
		curIndex = index;
		// On an empty list Count - 1 is -1, so renewData(0) does not set the flag. The first close
		// then clamps to -1, which does set it, and the second close shuts the window.
		if (index == (sourceList.Count - 1))
		{
			hasShowMaxIndex = true;
		}
		NoticeSource data = CollectionHelper.Get(sourceList, index);
		// Kept for the toggle, go-to and tooltip handlers, which all act on the notice currently
		// shown.
		curSource = data;

		if (data != null)
		{
			txtNameTitle.text = data.Name;

			Texture2D icon = TextureLoadManager.GetTexture("UI/Texture/NoticeImg/" + data.ImgPath, false);
			txtureNotice.mainTexture = icon;

			// The go-to button appears only if some redirection has a type other than None;
			// onGotoClick follows the first such entry.
			bool hasGoToBtn = CollectionHelper.Has(data.RedirectionList, r => r.Type != RedirectionType.None);//是否有传送门
			UnityHelper.SetGOActive(btnGoTo, hasGoToBtn);
			// Button visibility just changed, so the grid is laid out again.
			gridBtnOuter.Reposition();

			// The time row appears only when both ends are set; DateTime.MinValue marks a missing
			// bound.
			bool hasTime = data.StartTime != DateTime.MinValue && data.EndTime != DateTime.MinValue;
			UnityHelper.SetGOActive(txtTime, hasTime);
			if (hasTime)
			{
				txtTime.text = string.Format("{0} ~ {1}"
					, data.StartTime.ToDisplay("yyyy-MM-dd HH:mm"), data.EndTime.ToDisplay("yyyy-MM-dd HH:mm"));
			}
			// The key looks like NoticeID&GamerID&yyyy-MM-dd, so the choice holds only for this
			// player on today's date.
			var ignoreValue = LocalStorage.Load<int>(LocalStorageType.NoticeImage_Ignore, data.NoticeID + "&" + LocalCache.Gamer.GamerID + "&" +
			   TimeHelper.Now.ToDisplay("yyyy-MM-dd"));
			toggleDailyIgnore.value = (int)ignoreValue == (int)DailyIgnore.Yes;
		}
	}
	public override void Initialize(params object[] vars)
    {
        base.Initialize(vars);
		gridBtnOuter.Reposition();
    }

    void onToggleClick(GameObject go)
	{
		// The toggle state is stored as an int under the same key renewData reads and compares
		// with DailyIgnore.Yes.
		int ignoreType = toggleDailyIgnore.value.ToInt();
		if (curSource != null)
		{
            LocalStorage.Save<int>(LocalStorageType.NoticeImage_Ignore, ignoreType, curSource.NoticeID + "&" + LocalCache.Gamer.GamerID + "&" +
                TimeHelper.Now.ToDisplay("yyyy-MM-dd"));
        }
	}

	void onCloseClick(GameObject go)
	{
		if (hasShowMaxIndex)
		{
			WindowManager.CloseWindow(windowType, true, true, true);
		}
		else
		{
			// With three notices, close moves 0 to 1, then 1 to 2 and sets the flag, and the next
			// close shuts the window.
			int nextIndex = curIndex + 1;
			if (nextIndex >= sourceList.Count)
			{
				nextIndex = sourceList.Count - 1;
			}
			renewData(nextIndex);
		}
	}

	void onGotoClick(GameObject go)
	{
		if (curSource == null)
		{
			return;
		}
		Redirection redirection = curSource.RedirectionList.FirstOrDefault(r => r.Type != RedirectionType.None);

		if (redirection != null)
		{
			QuestUIHelper.QuestDirection(redirection);
		}
	}

	void onLeftClick(GameObject go)
	{
		// Clamped at 0, so on the first notice the left arrow redraws the same notice.
		int nextIndex = curIndex - 1;
		if (nextIndex < 0)
		{
			nextIndex = 0;
		}
		renewData(nextIndex);
	}

	void onRightClick(GameObject go)
	{
		int nextIndex = curIndex + 1;
		if (nextIndex >= sourceList.Count)
		{
			nextIndex = sourceList.Count - 1;
		}
		renewData(nextIndex);
	}

	void onImagePress(GameObject go, bool isTooltip)
	{
		// The bool is the press state: the tip shows while pressed and hides on release. Nothing
		// happens when there is no description.
		if (curSource == null || string.IsNullOrEmpty(curSource.Description))
		{
			return;
		}
		if (isTooltip)
		{
			Tip.Show(curSource.Description, go, TipPosition.Normal, false);
		}
		else
		{
			Tip.Hide();
		}
	}
}
