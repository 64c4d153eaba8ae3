/*
 * Fills one NGUI list entry for a secret-realm activity. SetData accepts a MiJingSlotInfo, a
 * MiJingDisplay, a GuildBoss or a MiJingSource and hands off to one of three layout methods. Each
 * layout toggles the background, the button groups, the sprite names and the translated label
 * texts that fit that kind of entry. Button clicks go out through the public callbacks, which the
 * owning list supplies. For guild-boss displays, a TimerManager task calls RenewRemainTime to
 * count a remaining time down once per tick and keeps the state label current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny;
using Destiny.Game;
using Destiny.Framework;
using Destiny.Mijing;

/// <summary>
/// Implements IDataFill through SetData(object), so the owning list can bind any of the four
/// accepted data types to the same prefab.
/// </summary>
public class MijingActivityItem : MonoBehaviour, IDataFill {
	#region 属性组件
	public UISprite spTitle;
	public UISprite spBackground;
	public UISprite spDowmTriangle;
	public UILabel txtTitle;
	public EnemyIcon enemyIcon;
	public UILabel txtName;
	public UILabel txtDiscoverer;
	public UILabel txtState;
	public UILabel txtUnopenTip;
	public GameObject guildBtnsGO;
	public CostValueButton btnGuildCostEnter;
	public ButtonBase btnGuildGoto;
	public ButtonBase btnGuildEnter;
	public UIGrid otherBtnsGO;
	public ButtonBase btnOtherDelete;
	public ButtonBase btnOtherEnter;
	public CostValueButton btnOtherCostEnter;
    public GameObject goBG;
    public GameObject objAssociation, objAssociationDark;
	#endregion

    /// <summary>
    /// Raised by OnCostEnter for a bound display, with the display and its source wrapped together
    /// and the item's current countdown value, which is -1 when no countdown runs.
    /// </summary>
    public Action<MiJingDisplay_UI, int> OnEnterAction;

    /// <summary>
    /// Raised by the delete button on someone else's multiplayer display, with that display's
    /// UniqueID and this item's GameObject.
    /// </summary>
    public Action<Guid, GameObject> OnRefuseInviteEvent;
    public Action<MiJingSlotInfo> OnSingleActivityEnterHandler;

	#region Protected Method
	// Use this for initialization
	void Start() {
		// Four enter buttons share OnCostEnter, which picks its callback from whichever data is
		// bound. btnOtherDelete is left out because each layout assigns its click handler;
		// assigning with = replaces the previous handler.
		UIEventListener.Get(btnGuildCostEnter.gameObject).onClick = OnCostEnter;
		UIEventListener.Get(btnGuildEnter.gameObject).onClick = OnCostEnter;
		UIEventListener.Get(btnGuildGoto.gameObject).onClick = OnGoTo;

		UIEventListener.Get(btnOtherEnter.gameObject).onClick = OnCostEnter;
		UIEventListener.Get(btnOtherCostEnter.gameObject).onClick = OnCostEnter;
	}
	#endregion

	#region Private Member

	/// <summary>
	/// Only one of mData, mBoss and mSingleData is non-null after SetData. mSource is resolved from
	/// the display's MiJingID, from GuildBoss.MiJingData or from the object itself.
	/// </summary>
	MiJingDisplay mData;
	GuildBoss mBoss;
	MiJingSource mSource;
    MiJingSlotInfo mSingleData;
	/// <summary>
	/// Seconds left in the guild-boss countdown. Values of -1 or below mean no countdown is
	/// running; RenewRemainTime decrements it once per timer tick.
	/// </summary>
	int remainTime = -1;

	#endregion

	#region Pubilc Method
	public void SetData(object obj) {
        // A countdown goes on only when the same display is bound again; any other binding stops
        // it, so a newly bound display counts from its own RemainSeconds.
        if (obj != mData) {
            remainTime = -1;
            TimerManager.RemoveTask(RenewRemainTime);
        }
        // Clearing all four references first ensures a previous binding of another type cannot
        // leak into the layout methods or the click handlers.
        mData = null;
		mBoss = null;
		mSource = null;
		mSingleData = null;
        if (obj is MiJingSlotInfo) {
            mSingleData = (MiJingSlotInfo)obj;
            if (mSingleData == null) return;
            SetSingleActivity();
        }
		else if (obj is MiJingDisplay) {
            mData = (MiJingDisplay)obj;
			if (mData == null) return;
			// If the MiJingID is not found in the cache, the method returns before any widget is
			// touched.
			mSource = SourceCache<MiJingSource>.GetSource(mData.MiJingID);
            if (mSource == null) return;
			SetMultipleOpenState();
		}
		else if (obj is GuildBoss) {
			mBoss = (GuildBoss)obj;
			if (mBoss == null) return;
            mSource = mBoss.MiJingData;
            if (mSource == null) return;
            SetMultipleUnopenState();
		}
		else if (obj is MiJingSource) {
            mSource = (MiJingSource)obj;
            if (mSource == null) return;
			SetMultipleUnopenState();
		}
	}

    /**没秘境开启 */
    public void SetBossNoneState() {
        // Hides the normal background and shows the darkened association object, so the item
        // appears as an empty slot.
        remainTime = -1;
        goBG.SetActive(false);
        objAssociation.SetActive(false);
        objAssociationDark.SetActive(true);
    }

    /// <summary>
    /// Layout for a single-player activity slot. It shows the activity's enemy at its last-played
    /// difficulty. It then shows one of three states: open, with an enter button; used up for
    /// today, with the next open weekday; or not yet unlocked, with a button to the wanted list.
    /// </summary>
    void SetSingleActivity() {
        remainTime = -1;
        TimerManager.RemoveTask(RenewRemainTime);
        if (mSingleData == null || mSingleData.MiJingActivity == null || mSingleData.MiJingActivity.Data == null) return;

        MiJingActivity activity = mSingleData.MiJingActivity;
        MiJingSource source = activity.Data;

        goBG.SetActive(true);
        objAssociation.SetActive(true);
        objAssociationDark.SetActive(false);
        guildBtnsGO.SetActive(false);
        UnityHelper.SetGOActive(btnGuildCostEnter, false);
        UnityHelper.SetGOActive(btnGuildEnter, true);
        UnityHelper.SetGOActive(btnGuildGoto, false);
        UnityHelper.SetGOActive(otherBtnsGO, false);
        UnityHelper.SetGOActive(btnOtherCostEnter, false);
        UnityHelper.SetGOActive(txtUnopenTip, false);
        spTitle.spriteName = "bottom_union2";
        spBackground.spriteName = "bottom_union";
        spDowmTriangle.spriteName = "bottom_union_Di";
        txtTitle.text = TranslationHelper.Translate("Msg_ZYMJ");

        int lastDifficulty = MijingHelper.GetDifficulty(source.MiJingID);
        // Any negative difficulty falls back to 0. If no enemy in EnemyList has that
        // DifficultLevel, Find yields null and the icon is left as it was.
        lastDifficulty = lastDifficulty > -1 ? lastDifficulty : 0;
        MiJingEnemy enemy = source.EnemyList.Find(t => t.DifficultLevel == lastDifficulty);
        CopyEnemy enemyData = enemy != null ? enemy.Enemy : null;
        if (enemyData != null) {
            if (mData != null) {
                enemyData.Level = mData.BossLevel;
            }
            else if (mBoss != null) {
                enemyData.Level = mBoss.BossLevel;
            }
            enemyIcon.SetData(enemyData);
        }
        txtName.text = source.Name;

        // The weekday is taken from the time four hours earlier. For example, 02:00 on a Monday
        // still counts as Sunday when checking OpenWeekDay.
        DayOfWeek dow = TimeHelper.Now.AddHours(-4).DayOfWeek;
        // OpenWeekDay holds weekday numbers produced by LinqHelper.ToInt, so today is open when
        // its number appears in the list.
        bool isCanOpen = source.OpenWeekDay.IndexOf(LinqHelper.ToInt(dow)) > -1;
        if (isCanOpen) {
            if (mSingleData.Status == MiJingDoorInfoStatus.Open) {
                txtDiscoverer.text = "[559100]" + TranslationHelper.Translate("Msg_YKQ") + "[-]";
                txtState.text = string.Empty;

                UnityHelper.SetGOActive(otherBtnsGO, true);
                UnityHelper.SetGOActive(btnOtherDelete, false);
                UnityHelper.SetGOActive(btnOtherEnter, true);

                otherBtnsGO.Reposition();
            }
            else if (mSingleData.TriggerTimes >= source.DailyMaxTimes) {
                if (dow == DayOfWeek.Sunday) {
                    txtDiscoverer.text = "[875B2A]" + TranslationHelper.Translate("Msg_BZHDJS") + "[-]";
                }
                else {
                    // The next open day is the smallest listed number greater than today's. If
                    // there is none, Sunday is used when listed. For example, on Wednesday with
                    // Friday and Sunday listed, Friday is shown.
                    List<int> openWeekDays = source.OpenWeekDay.Where(t=> t > LinqHelper.ToInt(dow)).OrderBy(t => t).ToList();
                    if (openWeekDays != null && openWeekDays.Count > 0) {
                        txtDiscoverer.text = "[875B2A]" + string.Format(TranslationHelper.Translate("Msg_JYXKQ"), TimeHelper.ToWeekDayText(CollectionHelper.Get(openWeekDays, 0), string.Empty)) + "[-]";
                    }
                    else if (source.OpenWeekDay.IndexOf(LinqHelper.ToInt(DayOfWeek.Sunday)) > -1) {
                        txtDiscoverer.text = "[875B2A]" + string.Format(TranslationHelper.Translate("Msg_JYXKQ"), TimeHelper.ToWeekDayText(LinqHelper.ToInt(DayOfWeek.Sunday), string.Empty)) + "[-]";
                    }
                    else {
                        txtDiscoverer.text = "[875B2A]" + TranslationHelper.Translate("Msg_BZHDJS") + "[-]";
                    }
                }
                txtState.text = string.Empty;
            }
            else {
                txtDiscoverer.text = "[B73836]" + TranslationHelper.Translate("Msg_KQTJ") + "：[-]";
                txtState.text = "[B73836]" + TranslationHelper.Translate("Msg_WCXTJLSGLKQ") + "[-]";

                UnityHelper.SetGOActive(otherBtnsGO, true);
                UnityHelper.SetGOActive(btnOtherDelete, true);
                UnityHelper.SetGOActive(btnOtherEnter, false);

                otherBtnsGO.Reposition();
                btnOtherDelete.Text = TranslationHelper.Translate("Msg_QW");
                UIEventListener.Get(btnOtherDelete.gameObject).onClick = OnGoWantedList;
            }
        }
        else {
            // Closed today: the same next-open-day search as above, without the Sunday shortcut.
            // If neither a later day nor Sunday is listed, the discoverer text is not written.
            List<int> openWeekDays2 = source.OpenWeekDay.Where(t => t > LinqHelper.ToInt(dow)).OrderBy(t => t).ToList();
            if (openWeekDays2 != null && openWeekDays2.Count > 0) {
                txtDiscoverer.text = "[875B2A]" + string.Format(TranslationHelper.Translate("Msg_JYXKQ"), TimeHelper.ToWeekDayText(CollectionHelper.Get(openWeekDays2, 0), string.Empty)) + "[-]";
            }
            else if (source.OpenWeekDay.IndexOf(LinqHelper.ToInt(DayOfWeek.Sunday)) > -1) {
                txtDiscoverer.text = "[875B2A]" + string.Format(TranslationHelper.Translate("Msg_JYXKQ"), TimeHelper.ToWeekDayText(LinqHelper.ToInt(DayOfWeek.Sunday), string.Empty)) + "[-]";
            }
            txtState.text = string.Empty;
        }
    }

	/// <summary>
	/// Layout for an opened MiJingDisplay. GuildBoss mode shows guild buttons, progress and a
	/// countdown. Multiple mode shows the finder's name, an enter button and, for others' displays,
	/// a delete button.
	/// </summary>
	void SetMultipleOpenState() {
		if (mData == null || mSource == null) return;

        goBG.SetActive(true);
        objAssociation.SetActive(true);
        objAssociationDark.SetActive(false);
        // The guild button group is visible only in GuildBoss mode, and the other-buttons grid
        // only in Multiple mode. A display of any other mode shows neither.
        guildBtnsGO.SetActive(mData.Mode == MiJingMode.GuildBoss);
        UnityHelper.SetGOActive(btnGuildCostEnter, false);
        UnityHelper.SetGOActive(btnGuildEnter, true);
        UnityHelper.SetGOActive(btnGuildGoto, false);
        UnityHelper.SetGOActive(otherBtnsGO, mData.Mode == MiJingMode.Multiple);
        UnityHelper.SetGOActive(btnOtherCostEnter, false);
		UnityHelper.SetGOActive(txtUnopenTip, false);

		// Only displays created by someone else can be removed; the button then refuses that
		// invitation through OnRefuseInviteEvent.
		if (mData.Mode == MiJingMode.Multiple && !mData.IsMine) {
			UnityHelper.SetGOActive(btnOtherDelete, true);
			btnOtherDelete.Text = TranslationHelper.Translate("Msg_DELETE");
			UIEventListener.Get(btnOtherDelete.gameObject).onClick = OnOtherDeleteBtn;
		}
		else {
			UnityHelper.SetGOActive(btnOtherDelete, false);
		}

		if (mData.Mode == MiJingMode.GuildBoss) {
            spTitle.spriteName = "bottom_union2";
            spBackground.spriteName = "bottom_union";
            spDowmTriangle.spriteName = "bottom_union_Di";
            txtTitle.text = TranslationHelper.Translate("Msg_GHMJ");
		}
		else if (mData.Mode == MiJingMode.Multiple) {
            spTitle.spriteName = "bottom_union2_multiple";
            spBackground.spriteName = "bottom_union_multiple";
            spDowmTriangle.spriteName = "bottom_union_Di_multiple";
            txtTitle.text = TranslationHelper.Translate("Msg_DRMJ");
		}

		SetEnemy(mSource.EnemyList.Select(t => t.Enemy).ToList());
		txtName.text = mSource.Name;

		if (mData.Mode == MiJingMode.GuildBoss) {
			// ProgressPercent is scaled by 100 before formatting, so a value of 0.35 is passed as
			// 35.
			txtDiscoverer.text = string.Format("[559100]" + TranslationHelper.Translate("Msg_JINDU") + "：{0}[-]", Destiny.Game.UIHelper.GetAttributeValueTxt(mData.ProgressPercent * 100, true, true));
            // The countdown is started only while remainTime is not positive, so refreshing an
            // already counting item with the same display does not add a second timer task that
            // would tick twice a second. The value is seeded from RemainSeconds once a display is
            // bound and then counted down locally.
            if (remainTime <= 0) {
                remainTime = mData.RemainSeconds;
                RenewRemainTime();
                TimerManager.AddTask(1, RenewRemainTime);
            }
		}
		else {
			// Non-guild modes show no countdown, so any task left by an earlier guild binding is
			// removed here.
			remainTime = -1;
			TimerManager.RemoveTask(RenewRemainTime);
			txtDiscoverer.text = "[875B2A]" + TranslationHelper.Translate("Msg_FXZ") + "：" + mData.CreateGamerName + "[-]";
			txtState.text = string.Empty;

			UnityHelper.SetGOActive(btnOtherEnter, true);
		}

		// Reposition lays the grid out at once for the buttons toggled above. Setting
		// repositionNow asks NGUI's UIGrid to lay out again on its next update.
		otherBtnsGO.Reposition();
		otherBtnsGO.repositionNow = true;	
	}

	/// <summary>
	/// Layout for a realm that has no opened display yet. A GuildBoss shows how far its unlock
	/// conditions are met. A bare MiJingSource shows the unlock condition and the player-level
	/// requirement.
	/// </summary>
	void SetMultipleUnopenState() {
        remainTime = -1;
        TimerManager.RemoveTask(RenewRemainTime);

        goBG.SetActive(true);
        objAssociation.SetActive(true);
        objAssociationDark.SetActive(false);
        UnityHelper.SetGOActive(otherBtnsGO, false);
        UnityHelper.SetGOActive(btnOtherCostEnter, false);
        UnityHelper.SetGOActive(btnOtherDelete, false);

        guildBtnsGO.SetActive(false);
        UnityHelper.SetGOActive(btnGuildCostEnter, false);
        UnityHelper.SetGOActive(btnGuildEnter, false);
        UnityHelper.SetGOActive(btnGuildGoto, false);
        UnityHelper.SetGOActive(txtUnopenTip, false);
		
		txtName.text = mSource.Name;
		SetEnemy(mSource.EnemyList.Select(t => t.Enemy).ToList());

		if (mBoss != null) {
            spTitle.spriteName = "bottom_union2";
            spBackground.spriteName = "bottom_union";
            spDowmTriangle.spriteName = "bottom_union_Di";
            txtTitle.text = TranslationHelper.Translate("Msg_GHMJ");

			// With three WantedRequireList entries, a RefreshNumber of 2 or more takes this
			// branch. With an empty list, the threshold is -1, so any non-negative RefreshNumber
			// does.
			if (mBoss.RefreshNumber >= mSource.WantedRequireList.Count - 1) {
				txtDiscoverer.text = "[875B2A]" + TranslationHelper.Translate("Msg_BZKQCSYYJ") + "[-]";
				txtState.text = "[875B2A]" + string.Format(TranslationHelper.Translate("Msg_TGSJ") + "：{0}[-]", TimeHelper.GetRemainTimeStr3(mBoss.TotalSeconds));
			}
			else {
                DayOfWeek dow = TimeHelper.Now.AddHours(-4).DayOfWeek;
                bool isOpen = mSource.OpenWeekDay.IndexOf(LinqHelper.ToInt(dow)) > -1;
				if (isOpen) {
                    txtDiscoverer.text = "[B73836]" + TranslationHelper.Translate("Msg_KQTJ") + "：[-]";
					txtState.text = "[B73836]" + string.Format(TranslationHelper.Translate("Msg_BZTJLJSCS") + " {0}/{1}[-]", mBoss.WantedNPCNumber, mBoss.RequireNPCNumber);

                    // The first RequireLevel entry is compared with the player's guild level. If
                    // the guild level is too low, the goto button is replaced by a tip naming the
                    // required level.
                    if (mSource.RequireLevel[0].Require > GuildCache.Instance.MyGuildDetail.Level) {
                        UnityHelper.SetGOActive(txtUnopenTip, true);
                        txtUnopenTip.text = "[B73836]" + string.Format(TranslationHelper.Translate("Msg_XYGHXJ"), mSource.RequireLevel[0].Require) + "[-]";
                    }
                    else {
                        guildBtnsGO.SetActive(true);
                        UnityHelper.SetGOActive(btnGuildGoto, true);
                    }
				}
				else {
                    // On a closed Sunday the fixed message is shown without searching for a next
                    // open day.
                    if (dow == DayOfWeek.Sunday) {
                        txtDiscoverer.text = "[875B2A]" + TranslationHelper.Translate("Msg_BZHDJS") + "[-]";
                    }
                    else {
                        List<int> openWeekDays = mSource.OpenWeekDay.Where(t => t > LinqHelper.ToInt(dow)).OrderBy(t => t).ToList();
                        if (openWeekDays != null && openWeekDays.Count > 0) {
                            txtDiscoverer.text = "[875B2A]" + string.Format(TranslationHelper.Translate("Msg_JYXKQ"), TimeHelper.ToWeekDayText(CollectionHelper.Get(openWeekDays, 0), string.Empty)) + "[-]";
                        }
                        else if (mSource.OpenWeekDay.IndexOf(LinqHelper.ToInt(DayOfWeek.Sunday)) > -1) {
                            txtDiscoverer.text = "[875B2A]" + string.Format(TranslationHelper.Translate("Msg_JYXKQ"), TimeHelper.ToWeekDayText(LinqHelper.ToInt(DayOfWeek.Sunday), string.Empty)) + "[-]";
                        }
                        else {
                            txtDiscoverer.text = "[875B2A]" + TranslationHelper.Translate("Msg_BZHDJS") + "[-]";
                        }
                    }
					txtState.text = string.Empty;
				}
			}
		}
		else {
            spTitle.spriteName = "bottom_union2_multiple";
            spBackground.spriteName = "bottom_union_multiple";
            spDowmTriangle.spriteName = "bottom_union_Di_multiple";
            txtTitle.text = TranslationHelper.Translate("Msg_DRMJ");
			txtDiscoverer.text = "[B73836]" + TranslationHelper.Translate("Msg_KQTJ") + "：[-]";
			txtState.text = "[B73836]" + TranslationHelper.Translate("Msg_WCXTJLSGLKQ") + "[-]";

			// Written after SetEnemy, so the level label shows the player's own level and not the
			// boss level.
			enemyIcon.TxtLevel.text = LocalCache.Gamer.Level.ToString();
			if (CollectionHelper.Get(mSource.RequireLevel, 0).Require > LocalCache.Gamer.Level) {
				UnityHelper.SetGOActive(txtUnopenTip, true);
				txtUnopenTip.text = "[B73836]" + string.Format(TranslationHelper.Translate("Msg_XYLTXJ"), CollectionHelper.Get(mSource.RequireLevel, 0).Require) + "[-]";
			}
			else {
				UnityHelper.SetGOActive(otherBtnsGO, true);
				UnityHelper.SetGOActive(btnOtherDelete, true);
				UnityHelper.SetGOActive(btnOtherEnter, false);

				otherBtnsGO.Reposition();
				btnOtherDelete.Text = TranslationHelper.Translate("Msg_QW");
				UIEventListener.Get(btnOtherDelete.gameObject).onClick = OnGoWantedList;
			}
		}
	}

    /// <summary>
    /// A slot binding takes priority over a display binding. If neither is bound, for example a
    /// GuildBoss or a bare source, the click does nothing.
    /// </summary>
    void OnCostEnter(GameObject go) {
        if (mSingleData != null) {
            OnSingleActivityEnterHandler.Invoke(mSingleData);
        }
        else if (mData != null) {
            var data = new MiJingDisplay_UI();
            data.Display = mData;
            data.Source = mSource;
            OnEnterAction.Invoke(data, remainTime);
        }
	}

	void OnOtherDeleteBtn(GameObject go) {
		if (OnRefuseInviteEvent != null) OnRefuseInviteEvent(mData.UniqueID, gameObject);
	}

	void OnGoTo(GameObject go) {
		// An open secret-land window is re-initialized with 3 instead of being opened a second
		// time.
		if (WindowManager.IsWindowOpened(WindowType.SecretLand)) {
			MiJingListWindow window = WindowManager._GetOpenedWindow(WindowType.SecretLand) as MiJingListWindow;
			if (window) { window.Initialize(3); }
		}
		else {
			WindowManager.OpenWindow(WindowType.SecretLand, false);
		}
	}

	void OnGoWantedList(GameObject go) {
		WindowManager.OpenWindow(WindowType.WantedList);
	}

	/// <summary>
	/// Shows the enemy with the highest EliteType. An empty list gives null from FirstOrDefault,
	/// and the icon is then left unchanged.
	/// </summary>
	void SetEnemy(List<CopyEnemy> enemyList) {
		if (enemyIcon == null) {
			return;
		}
		// Its Level is overwritten with the display's or the boss's BossLevel before display. With
		// neither bound, the enemy's own Level is kept.
		var enemyData = enemyList.OrderByDescending(t => t.EliteType).FirstOrDefault();
		if (enemyData != null) {
            if (mData != null) {
				enemyData.Level = mData.BossLevel;
			}
			else if (mBoss != null) {
				enemyData.Level = mBoss.BossLevel;
			}
			enemyIcon.SetData(enemyData);
		}
	}

    void RenewRemainTime() {
        // The value is decremented before it is shown, so a RemainSeconds of 5 first appears as 4.
        // When a tick leaves it at zero or below, the task is removed and the text is pinned to
        // zero, so it never shows a negative time.
        remainTime--;
        txtState.text = string.Format("[559100]" + TranslationHelper.Translate("Msg_SYSJ") + "：{0}[-]", TimeHelper.GetRemainTimeStr3(remainTime));
        if (remainTime <= 0) {
            TimerManager.RemoveTask(RenewRemainTime);
            txtState.text = string.Format("[559100]" + TranslationHelper.Translate("Msg_SYSJ") + "：{0}[-]", TimeHelper.GetRemainTimeStr3(0));
        }
    }
	#endregion
}
