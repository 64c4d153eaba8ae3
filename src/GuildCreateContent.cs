using UnityEngine;

/// <summary>
/// Panel for founding a guild: a name, a badge from the badge picker, and the cost in diamonds;
/// beside it the guilds to join instead.
/// </summary>
public class GuildCreateContent : EffectAnimator
{
    public UIInput txtName;
    public UISprite spIcon;
    public UILabel txtCost;
    public GameObject BtnIcon;
    public GameObject BtnCreate;
    public GuildContent GuildList;

    private int curIcon = 1;

    private void Start()
    {
        UIEventListener.Get(BtnIcon).onClick = OnIconClick;
        UIEventListener.Get(BtnCreate).onClick = OnCreateClick;
        txtCost.text = GlobalVar.CreateGuildRMBValue.ToString();
        Destiny.Game.UIHelper.SetIcon(spIcon, "GuildBadge_" + curIcon, "GuildBadge_1", 0, 0);
    }

    private void OnIconClick(GameObject go)
    {
        GuildUI.Instance.ShowBadgeCtx(OnChooseIconHandler, transform);
    }

    private void OnChooseIconHandler(int index)
    {
        curIcon = index;
        Destiny.Game.UIHelper.SetIcon(spIcon, "GuildBadge_" + index, "GuildBadge_1", 0, 0);
    }

    private void OnCreateClick(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.GuildCreate, txtName.value, curIcon.ToString());
    }
}
