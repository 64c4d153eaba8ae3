using UnityEngine;


using System;
using Destiny.Framework;
using Destiny.Game;

public class GameValueSprite : MonoBehaviour
{
    public UISprite spValue;

    public UILabel ValueLabel;
    public UILabel MaxValueLabel;
    public GameValueType Type;
    GameObject btnJia;
    Action AddClickHandler;

    public Action<GameValueType> OnAddClick;

	void Start () 
    {
        btnJia = transform.Find("Button_Add").gameObject;
        UIEventListener.Get(btnJia).onClick = OnJiaClick;
        UIEventListener.Get(gameObject).onTooltip = onSpriteToolTip;
        Refresh();

        renewAddBtn();
	}

    void OnEnable()
    {
        Refresh();
    }

    void renewAddBtn()
    {
        switch (Type)
        {
            case GameValueType.LotteryTicket:
            case GameValueType.VoidTestCoin:
                UnityHelper.SetGOActive(btnJia, false);
                break;
        }
    }

    public void Refresh()
    {
        if(spValue!=null)
        {
            spValue.spriteName = UIHelper.GetCostTypeSpriteName(Type);
        }
        switch (Type)
        {
            case GameValueType.Money:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.Money);
                break;
            case GameValueType.RMB:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.RMB);
                break;
            case GameValueType.Energy:
                int maxenergy = GamerHelper.GetMaxEnergy(LocalCache.Gamer);
                string color = "[FFF0CB]";
                if (LocalCache.Gamer.Energy > maxenergy)
                {
                    color = "[29B1EA]";
                }
                ValueLabel.text = string.Format("{0}{1}[-]/[FFC600]{2}[-]", color, LocalCache.Gamer.Energy, maxenergy);
                break;
            case GameValueType.TechCoin:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.TechCoin);
                break;
            case GameValueType.ForgeCoin:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.ForgeCoin);
                break;
            case GameValueType.ForgeCoinBlue:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.ForgeCoinBlue);
                break;
            case GameValueType.ForgeCoinPurple:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.ForgeCoinPurple);
                break;
            case GameValueType.PvPToken:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.PvPToken);
                break;
            case GameValueType.GuildCoin:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.GuildCoin);
                break;
            case GameValueType.StoneCoin:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.StoneCoin);
                break;
            case GameValueType.LotteryTicket:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.LotteryTicket);
                break;
            //武魂
            case GameValueType.GodFood:
                ItemSource normFood = PetHelper.NormalGodFood;
                int num = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, normFood.ItemID);
                ValueLabel.text = MathHelper.ToDigital(num);
                break;
            case GameValueType.VoidTestCoin:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.VoidTestCoin);
                break;
            case GameValueType.ReputationCoin:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.ReputationCoin);
                break;
            case GameValueType.AchievementPoint:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.AchievementPoint);
                break;
            case GameValueType.RankingPoint:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.RankingPoint);
                break;
            case GameValueType.OmnesFragment:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.OmnesFragment);
                break;
            case GameValueType.PowerSource:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.PowerSource);
                break;
            case GameValueType.FashionCoin:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.FashionCoin);
                break;
            case GameValueType.TechModule:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.TechModule);
                break;
            case GameValueType.TechBreakCoin:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.TechBreakCoin);
                break;
            case GameValueType.CanteenCoin:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.CanteenCoin);
                break;
            case GameValueType.SmithyCoin:
                ValueLabel.text = MathHelper.ToDigital(LocalCache.Gamer.SmithyCoin);
                break;
            case GameValueType.ChallengeTimes:
                break;
            case GameValueType.AbilityPoint:
                break;
        }
    }

    public void RefreshValue(int current, int max, Action addHandler)
    {
        ValueLabel.text =current.ToString();
        MaxValueLabel.text = "/" + max;
        if (addHandler != null)
        {
            AddClickHandler = addHandler;
        }
    }

    public  void AddClickAction(Action addHandler)
    {
        this.AddClickHandler = addHandler;
    }

    private void OnJiaClick(GameObject go)
    {
        if (AddClickHandler != null)
        {
            AddClickHandler();
        }
        if (OnAddClick != null)
        {
            OnAddClick(Type);
        }
    }

    void onSpriteToolTip(GameObject go, bool isToolTip)
    {
        if (Type != GameValueType.Energy)
        {
            return;
        }
        if (isToolTip)
        {
            Tip.ShowEnergyTips(go, TipPosition.Crosswise, true);
        }
        else
        {
            Tip.Hide();
        }
    }
}
