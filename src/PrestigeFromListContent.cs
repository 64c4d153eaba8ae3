/*
 * Panel listing where a reputation can be earned. The header shows the icon, name, level and
 * experience bar, and below it there is one MaterialFromItem per Redirection in the source's
 * FromList, or an empty label when there are none. Choosing an entry closes the panel and then
 * hands the redirection to QuestUIHelper.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;

public class PrestigeFromListContent : EffectAnimator
{

    public UILabel txtTitle;
    public UILabel txtNameLevel;
    public ProgressBar barExp;
    public UILabel txtDesc;
    public UITexture iconPrestige;
    public UIGrid gridOuter;
    public UIScrollView mScrolle;
    public UILabel txtEmpty;
    List<MaterialFromItem> listFromList = new List<MaterialFromItem>();
    void Start()
    {
        txtEmpty.text = TranslationHelper.Translate("Msg_ZWLYTJ");
        txtTitle.text = TranslationHelper.Translate("Msg_HDTJ");
    }
    public void RenewData(ReputationSource repData)
    {
        if (repData == null)
        {
            // A null source closes the panel instead of filling it.
            Close(null);
            return;
        }
        Reputation rep = ReputationUIHelper.GetReputation(repData.ReputationID);
        string key = "PrestigeImg/" + repData.Icon + "_icon";
        iconPrestige.mainTexture = TextureLoadManager.GetTexture(key, false);
        txtNameLevel.text = string.Format("{0}    Lv.{1}", repData.Name, rep.Level);
        txtDesc.text = repData.Description;
        LevelExpData exp = new LevelExpData(rep.Level, ExpType.Reputation, rep.Exp, rep.ReputationID);
        // A negative LevelExp is shown as a full bar labelled MAX; otherwise the bar shows current
        // over maximum.
        bool is_upgradable = (exp.LevelExp >= 0);
        if (!is_upgradable)
        {
            barExp.SetText("MAX", 1);
        }
        else
        {
            barExp.SetText(exp.LevelExp + "/" + exp.LevelExpMax, (exp.LevelExp * 1f) / exp.LevelExpMax);
        }

        // Rows are reused by index from listFromList.
        UnityHelper.ReShow<MaterialFromItem,Redirection>(listFromList, repData.FromList, _getItem);
        gridOuter.Reposition();
        // The empty label is shown only when FromList has no entries.
        UnityHelper.SetGOActive(txtEmpty,(repData.FromList.Count <= 0));
    }
    void OnGotoClick(Redirection red)
    {
        // The panel closes before QuestUIHelper handles the redirection.
        Close(null);
        QuestUIHelper.QuestDirection(red);
    }
    private MaterialFromItem _getItem(int item)
    {
        // Rows are parented under the grid, reset in place and wired to OnGotoClick.
        MaterialFromItem from_item = UnityHelper.CreateComponent<MaterialFromItem>(listFromList, item, "UI/Components/Package/MaterialFromItem", this.gridOuter.transform);
        from_item.transform.localPosition = UnityEngine.Vector3.zero;
        from_item.transform.localRotation = UnityEngine.Quaternion.Euler(UnityEngine.Vector3.zero);
        from_item.OnGotoAction = OnGotoClick;
        return from_item;
    }
}
