/*
 * Fills a player row through IDataFill with the avatar, name, guild line (translated prefix plus
 * full-width colon), power, and an online or left status chosen by HasLeft.
 */
using UnityEngine;
using Destiny.Game;

public class MijingPlayerItem : MonoBehaviour, IDataFill
{
    public GamerAvatarIcon gamerIcon;
    public UILabel txtName;
    public UILabel txtGuildName;
    public UILabel txtPower;
    public UILabel txtState;

    private MiJingGamer mData;
    public void SetData(object go)
    {
        mData = (MiJingGamer)go;
        // Null data returns early and leaves the previous texts in place.
        if (mData == null)
            return;
        gamerIcon.SetNormal(mData.Avatar, mData.VIPLevel, mData.AvatarAura);
        txtName.text = mData.Name;
        txtGuildName.text = TranslationHelper.Translate("Msg_GH")+"："+mData.GuildName;
        txtPower.text = mData.Fighting.ToString();
        txtState.text = mData.HasLeft == false ? TranslationHelper.Translate("Msg_ZX") : TranslationHelper.Translate("Msg_YLK");
    }
}
