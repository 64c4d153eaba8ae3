/*
 * One row in a list of opponents to pick from. SetData keeps the opponent, stops on null, and
 * otherwise shows the avatar, difficulty, coin value, name, power and one hero per slot transform.
 * Confirm stores the opponent's fighting value in LocalCache and opens the VoidTest formation
 * window with the opponent index and the player's void hero list.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny;
using Destiny.Framework;

public class VoidEnemyListItem : MonoBehaviour
{
    public GamerAvatarIcon gamerAvtar;

    public UILabel txtGamerName;

    public UILabel txtType;

    public UILabel txtPower;

    //jinfen
    public UILabel txtJinfen;

    public GameObject btnConfirm;

    public List<Transform> listTransOuter;

    void Start()
    {
        UIEventListener.Get(btnConfirm).onClick = OnTargetEnemyClick;
    }

    /// <summary>
    /// Set even when SetData gets null. That row then ignores confirm clicks but keeps its earlier
    /// labels.
    /// </summary>
    private VoidTestOpponent curOpponentData;

    void OnTargetEnemyClick(GameObject go)
    {
        if (curOpponentData != null)
        {
            LocalCache.EnemyFighting = curOpponentData.BattleGamer.Fighting;
            WindowManager.OpenFormationWindow(WindowType.Formation, false, FormationType.VoidTest, curOpponentData.Index, LocalCache.Gamer.VoidTestData.HeroList);
        }
    }

    /// <summary>
    /// Hero items for the slot transforms, passed with the slot index to
    /// UnityHelper.CreateComponent.
    /// </summary>
    private List<HeroContentItem> listHeroItem = new List<HeroContentItem>();

    public void SetData(VoidTestOpponent opponentData)
    {
        curOpponentData = opponentData;
        if (opponentData == null)
        {
            return;
        }
        gamerAvtar.SetBattleGamer(opponentData.BattleGamer);
        setType(opponentData.Type);
        txtJinfen.text = opponentData.Coin.ToString();
        txtGamerName.text = opponentData.BattleGamer.Name;
        txtPower.text = opponentData.BattleGamer.Fighting.ToString();

        List<BattleHeroInfo> listHero = opponentData.BattleGamer.HeroInfoList;
        int outSize = listTransOuter.Count;
        // One pass per slot. Heroes beyond the slot count are dropped, and slots beyond the hero
        // count are hidden.
        for (int i = 0; i < outSize; i++)
        {
            HeroContentItem heroItem = _getHeroItem(i, listTransOuter.Get(i));
            if (opponentData.BattleGamer.HeroInfoList.Count > i)
            {
                BattleHeroInfo bh = opponentData.BattleGamer.HeroInfoList.Get(i);
                Hero_UI hero = new Hero_UI(bh, HeroUIType.Normal);
                heroItem.SetData(hero);
                NGUITools.SetActive(heroItem.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(heroItem.gameObject, false);
            }
        }
    }

    /// <summary>
    /// An unknown type leaves txtType as it was.
    /// </summary>
    private void setType(VoidTestOpponentType type)
    {
        switch (type)
        {
            case VoidTestOpponentType.Easy:
                txtType.text = "" + TranslationHelper.Translate("Msg_JDD") + "";
                break;
            case VoidTestOpponentType.Normal:
                txtType.text = "" + TranslationHelper.Translate("Msg_PTD") + "";
                break;
            case VoidTestOpponentType.Hard:
                txtType.text = "" + TranslationHelper.Translate("Msg_KND") + "";
                break;
            default:
                break;
        }
    }

    private HeroContentItem _getHeroItem(int index, Transform tOuter)
    {
        HeroContentItem item = UnityHelper.CreateComponent(listHeroItem, index, "UI/Components/Hero/HeroContentItem", tOuter);
        // Zeroes the item's local rotation, so it takes the slot's orientation.
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        return item;
    }
}
