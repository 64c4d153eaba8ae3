/*
 * Fills a ranking-match info panel for one group: icons for the rewards of that group's daily-win
 * tiers, then a fixed table of nine group rows with score ranges, with the current group
 * highlighted. SetData does all the work. Both lists grow by cloning their first element under the
 * same parent and rely on a UIGrid on that parent for layout, so each list needs at least one
 * element to start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;

public class RankingGameInfoContent:MonoBehaviour
{
    public UILabel LblName;
    public List<ItemIcon> ListItems;
    public List<GameObject> ListInfoCells;

    void Start()
    {
        
    }

    public void SetData(int group)
    {
        LblName.text = TranslationHelper.Translate("RankingMatch_" + group);
        // Picks the daily-win rewards for tiers 1, 3 and 5 of this group, keyed as group*10+tier;
        // for group 2 that is CompareValue 21, 23 or 25.
        var sourcelist = SourceCache<RewardSource>.GetSourceList().Where(a=>a.Type==RewardType.RankingMatchDailyWin && (a.CompareValue==(group*10+1)||a.CompareValue==(group*10+3)||a.CompareValue==(group*10+5)));
        List<Item> itemlist = new List<Item>();
        List<GameValue> valuelist = new List<GameValue>();
        for (int j = 0; j < sourcelist.Count();j++ )
        {
            RewardSource reward = sourcelist.ElementAt(j);
            ItemHelper.AddItemList(itemlist, reward.RewardItemList);
            for (int i = 0; i < reward.RewardValueList.Count; i++)
            {
                // Only the first value of each type is kept; a later tier's value of a type
                // already listed is skipped, not added to it, so tier amounts are not summed.
                var val = valuelist.Find(a => a.Type == reward.RewardValueList[i].Type);
                if (val == null)
                {
                    valuelist.Add(reward.RewardValueList[i]);
                }
            }
        }
        // num is the next free slot and is kept after the item loop, so value icons follow the
        // item icons in the same list.
        int num=0;
        for (num=0;num< itemlist.Count;num++)
        {
            ItemIcon item;
            if(ListItems.Count>num)
            {
                item = ListItems[num];
            }
            else
            {
                // Clones the first slot when the pool runs short and puts the copy under the same
                // grid, so Reposition lays it out with the others.
                item = GameObject.Instantiate(ListItems[0].gameObject).GetComponent<ItemIcon>();
                item.transform.parent = ListItems[0].transform.parent;
                item.transform.localScale = Vector3.one;
                ListItems.Add(item);
            }
            item.gameObject.SetActive(true);
            item.SetData(itemlist[num]);
            item.ShowTip = true;
        }
        for (int i = 0; i < valuelist.Count; i++)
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
            item.SetGameValue(valuelist[i]);
            item.ShowTip = true;
            num++;
        }
        // Hides slots left over from an earlier call with more rewards.
        for (; num < ListItems.Count; num++)
        {
            ListItems[num].gameObject.SetActive(false);
        }
        ListItems[0].transform.parent.GetComponent<UIGrid>().Reposition();
        // One row per group 1 to 9, reusing or cloning cells the same way as the icon slots.
        for (int i = 0; i < 9; i++)
        {
            GameObject cell;
            if (ListInfoCells.Count > i)
            {
                cell = ListInfoCells[i];
            }
            else
            {
                cell = GameObject.Instantiate(ListInfoCells[0]);
                cell.transform.parent = ListInfoCells[0].transform.parent;
                cell.transform.localScale = Vector3.one;
                ListInfoCells.Add(cell);
            }
            UILabel lblname = cell.transform.FindChild("Name").GetComponent<UILabel>();
            lblname.text = TranslationHelper.Translate("RankingMatch_" + (i + 1)) +"(" + (i + 1) + TranslationHelper.Translate("Msg_Jnn") + TranslationHelper.Translate("Msg_PWS") + ")";
            UILabel lblscore = cell.transform.FindChild("Score").GetComponent<UILabel>();
            // The range runs from this group's threshold to the next group's; when GroupTable has
            // no key for the next group, e.g. 10 on the ninth row, the "~upper" part is dropped
            // and a single threshold shows.
            lblscore.text = RankingGameHelper.GroupTable[i + 1] + (!RankingGameHelper.GroupTable.ContainsKey(i + 2) ? string.Empty : ("~" + RankingGameHelper.GroupTable[i + 2])) + TranslationHelper.Translate("Msg_JF");
            Transform dangqian = cell.transform.FindChild("DangQian");
            // Shows the marker only on the row whose group matches the argument and clears it on
            // every other row.
            dangqian.gameObject.SetActive(i+1==group);
            Transform light = cell.transform.FindChild("SpriteBg_light");
            light.gameObject.SetActive(i+1==group);
        }
        ListInfoCells[0].transform.parent.GetComponent<UIGrid>().Reposition();
    }

    public void OnOpenFinished()
    {
        
    }
}
