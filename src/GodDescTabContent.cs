/*
 * Fills a god's description tab from a Pet. SetData stores the pet, refreshes the ability board
 * and the description and brief labels, rebuilds the level and attribute rows, lays out the table
 * again and requests the comment count. The detail and comment buttons, wired in Start, open
 * panels that are created lazily under TransContent on first use and are then fed the stored pet.
 * SetData must therefore run before either button is clicked.
 */
using UnityEngine;
using Destiny.Game;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny;

#region System Namespace
#endregion

/// <summary>
/// 神 属性
/// </summary>
public class GodDescTabContent : MonoBehaviour
{
    public UIGrid gridAttOuter;

    public UILabel DescriptionLabel;
    public UILabel BriefLabel;

    public UIScrollView Scroller;

    public GodAbilityBoard abilityBoard;

    public UITable tableContent;

    public ButtonBase btnDetail;
    public ButtonBase btnComment;

    private List<GodLevelAttrLabel> listAttLabel = new List<GodLevelAttrLabel>();

    private bool hasSetColor = false;
    private Color defaultColor;
    private Color greenColor;

    private Pet mPet;

    [HideInInspector]
    public Transform TransContent;
    private GodAttrDetailContent _attDetailContent;
    private CommentListContent _commentList;

    void Start()
    {
        UIEventListener.Get(btnDetail.gameObject).onClick = onAttDetailClick;
        UIEventListener.Get(btnComment.gameObject).onClick = onCommentClick;
    }

    public void SetData(Pet pet)
    {
        mPet = pet;
        abilityBoard.RenewData(pet);

        DescriptionLabel.text = pet.Data.Description;
        BriefLabel.text = pet.Data.Brief;

        // Rows are rebuilt before the table is repositioned, so the new layout includes them.
        renewAttData();
        tableContent.Reposition();

        if (pet != null)
        {
            // Requests the comment count for this pet as CommentType.Pet; the comment button's
            // CommentNumLabel is bound to the same PetID.
            ClientHelper.SendRequest(this, GameRequestType.QueryCommentNumber, new object[] { (int)CommentType.Pet, pet.PetID });
            btnComment.txtNum.GetComponent<CommentNumLabel>().SourceID = pet.PetID;
            btnComment.SetGOActive(GlobalVar.IsSystemCommentOpen);
		}
    }

    /// <summary>
    /// Slot 0 of the grid always holds the level row, showing the current level and level + 1.
    /// Slots 1..n hold one row per attribute, pairing the value at the current level with the value
    /// at the next level by list position. Example: a pet with three attributes fills slots 0 to 3.
    /// </summary>
    private void renewAttData()
    {
        int index = 0;
        GodLevelAttrLabel attLabel = _getAttLabel(index);
        attLabel.SetLevel(mPet.Level, TranslationHelper.Translate("Msg_TSDJ"));
        List<AttributeValue> curAtts = PetHelper.GetPetLevelAttributeList(mPet.Data, mPet.Level);
        List<AttributeValue> nextAtts = PetHelper.GetPetLevelAttributeList(mPet.Data, mPet.Level + 1);

        for (int i = 0, len = curAtts.Count; i < len; i++)
        {
            index++;
            attLabel = _getAttLabel(index);
            AttributeValue curAtt = curAtts.Get(i);
            AttributeValue nextAtt = nextAtts.Get(i);
            attLabel.SetData(curAtt, nextAtt);
        }
    }

    void onAttDetailClick(GameObject go)
    {
        AttDetailContent.SetGOActive(true);
        AttDetailContent.RenewAttribute(mPet);
    }

    void onCommentClick(GameObject go)
    {
        CommentList.SetGOActive(true);
        CommentList.RenewData(Destiny.Game.CommentType.Pet, mPet.PetID);
    }

    /// <summary>
    /// Gets the label for a grid slot by passing the index, the prefab path and the grid as parent
    /// to the list's CreateComponent helper.
    /// </summary>
    private GodLevelAttrLabel _getAttLabel(int index)
    {
        GodLevelAttrLabel item = listAttLabel.CreateComponent<GodLevelAttrLabel>(index, "UI/Components/God/GodLevelAttrLabel", gridAttOuter.transform);
        return item;
    }

    /// <summary>
    /// Created under TransContent on first access and cached after that, so TransContent must be
    /// set before the first detail click.
    /// </summary>
    private GodAttrDetailContent AttDetailContent
    {
        get 
        {
            if (_attDetailContent == null)
            {
                _attDetailContent = UnityHelper.CreateContent<GodAttrDetailContent>(this, "UI/Components/God/GodAttrDetailContent", TransContent);
            }
            return _attDetailContent;
        }
    }

    /// <summary>
    /// Follows the same lazy pattern as AttDetailContent, but is public so other code can reach the
    /// comment panel through it.
    /// </summary>
    public CommentListContent CommentList
    {
        get
        {
            if (_commentList == null)
            {
                _commentList = UnityHelper.CreateContent<CommentListContent>(this, "UI/Components/Common/CommentListContent", TransContent);
            }
            return _commentList;
        }
    }
}
