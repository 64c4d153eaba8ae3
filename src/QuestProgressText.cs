/*
 * Renders one progress line of a quest. The text is shown with a "- " prefix, optionally followed
 * by a current/max count, and the count decides whether both labels get the completed colour and
 * outline.
 */
using UnityEngine;
using Destiny.Game;


public class QuestProgressText:MonoBehaviour,IDataFill
{
    public UILabel TxtProgressTxt;

    public UILabel TxtProgressNum;

    /// <summary>
    /// Marks the row complete only when current equals max. For example, 3/3 is complete while 2/3
    /// keeps the normal style; 0/0 also counts as complete.
    /// </summary>
    public void SetData(string txt,int current,int max)
    {
        TxtProgressTxt.text = "- " + txt;
        TxtProgressNum.text = string.Concat(current,"/", max);
        renewCompleteTxt(current == max);
    }

    /// <summary>
    /// Text-only row with an empty count, always shown in the normal style.
    /// </summary>
    public void SetData(string txt)
    {
        TxtProgressTxt.text = "- " + txt;
        TxtProgressNum.text = string.Empty;
        renewCompleteTxt(false);
    }

    private void renewCompleteTxt(bool isComplete)
    {
        TxtProgressTxt.color = isComplete ? UIHelper.CreateColor(this, 158, 255, 0, 255) : UIHelper.CreateColor(this, 65, 41, 24, 255);
        TxtProgressTxt.effectStyle = isComplete ? UILabel.Effect.Outline8 : UILabel.Effect.None;

        TxtProgressNum.color = isComplete ? UIHelper.CreateColor(this, 158, 255, 0, 255) : UIHelper.CreateColor(this, 65, 41, 24, 255);
        TxtProgressNum.effectStyle = isComplete ? UILabel.Effect.Outline8 : UILabel.Effect.None;
    }

    #region IDataFill 成员

    public void SetData(object obj)
    {
    }

    #endregion
}
