/*
 * Shows one daily-win reward tier for a ranking group: the required and current win counts, the
 * tier's reward icons and a claim button. SetData must run before Refresh or a click, because it
 * stores the controller, the counts and the matching reward source that both read later. A click
 * claims through the controller with the required win count as the key, the same number checked
 * against the player's claimed list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using Destiny;
using Destiny.Framework;

public class RankingGameReward:MonoBehaviour
{
    public UILabel LblDes1;
    public UILabel LblDes2;
    public List<ItemIcon> ListItems;

    public GameObject BtnLingqu;
    public GameObject BtnLingquDark;

    private int _WinTimes;
    private int _TotalTimes;
    private RewardSource _RewardSource;
    private RankingGameWindowController controller;

    void Start()
    {
        UIEventListener.Get(BtnLingqu).onClick = OnClickLingQu;
    }

    public void SetData(RankingGameWindowController ctr,int group,int winTimes, int times)
    {
        controller = ctr;
        _WinTimes = winTimes;
        _TotalTimes = times;
        LblDes1.text = string.Format(TranslationHelper.Translate("Msg_JTZPWSZLJHDXCSL"), times);
        // The current count turns green once it reaches the requirement and stays white before
        // that.
        LblDes2.text = string.Format(TranslationHelper.Translate("Msg_DQLJSLXXC"),winTimes >= times? "00FF00" : "FFFFFF", winTimes, times);
        // The tier key is group*10+times, e.g. group 3 needing 5 wins looks up CompareValue 35;
        // with no match the method stops before touching the button or the icons.
        _RewardSource = SourceCache<RewardSource>.GetSourceList().Find(a => a.Type == RewardType.RankingMatchDailyWin && a.CompareValue == group * 10 + times);
        if (_RewardSource == null)
        {
            return;
        }
        // The dark overlay covers the claim button when wins fall short, the reward fails
        // validation, or this win count is already in the claimed list.
        BtnLingquDark.SetActive(winTimes < times || !RewardHelper.ValidateReward(_RewardSource, true) || LocalCache.Gamer.RankingMatchData.RewardedWinTimes.Contains(_TotalTimes));

        List<Item> itemlist = new List<Item>();
        itemlist = _RewardSource.RewardItemList;
        int num = 0;
        // Item icons fill slots first, and game values continue from the same num, cloning the
        // first slot when more are needed; spare slots are hidden afterwards.
        for (num = 0; num < itemlist.Count; num++)
        {
            ItemIcon item;
            if (ListItems.Count > num)
            {
                item = ListItems[num];
            }
            else
            {
                item = GameObject.Instantiate(ListItems[0].gameObject).GetComponent<ItemIcon>();
                item.transform.parent = ListItems[0].transform.parent;
                item.transform.localScale = Vector3.one;
                ListItems.Add(item);
            }
            item.gameObject.SetActive(true);
            item.SetData(itemlist[num]);
            item.ShowTip = true;
            item.NeedNum = true;
        }
        for (int i = 0; i < _RewardSource.RewardValueList.Count; i++)
        {
            ItemIcon item;
            if (ListItems.Count > num)
            {
                item = ListItems[num];
            }
            else
            {
                item = GameObject.Instantiate(ListItems[0].gameObject).GetComponent<ItemIcon>();
                item.transform.parent = ListItems[0].transform.parent;
                item.transform.localScale = Vector3.one;
                ListItems.Add(item);
            }
            item.gameObject.SetActive(true);
            item.SetGameValue(_RewardSource.RewardValueList[i]);
            item.ShowTip = true;
            item.NeedNum = true;
            num++;
        }
        for (; num < ListItems.Count; num++)
        {
            ListItems[num].gameObject.SetActive(false);
        }
        ListItems[0].transform.parent.GetComponent<UIGrid>().Reposition();
    }

    public void Refresh()
    {
        // Recomputes the overlay from the stored counts with the same three conditions as SetData.
        BtnLingquDark.SetActive(_WinTimes < _TotalTimes || !RewardHelper.ValidateReward(_RewardSource, true) || LocalCache.Gamer.RankingMatchData.RewardedWinTimes.Contains(_TotalTimes));
    }

    public void OnClickLingQu(GameObject go)
    {
        if (_RewardSource == null)
        {
            return;
        }
        // Only validation and the claimed list are rechecked here, and both failures show the same
        // already-rewarded message.
        if (!RewardHelper.ValidateReward(_RewardSource, true) || LocalCache.Gamer.RankingMatchData.RewardedWinTimes.Contains(_TotalTimes))
        {
            UIManager.ShowTransMessage("GameExceptionType_MissionHasRewarded");
            return;
        }
        controller.SendGetChestReward(_TotalTimes);
    }

    public void OnOpenFinished()
    {

    }
}
