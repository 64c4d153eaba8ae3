/*
 * One copy on a chapter map. SetData places it at MapX/MapY and shows its name and strongest
 * enemy. It also shows remaining daily attempts, stars from history, and the activity and
 * world-quest markers. It then calls RefreshEnabled to choose the tint, the lock and which click
 * handler the item uses. RenewHistory redoes only the attempts, stars and enabled state from a new
 * CopyHistory. Clicks end in OnBaseClick, which checks the prerequisite copy and the player level,
 * showing a message on failure, before raising OnItemClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Game;
using Destiny.Framework;

using UnityEngine;
public class CopyEnemyItem : MonoBehaviour, IDataFill
{
    // 外观信息
    public EnemyIcon EnemyIcon;
    public UILabel   TxtName;                   // 副本名信息
    public Transform transStarOuter;
    public List<UISprite> StarList;             // 星级信息
  
    public UILabel  TxtTimes;
    public GameObject BtnReset;
    public UISprite spQuest;
    public UIWidget spActFlag;
    public UILabel txtAct;
    public UISprite spLock;

    // 提供的数据
    [HideInInspector]
    public int CopyID;
    [HideInInspector]
    public int CopyLevel;

    // 对象方法注册
    public Action<CopyEnemyItem> OnItemClick;
    public Action<int> ResetEvent;
    public Action<int, int> ChestEvent;

    private BoxCollider itemCollider;


    // 数据
    public CopyData_UI mCopyData;

    void Awake()
    {
        itemCollider = base.GetComponent<BoxCollider>();
    }

	void Start () 
    {
        if (BtnReset != null)
        {
            UIEventListener.Get(BtnReset).onClick = OnResetClick;
        }

        if (txtAct != null)
        {
            txtAct.text = TranslationHelper.Translate("Msg_HDn");
        }
	}

    public void SetData(object obj)
    {
        CopyData_UI copyData = (CopyData_UI)obj;
        mCopyData = copyData;
        CopyID = copyData.CopyID;
        CopyLevel = copyData.MaxFinishedLevel;

        TxtName.text = copyData.Data.Name;
        SetEnemy(copyData.Data.EnemyList);

        CopyHistory history = CopyHelper.GetCopyHistory(CopyID);

        // With history, the used count is DailyWinTimes; without it, copyData.DailyTimes is used
        // instead.
        if (history != null)
        {
            SetTimes(history.DailyWinTimes, copyData.Data.DailyTimes);
        }
        else
        {
            SetTimes(copyData.DailyTimes, copyData.Data.DailyTimes);
        }
        setStar(copyData.StarLevel, history);
        this.transform.localPosition = new Vector3(copyData.MapX, copyData.MapY, 0);
        SetChest(copyData.Data, copyData.StarLevel);
        RefreshEnabled(copyData.DailyTimes, copyData.Data.DailyTimes);

        refreshWorldQuest();

        bool isAct = ActivityUIHelper.HasCopyActivityDrop( CopyID );

        if (spActFlag != null)
        {
            UnityHelper.SetGOActive(spActFlag, isAct);
        }
    }
    
    public void RenewHistory(CopyHistory history)
    {
        if (history == null)
            return;
        CopyID = history.CopyID;
        CopyLevel = history.MaxFinishedLevel;
        CopySource source = SourceCache<CopySource>.GetSource(CopyID);

        SetTimes(history.DailyWinTimes, source.DailyTimes);
        setStar(history.StarLevel, history);
        SetChest(source, history.StarLevel);
        RefreshEnabled(history.DailyWinTimes, source.DailyTimes);
    }

    // 显示副本次数
    private void SetTimes(int times, int dailyTimes)
    {
        // Shows remaining over limit: a limit of 5 with 2 used gives "3/5". A limit of 0 leaves
        // the text empty.
        this.TxtTimes.text = dailyTimes != 0 
            ? string.Format( "{0}/{1}", dailyTimes - times , dailyTimes ) 
            : string.Empty;
        // Light cyan while attempts remain, red once used reaches the limit.
        if (times < dailyTimes)
        {
            TxtTimes.color = new Color( 156f / 255f, 1f, 1f );
        }
        else
        {
            TxtTimes.color = new Color( 251f / 255f, 54f / 255f, 54f / 255f );
        }
    }

    // 设置怪物
    private void SetEnemy(List<CopyEnemy> enemyList)
    {
        if (EnemyIcon == null)
        {
            return;
        }
        // Picks the enemy with the highest EliteType; an empty list gives null to
        // EnemyIcon.SetData.
        CopyEnemy value = enemyList.OrderByDescending(t => t.EliteType).FirstOrDefault();
        EnemyIcon.SetData(value);
    }

    // 设置副本星级信息
    private void setStar( int starLevel, CopyHistory history )
    {
        // With no history, all stars are hidden by zero scale.
        if (history == null)
        {
            transStarOuter.localScale = Vector3.zero;
            return;
        }

        transStarOuter.localScale = Vector3.one;
        // Always reads three entries, so StarList needs at least three; starLevel 2 shows the
        // first two at full alpha.
        for (int i = 0; i < 3; i++)
        {
            UISprite star = StarList[i];
            star.alpha = ( i < starLevel ) ? 1 : 0;
        } 
    }


    // 判断挑战该副本是否有效 
    private void RefreshEnabled(int times, int dailyTimes)
    {
        CopySource curSource = SourceCache<CopySource>.GetSource(CopyID);

        // Attempts used up (only when a limit exists): icon blackened without a lock, and clicks
        // go to OnResetClick, which forwards to OnBaseClick.
        if (dailyTimes > 0 && times >= dailyTimes)
        {
            EnemyIcon.Icon.color = Color.black;
            if (spLock)
            {
                spLock.gameObject.SetActive( false );
            }
            UIEventListener.Get( this.gameObject ).onClick = OnResetClick;
        }
        else
        {
            UIEventListener.Get( this.gameObject ).onClick = OnBaseClick;

            CopyHistory requireHistory = CopyHelper.GetCopyHistory( curSource.RequireCopyID );
            // Locked when a prerequisite copy exists but has no history or zero stars, or when the
            // player's level is below RequireLevel. OnBaseClick checks only that the prerequisite
            // history exists.
            if ((curSource.RequireCopyID != 0 && ( requireHistory == null || requireHistory.StarLevel <= 0 ))
                || curSource.RequireLevel > LocalCache.Gamer.Level)
            {
                EnemyIcon.Icon.color = Color.black;
                if (spLock)
                {
                    spLock.gameObject.SetActive(true);
                }
                
            }
            else
            {
                EnemyIcon.Icon.color = Color.white;
               
                if (spLock)
                {
                    spLock.gameObject.SetActive(false);
                }
            }
        }
    }

    // 设置区域任务标记
    private void refreshWorldQuest()
    {
        var progress = LocalCache.Gamer.WorldQuestData.ProgressList;
        WorldQuest quest = progress.Find(t => t.Data.BaseMode == WorldQuestBaseMode.ChallengeCopy && t.CopyID == CopyID);

        if (spQuest != null)
        {
            UnityHelper.SetGOActive(spQuest, quest != null);
        }
    }

    private void SetChest(CopySource data, int starLevel)
    {
    }

    private void OnResetClick(GameObject go)
    {
        OnBaseClick(go);
    }

    private void OnChestClick(GameObject go)
    {
        if (ChestEvent != null)
        {
            ChestEvent(CopyID, CopyLevel);
        }
    }

    private void OnBaseClick(GameObject go)
    {
        var source = SourceCache<CopySource>.GetSource(CopyID);
        if (source == null)
            return;
        // The message names the prerequisite copy.
        if (source.RequireCopyID != 0 && CopyHelper.GetCopyHistory(source.RequireCopyID) == null)
        {
            var reCopy = SourceCache<CopySource>.GetSource(source.RequireCopyID);
            UIManager.ShowMessage( this, string.Format( TranslationHelper.Translate( "Msg_NeedFinishPreCopy" ), reCopy.Name ) );
            return;
        }
        // Shows the required level and stops the click.
        if (source.RequireLevel > LocalCache.Gamer.Level)
        {
            UIManager.ShowMessage( this, string.Format( TranslationHelper.Translate( "Msg_GamerLevelNotEnough" ), source.RequireLevel ) );
            return;
        }
        // Raised only after both checks pass.
        if (OnItemClick != null)
        {
            OnItemClick( this );
        }
    }
}
