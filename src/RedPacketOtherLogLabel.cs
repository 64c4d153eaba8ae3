/*
 * Fills one label with another player's red-packet entry. The translated format receives the
 * player name, the amount and the translated name of the value type, and a null record leaves the
 * text unchanged.
 */
using System;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class RedPacketOtherLogLabel : MonoBehaviour, IDataFill
{
    public UILabel txtLog;

    public void SetData(object obj)
    {
        RedPacketHistory history = (RedPacketHistory)obj;
        if (history == null) return;
        txtLog.text = string.Format(
            TranslationHelper.Translate("Msg_CHBQTWJJL"), 
            history.GamerName,
            history.Value,
            TranslationHelper.Translate(history.ValueType.EnumToString<GameValueType>()));
    }
}
