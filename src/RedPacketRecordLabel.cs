/*
 * Shows one red-packet reward entry, or hides the row when given null. The translated format
 * receives the value type's translated name and then the amount, and the time label shows the
 * reward time as hours, minutes and seconds.
 */
using System;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class RedPacketRecordLabel : MonoBehaviour, IDataFill
{
    public UILabel txtLog;
    public UILabel txtTime;

    public void SetData(object obj)
    {
        RedPacketRewardHistory history = (RedPacketRewardHistory)obj;
        if (history == null)
        {
            this.SetGOActive(false);
            return;
        }
        this.SetGOActive(true);
        txtLog.text = string.Format(
            TranslationHelper.Translate("Msg_CHBJL"),
            TranslationHelper.Translate(history.ValueType.EnumToString<GameValueType>()),
            history.Value);
        txtTime.text = history.RewardTime.ToString("HH:mm:ss");
    }
}
