/*
 * Detail panel for one stone. It shows the name as "No." plus the Order padded to three digits
 * (Order 7 gives "No.007"), along with the icon, descriptions, cooldown, collection progress,
 * passive trait rows, ability rows, the first acquisition route and a comment button.
 * RefreshDisplay stores the stone, activates the panel, fills it through renewData, then asks the
 * server for the comment count and binds the count label to the stone id. The comment list panel
 * is created on first use and opened from the comment button.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 天赋wiki详细界面
/// </summary>
public class WikiGodSkillDetailContent : EffectAnimator
{

    #region 界面控件
    public UILabel txtStoneName;
    public GainGodStoneIcon stoneIcon;
    public UILabel txtCooldown;
    public Transform transCollect;
    public ProgressBar barCollect;
    public UILabel txtDesc;
    public UILabel txtBrief;
    public UISprite spFromBG;
    public MaterialFromItem itemMaterialFrom;
    public UILabel txtNoneFrom;
    public UITable tableOuter;
    public ButtonBase btnComment;//评论按钮

    public Transform transAttList;
    /// <summary>
    /// Fixed pools of rows; renewData fills row i with entry i and hides the rows that have no
    /// entry.
    /// </summary>
    public List<WikiGodSkillAttrItem> ListAttItems;
    public List<WikiGodSkillItem> ListSkillItems;
    #endregion

    private Stone_UI curStone;

    CommentListContent _commentList;
    public CommentListContent CommentList
    {
        get
        {
            if (_commentList == null)
            {
                _commentList = UnityHelper.CreateContent<CommentListContent>(this, "UI/Components/Common/CommentListContent", this.transform);
            }
            return _commentList;
        }

    }

    void Start()
    {
        itemMaterialFrom.OnGotoAction = OnAddClick;
        UIEventListener.Get(btnComment.gameObject).onClick = onCommentClick;
    }

    public void RefreshDisplay(Stone_UI stoneUI)
    {
        curStone = stoneUI;
        // curStone is already replaced here, so a null call clears it while leaving the panel's
        // fields unchanged.
        if (stoneUI == null)
            return;

        if (!this.isActiveAndEnabled)
            NGUITools.SetActive(gameObject, true);

        this.renewData(stoneUI);

        //评论
        if (curStone != null && curStone.StoneSource != null)
        {
            // A comment-count request is sent on every refresh. The button's visibility then
            // follows the global comment switch.
            ClientHelper.SendRequest(this, GameRequestType.QueryCommentNumber, (int)CommentType.Stone, curStone.StoneSource.StoneID);
            btnComment.txtNum.GetComponent<CommentNumLabel>().SourceID = curStone.StoneSource.StoneID;
            UnityHelper.SetGOActive(btnComment, GlobalVar.IsSystemCommentOpen);
        }
    }

    private void renewData(Stone_UI uidata)
    {
        //名字
        txtStoneName.text = string.Format("No.{0}  {1}", uidata.StoneSource.Order.ToString("000"), uidata.StoneSource.Name);

        //icon图片
        stoneIcon.SetData(uidata);

        //描述
        txtDesc.text = UIHelper.GetAbilityDescription(uidata.StoneSource.Description, 1);
        txtBrief.text = UIHelper.GetAbilityDescription(uidata.StoneSource.Brief, 1);

        //冷却时间
        txtCooldown.text = string.Format("{0}''",uidata.StoneSource.Cooldown);


        //进度条：采集
        if (uidata.Stone == null)
        {
            // A stone not yet owned shows fragments against the required number (for example 12 of
            // 30); an owned stone shows translated text at full value 1.
            barCollect.SetValue(uidata.FragmentNum, uidata.StoneSource.FragmentItemNumber);
        }
        else
        {
            barCollect.SetText(string.Empty + TranslationHelper.Translate("Msg_YHD") + string.Empty, 1);
        }


        //属性列表
        List<StoneTrait> listAtt = uidata.StoneSource.TraitList.Where(t => !t.IsAbility).ToList();
        // With 3 traits and 5 rows, rows 0 to 2 are filled and rows 3 and 4 are hidden; a trait
        // past the pool size is not shown.
        int count = ListAttItems.Count;
        for (int i = 0; i < count; i++)
        {
            WikiGodSkillAttrItem item = ListAttItems.Get(i);
            if (listAtt.Count > i)
            {
                if (!item.isActiveAndEnabled)
                    NGUITools.SetActive(item.gameObject, true);

                item.SetData(listAtt.Get(i));
            }
            else
            {
                if (item.isActiveAndEnabled)
                    NGUITools.SetActive(item.gameObject, false);
            }
        }

        // The list is laid out again after rows are shown or hidden, so it matches the rows now
        // visible.
        UnityHelper.RepositionUITable(transAttList.gameObject);

        //神力列表
        List<StoneTrait> listSkill = uidata.StoneSource.TraitList.Where(t => t.IsAbility).ToList();
        count = ListSkillItems.Count;
        for (int i = 0; i < count; i++)
        {
            WikiGodSkillItem item = ListSkillItems.Get(i);
            if (listSkill.Count > i)
            {
                if (!item.isActiveAndEnabled)
                    NGUITools.SetActive(item.gameObject, true);

                item.SetData(listSkill.Get(i));
            }
            else
            {
                if (item.isActiveAndEnabled)
                    NGUITools.SetActive(item.gameObject, false);
            }
        }


        //获取方式
        UnityHelper.SetGOActive(spFromBG, true);
        // Only the first redirection is shown. The "none" label is toggled by alpha, while the
        // source item is toggled by active state.
        if (uidata.StoneSource.FragItemData != null)
        {
            List<Redirection> listRedirection = uidata.StoneSource.FragItemData.FromList;
            if (listRedirection.Count > 0)
            {
                this.txtNoneFrom.alpha = 0f;

                UnityHelper.SetGOActive(itemMaterialFrom, true);
                itemMaterialFrom.SetData(listRedirection.Get(0));

                itemMaterialFrom.SetStone(uidata.StoneSource.StoneID);
            }
            else
            {
                this.txtNoneFrom.alpha = 1f;
                UnityHelper.SetGOActive(itemMaterialFrom, false);
            }
        }
        else
        {
            this.txtNoneFrom.alpha = 1f;
            UnityHelper.SetGOActive(itemMaterialFrom, false);
        }

        // The outer table is repositioned last, after every section has its final content.
        tableOuter.Reposition();
    }

    private void OnAddClick(Redirection red)
    {
        if (red != null)
        {
            // Called by the source item's goto action; a null redirection is ignored.
            QuestUIHelper.QuestDirection(red);
        }
    }

    void onCommentClick(GameObject go)
    {
        if (curStone == null)
            return;

        // The panel is activated before RenewData loads the stone's comments.
        UnityHelper.SetGOActive(CommentList, true);
        CommentList.RenewData(Destiny.Game.CommentType.Stone, curStone.StoneSource.StoneID);
    }

}
