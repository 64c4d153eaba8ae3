using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// One guild system notice in the guild feed: the event's text and its time.
/// </summary>
public class GuildSystemMsgItem : MonoBehaviour, IDataFill
{
    public UILabel txtContent;
    public UILabel txtTime;

    public void SetData(object obj)
    {
        IGuildMessage message = obj as IGuildMessage;
        if (message == null)
        {
            return;
        }
        // The event text is the message type's translation, filled with the operator's name and
        // the '_' separated values of its data.
        List<object> args = new List<object>();
        GuildOperateMessage operate = message as GuildOperateMessage;
        if (operate != null)
        {
            args.Add(operate.OperatorGamerName);
            if (!string.IsNullOrEmpty(operate.Data))
            {
                args.AddRange(operate.Data.Split('_'));
            }
        }
        txtContent.text = string.Format(TranslationHelper.Translate("GuildMessageType_" + message.Type), args.ToArray());
        txtTime.text = message.Date.IsToday() ? message.Date.ToString("HH:mm:ss") : message.Date.ToString("yyyy-MM-dd");
    }
}
