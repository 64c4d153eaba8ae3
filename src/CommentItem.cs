/*
 * Displays one comment row in a list. SetData takes a Comment, hides the row when it is null, and
 * otherwise fills in the author, the text and the formatted creation date, then recolours the row
 * according to whether it is a system comment. The up and down buttons send vote requests carrying
 * the comment's unique ID. Their sprites show whether that ID is in the locally cached up or down
 * lists. Clicking the tips label passes the comment to OnEditAction, but only for non-system
 * comments. The button table is repositioned after each visibility change and on enable.
 */
using Destiny;
using Destiny.Core;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;
using System;


public class CommentItem : MonoBehaviour, IDataFill
{
    public UILabel txtGamer;
    public UITable tableTxtOuter;
    public UILabel txtCommentTime;
    public UILabel txtComment;

    public ButtonBase btnUp;
    public ButtonBase btnDown;
    public UILabel txtTips;

    public UILabel txtCommentNum;

    public UITable tableBtnOuter;

    public UISprite spTitleBG;
    public UISprite spContentBG;

    public GameObject btnObject;

    /// <summary>
    /// Invoked from the tips label click; while it is null, those clicks do nothing.
    /// </summary>
    public Action<Comment> OnEditAction;

    private Comment _commentData;

    private Color titleBG1;
    private Color titleBG2;
    private Color contentBG1;
    private Color contentBG2;

    private Color textColor1;
    private Color textColor2;

    /// <summary>
    /// Set inside initlizeColor, so the colour fields are built once, on the first SetData call,
    /// before IsSystem reads them.
    /// </summary>
    private bool hasInitlizeColor = false;


    void Start()
    {
        UIEventListener.Get(btnUp.gameObject).onClick = onUpBtnClick;
        UIEventListener.Get(btnDown.gameObject).onClick = onDownBtnClick;

        UIEventListener.Get(txtTips.gameObject).onClick = (go) =>
            {
                if (OnEditAction != null)
                {
                    if (_commentData != null && !_commentData.IsSystem)
                    {
                        OnEditAction(_commentData);
                    }

                }

            };
    }
    public void SetData(object obj)
    {
        if (!hasInitlizeColor)
        {
            initlizeColor();

        }


        // A null argument passes the cast and hides the row below; a non-Comment object makes the
        // cast throw.
        _commentData = (Comment)obj;

        if (_commentData == null) 
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }
        UnityHelper.SetGOActive(this, true);

        txtGamer.text =_commentData.GetTitle;
        txtComment.text = _commentData.GetContent;
        UIHelper.SetTransFormat(txtCommentTime, "Msg_PJSJ", DateTimeHelper.ToDisplay(_commentData.CreateTime, "yyyy-MM-dd"));

        // Vote state comes from the player's local cache rather than the comment, so the sprites
        // reflect this player's own votes.
        IsDown = LocalCache.Gamer.CommentData.DownCommentList.Has((t) => t == _commentData.UniqueID);
        IsUp = LocalCache.Gamer.CommentData.UpCommentList.Has((t) => t == _commentData.UniqueID);
        txtCommentNum.text = _commentData.Up.ToDigital();
        // For the player's own comments, the edit tip is shown and the down button is hidden.
        IsMine = _commentData.IsMine;
        IsSystem = _commentData.IsSystem;

        // Clears the IsImmUp flag once the row has been filled.
        if (_commentData.IsImmUp) _commentData.IsImmUp = false;

        tableBtnOuter.Reposition();
    }

    void OnEnable()
    {
        tableBtnOuter.Reposition();
    }


    void onUpBtnClick(GameObject go)
    {
        if (_commentData != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.UpComment, _commentData.UniqueID.ToString());
        }
    }
    void onDownBtnClick(GameObject go)
    {
        if (_commentData != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.DownComment, _commentData.UniqueID.ToString());
        }
    }

    public bool IsUp
    {
        set
        {
            btnUp.SetSprite(value ? "evaluate2_2" : "evaluate2_1");
        }
    }
    public bool IsDown
    {
        set
        {
            btnDown.SetSprite(value ? "evaluate1_2" : "evaluate1_1");
        }
    }

    public string GetUID
    {
        get
        {
            // Returns an empty string when no comment is bound.
            return _commentData == null ? string.Empty : _commentData.UniqueID.ToString();
        }
    }

    public bool IsMine
    {
        set
        {
            UnityHelper.SetGOActive(txtTips,value);
            UnityHelper.SetGOActive(btnDown, !value);
            tableBtnOuter.Reposition();
        }
    }
    public bool IsSystem
    {
        set
        {
            spTitleBG.color = value ? titleBG2 : titleBG1;
            spContentBG.color = value ? contentBG2 : contentBG1;
            // The body text turns white for non-system comments, unlike the other labels, which
            // use textColor1.
            txtComment.color = value ? textColor2 : Color.white;
            txtCommentTime.color = value ? textColor2 : textColor1;
            txtGamer.color = value ? textColor2 : textColor1;
            txtTips.color = value ? textColor2 : textColor1;

            // System comments hide btnObject entirely.
            UnityHelper.SetGOActive(btnObject, !value);
        }

    }

    private void initlizeColor()
    {
        hasInitlizeColor = true;
        // Channels are 0–255. Each content colour repeats its title RGB with alpha 130, so the
        // body background is semi-transparent over the same hue.
        titleBG1 = UIHelper.CreateColor(this, 87, 71, 61, 255);
        contentBG1 = UIHelper.CreateColor(this, 87, 71, 61, 130);
        titleBG2 = UIHelper.CreateColor(this, 79, 82, 92, 255);
        contentBG2 = UIHelper.CreateColor(this, 79, 82, 92, 130);

        textColor1 = UIHelper.CreateColor(this, 190, 146, 101, 255);
        textColor2 = UIHelper.CreateColor(this, 110, 209, 255, 255);
    }
}
