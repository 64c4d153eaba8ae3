/*
 * Shows one arena buff's icon and a defense or attack caption, hiding itself when given no
 * ability, and shows the ability tip while the icon is held down.
 */
using Destiny.Game;
using UnityEngine;


/// <summary>
/// 增益奖励项
/// </summary>
public class ArenaBuffIcon : MonoBehaviour
{
    public UISprite spIcon;
    public UILabel txtBuffType;
    Ability mAbility = null;
    void Start()
    {
        UIEventListener.Get(gameObject).onPress = onIconPress;
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="ability"></param>
    public void SetData(Ability ability)
    {
        // A null ability hides the whole object; mAbility keeps whatever ability was set before.
        if (ability == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }
        mAbility = ability;
        UnityHelper.SetGOActive(this, true);
        UIHelper.SetIcon(spIcon, ability.Data.Icon, "S_10", 0, 0);
        if (txtBuffType != null)
            txtBuffType.text = TranslationHelper.Translate(ArenaUIHelper.CheckArenaBuffType(ability.AbilityID) == 0 ? "Msg_BUFFFY" : "Msg_BUFFGJ"); //0:防御 1:攻击
    }
    void onIconPress(GameObject go, bool isPress)
    {
        // Pressing shows the tip for the last ability set, and releasing hides it.
        if (isPress)
        {
            Ability_UI temp = new Ability_UI(mAbility);
            Tip.ShowAbilityTip(temp, go,TipPosition.Crosswise);
        }
        else
            Tip.Hide();
    }
}
