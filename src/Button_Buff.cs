/*
 * Shows the gamer's canteen buff count and opens a buff tip when clicked.
 */
using UnityEngine;

public class Button_Buff : MonoBehaviour {
    public UILabel txtNumber;
    public bool NeedTip = true;
	void Start () {
        bool result = true;
        if (Destiny.Game.BattleCache.GetInstance() != null && Destiny.Game.BattleCache.GetInstance().BattleInfo
                    != null && Destiny.Game.BattleCache.GetInstance().BattleInfo.Type == Destiny.Game.BattleType.Arena) 
        {
            result = GlobalVar.EnableArenaCanteenBuff;
        }
        int mBuffCount = LocalCache.Gamer.CanteenData.BuffList.Count;
        // With NeedTip set, the object shows only when there is at least one buff and, in arena
        // battles, GlobalVar.EnableArenaCanteenBuff allows it. With NeedTip cleared it always
        // shows.
        UnityHelper.SetGOActive(this, (NeedTip && mBuffCount > 0 && result != false) || NeedTip == false);
        txtNumber.text = mBuffCount.ToString();

        if (mBuffCount > 0)
        {
            UIEventListener.Get(this.gameObject).onClick += onBuffClick;
        }
	}

    void onBuffClick(GameObject go)
    {
        if (NeedTip)
        {
            
            Tip.ShowBuffTip(string.Empty, string.Empty, go, TipPosition.Crosswise, true);
        }
    }

    public void SetNumber(int number)
    {
        // Adds the given number to the buff count and shows 0 for totals at or below zero, e.g. -5
        // with 2 buffs shows 0.
        number += LocalCache.Gamer.CanteenData.BuffList.Count;
        txtNumber.text = number <= 0 ? "0" : number.ToString();
    }
}
