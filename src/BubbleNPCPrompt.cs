/*
 * Shows at most one NPC notification bubble in the zone scene, chosen from BubbleSource entries
 * whose SourceVersion is not negative. Start subscribes to each entry's notify type, to
 * Remove_Bubble and to window open/close events. On the next frame it picks the lowest-Order entry
 * that BubbleManager reports as pending. Incoming notifications pass scene and lock checks before
 * reaching showBubble, which keeps the current bubble unless the new one has an equal or lower
 * Order. Clicking the bubble opens the room or window tied to its type and clears it.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BubbleNPCPrompt : MonoBehaviour
{
    public Animator mAnimator;

    public UISprite spNPCHead;

    public UILabel BubbleText;

    public BoxCollider bgCollider;

    private BubbleSource bubbleData;

    private Coroutine mCoroutine;

    private List<BubbleSource> dataList = new List<BubbleSource>();

    private void Start()
    {
        if (NotifyManager.Instance == null)
        {
            return;
        }
        dataList = (from t in SourceCache<BubbleSource>.GetSourceList() where t.SourceVersion >= 0 select t).ToList();
        int i = dataList.Count;
        for (int j = 0; j < i; j++)
        {
            NotifyType type = dataList.Get(j).Type;
            NotifyManager.Instance.AddAction(type, OnNotifyAction);
        }
        NotifyManager.Instance.AddAction(NotifyType.Remove_Bubble, OnNotifyAction);
        UIEventListener.Get(bgCollider.gameObject).onClick = OnButtonsClick;
        WindowManager.OnWindowOpenOrClose += OnWindowOpenOrClose;
        mCoroutine = StartCoroutine(yieldToCheck());
    }

    private IEnumerator yieldToCheck()
    {
        // Unity resumes after a yielded value that is not a yield instruction on the next frame,
        // so CheckNotify runs one frame after Start.
        yield return 2;
        CheckNotify();
    }

    private void OnDestroy()
    {
        WindowManager.OnWindowOpenOrClose -= OnWindowOpenOrClose;
        int i = dataList.Count;
        for (int j = 0; j < i; j++)
        {
            NotifyType type = dataList.Get(j).Type;
            NotifyManager.Instance.RemoveAction(type, OnNotifyAction);
        }
        if (mCoroutine != null)
        {
            StopCoroutine(mCoroutine);
        }
    }

    public void InitData()
    {
        base.transform.localScale = Vector3.zero;
    }

    private void OnNotifyAction(NotifyType type, object obj)
    {
        // Notifications are ignored outside the zone scene, during loading, while message content
        // is displayed, or while the Tower system is locked; this holds for Remove_Bubble too.
        if (!LoadManager.IsZoneScene)
        {
            return;
        }
        if (LoadManager.IsLoading)
        {
            return;
        }
        if (LocalCache.IsMsgContentDisplay)
        {
            return;
        }
        if (SystemLockHelper.IsSystemLock(SystemType.Tower, false))
        {
            return;
        }
        if (type == NotifyType.Remove_Bubble)
        {
            // obj is unboxed as int, so the sender must pass an int or a NotifyType value; only a
            // bubble of that type is hidden.
            if (bubbleData != null && mAnimator != null && (int)bubbleData.Type == (int)obj)
            {
                UnityHelper.SetGOActive(mAnimator.gameObject, false);
                bubbleData = null;
            }
            return;
        }
        // The lookup scans the full source list, so it can find an entry left out of dataList;
        // showBubble rejects such an entry by its SourceVersion.
        BubbleSource source = SourceCache<BubbleSource>.GetSourceList().Find((BubbleSource a) => a.Type == type);
        showBubble(source);
    }

    private void showBubble(BubbleSource source)
    {
        if (source == null)
        {
            return;
        }
        if (source.SourceVersion < 0)
        {
            return;
        }
        if (!TowerManager.IsRoomOpened(source.RoomTyp))
        {
            return;
        }
        // Lower Order wins: a shown bubble with Order 1 blocks a new one with Order 3, while an
        // Order 3 bubble is replaced by an Order 1 or by another Order 3.
        if (bubbleData != null && bubbleData.Order < source.Order)
        {
            return;
        }
        bubbleData = source;
        UIHelper.SetIcon(spNPCHead, source.HeadImg, "head_smithy", 0, 0);
        if (this.BubbleText != null)
        {
            this.BubbleText.text = source.BubbleText;
        }
        // Data and scale are updated even while a window is open; OnWindowOpenOrClose can start
        // the In animation once every window has closed.
        base.transform.localScale = Vector3.one;
        if (WindowManager.HasOpenedWindow)
        {
            return;
        }
        UnityHelper.SetGOActive(mAnimator.gameObject, true);
        mAnimator.enabled = true;
        mAnimator.Play("In");
        if (source.MobData != null)
        {
            // The new-mail flag gates only Hall_Mail, but it is cleared whenever the voice plays.
            if (source.Type != NotifyType.Hall_Mail || LocalCache.HasNewMailNotify)
            {
                LocalCache.HasNewMailNotify = false;
                MobHelper.TriggerUniqueVoice(source.MobData, VoiceTriggerType.Voice_NPC_Notify, 100f, null, string.Empty, "NPC_Notify", null, false);
            }
        }
    }

    private void CheckNotify()
    {
        // Runs only when the last loaded scene was not Tower; with no pending entry,
        // FirstOrDefault yields null and showBubble does nothing.
        if (LoadManager.LastScene != UnityHelper.EnumToString(SceneType.Tower))
        {
            List<BubbleSource> list = new List<BubbleSource>();
            int i = dataList.Count;
            for (int j = 0; j < i; j++)
            {
                BubbleSource bubbleSource = dataList.Get(j);
                if (BubbleManager.Instance.CheckNotify(bubbleSource.Type))
                {
                    list.Add(bubbleSource);
                }
            }
            BubbleSource source = list.OrderBy((BubbleSource t) => t.Order).FirstOrDefault();
            showBubble(source);
        }
    }

    private void OnButtonsClick(GameObject go)
    {
        if (bubbleData != null)
        {
            // Types with no case here open nothing but still hide the bubble.
            switch (bubbleData.Type)
            {
                case NotifyType.Smithy_Reserve:
                    TowerManager.OpenRoom(TowerRoomType.Smithy, 1);
                    break;
                case NotifyType.Hall_Mail:
                case NotifyType.Hall_Present:
                    WindowManager.OpenWindow(WindowType.MailWindow);
                    break;
                case NotifyType.Academy_Technology:
                    TowerManager.OpenRoom(TowerRoomType.Academy);
                    break;
                case NotifyType.Canteen_Kitchen:
                    TowerManager.OpenRoom(TowerRoomType.Canteen);
                    break;
                case NotifyType.Shop_NormalLottery:
                case NotifyType.Shop_RMBlLottery:
                    TowerManager.OpenRoom(TowerRoomType.Lottery);
                    break;
                case NotifyType.Shop_Refresh:
                    TowerManager.OpenRoom(TowerRoomType.Shop);
                    break;
            }
            UnityHelper.SetGOActive(mAnimator.gameObject, false);
            bubbleData = null;
        }
    }

    private void OnWindowOpenOrClose(WindowType type, bool isOpen)
    {
        if (!(mAnimator == null))
        {
            // Closing the last window replays In for a pending bubble whose animator is off;
            // otherwise, opening or closing the world map hides it.
            if (!isOpen && !WindowManager.HasOpenedWindow && bubbleData != null && !mAnimator.enabled)
            {
                mAnimator.enabled = true;
                mAnimator.Play("In");
            }
            else if (type == WindowType.Worldmap)
            {
                UnityHelper.SetGOActive(mAnimator.gameObject, false);
            }
        }
    }
}
