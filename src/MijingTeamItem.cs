/*
 * Shows one gamer's team card for revive or challenge selection. SetData fills the avatar, level,
 * VIP badge and name, builds one hero item per hero into the matching listTransOuter slot, and
 * shows GoCannotSelect unless some hero is dead. Clicking the card toggles GoSelect and notifies
 * MijingUIRevive. Hero clicks from child items become a MiJingChallengeHero sent to
 * OnMijingHeroChoose. SetHeroIndex and ResetHeroIndex set or clear the pick markers on those
 * items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Mijing;

public class MijingTeamItem : MonoBehaviour
{
    public UISprite AvtarSprite;
    public UISprite AvtarAuraSprite;
    public UILabel LevelTxt;
    public UILabel txtVipLevel;
    public List<Transform> listTransOuter;
    public UILabel txtGamerName;
    public UISprite spStatus;
    public GameObject GoSelect;
    public GameObject GoCannotSelect;

    [HideInInspector]
    public string GamerID;

    [HideInInspector]
    public Transform TransWaitLabel;

    public Action<MiJingChallengeHero> OnMijingHeroChoose;

    public MiJingGamer MijingGamer;
    public int TeamIndex;

    private List<MijingTeamHeroItem> listHeroItem = new List<MijingTeamHeroItem>();
    private Transform vipParent;

    void Awake()
    {
        // The VIP label's parent transform is cached so that SetData can hide the whole VIP badge.
        if (txtVipLevel.parent != null)
        {
            vipParent = txtVipLevel.parent.transform;
        }
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnClickTeam;
    }

    void OnClickTeam(GameObject go)
    {
        // Missing or departed gamers are ignored, and an active GoCannotSelect blocks toggling.
        if (MijingGamer == null || MijingGamer.HasLeft || GoSelect == null) return;
        if (!GoCannotSelect.activeSelf)
        {
            if (GoSelect.activeSelf)
            {
                GoSelect.SetActive(false);
            }
            else
            {
                GoSelect.SetActive(true);
            }
            // The event carries the team index, then the new selected state.
            GameEvent evt = new GameEvent();
            evt.addArgs(TeamIndex);
            evt.addArgs(GoSelect.activeSelf);
            ClientNotifier.GetInstance().Notify<MijingUIRevive>(GameLogType.MijingSelectReviveTeam, evt);
        }
    }

    void OnDisable()
    {
        // Clearing GamerID makes SetHeroIndex match nothing until SetData runs again.
        GamerID = string.Empty;
    }

    public void SetData(MiJingGamer gamer, bool isCaptain, int pTeamIndex = 0)
    {
        MijingGamer = gamer;
        TeamIndex = pTeamIndex;

        // For a null or departed gamer only MijingGamer and TeamIndex change, and the card keeps
        // its old display.
        if (gamer == null || gamer.HasLeft) return;

        GamerID = gamer.GamerID.ToString();

        UIHelper.SetGamerHead(AvtarSprite, gamer.Avatar);
        UIHelper.SetGamerAvtarLua(AvtarAuraSprite, gamer.AvatarAura);

        LevelTxt.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J")+"", gamer.Level);

        if (vipParent != null)
        {
            // A VIP level of 0 hides the badge by scaling it to zero.
            vipParent.localScale = gamer.VIPLevel != 0 ? Vector3.one : Vector3.zero;
        }

        txtVipLevel.text = gamer.VIPLevel.ToString();
        txtGamerName.text = gamer.Name;

        int i = 0;
        // All existing hero items are hidden first; _getHeroItem reactivates one for each current
        // hero, so extra old items stay hidden.
        for (; i < listHeroItem.Count; i++)
        {
            NGUITools.SetActive(listHeroItem.Get(i).gameObject, false);
        }

        List<HPHero> heroList = gamer.HeroList;
        List<HeroDisplay> displayList = gamer.HeroDisplayList;

        bool hasHeroDead = false;
        for (int j = 0, jMax = heroList.Count; j < jMax; j++)
        {
            var hero = heroList[j];
            HeroDisplay display = displayList.Find(h => h.HeroID == hero.HeroID);
            if (heroList.Count > j)
            {
                MijingTeamHeroItem teamItem = _getHeroItem(j, listTransOuter.Get(j));
                teamItem.SetData(new Hero_UI(display, HeroUIType.Normal), hero);
                // isCaptain enables the hero items' colliders, so only then can heroes be clicked.
                teamItem.IsCaptain = isCaptain;
            }

            if (hero.HPRatio <= 0)
            {
                hasHeroDead = true;
            }
        }

        if (TransWaitLabel != null)
        {
            TransWaitLabel.localScale = Vector3.zero;
        }

        if (GoCannotSelect != null)
        {
            // The team is selectable only when at least one hero is dead. With all heroes alive,
            // the cannot-select overlay is shown.
            if (hasHeroDead)
            {
                GoCannotSelect.SetActive(false);
            }
            else
            {
                if (!GoCannotSelect.activeSelf)
                {
                    GoCannotSelect.SetActive(true);
                }
            }
        }
    }

    public void SetHeroIndex(MiJingChallengeHero hero, int index)
    {
        for (int i = 0; i < listHeroItem.Count; i++)
        {
            MijingTeamHeroItem item = listHeroItem.Get(i);
            // Both the gamer and the hero ID must match, because hero IDs can repeat across
            // gamers.
            if (GamerID == hero.GamerID.ToString() && item.HeroID == hero.HeroID)
            {
                item.SetSeleted(index);
            }
        }
    }

    public void ResetHeroIndex()
    {
        for (int i = 0; i < listHeroItem.Count; i++)
        {
            MijingTeamHeroItem item = listHeroItem.Get(i);
            item.Selected = false;
        }
    }

    void OnHeroChooseHandler(int HeroID)
    {
        if (OnMijingHeroChoose != null)
        {
            // new Guid requires GamerID to still hold the string set by SetData; an empty string
            // throws FormatException.
            OnMijingHeroChoose(new MiJingChallengeHero { GamerID = new Guid(GamerID), HeroID = HeroID });
        }
    }

    /// <summary>
    /// Shows the wait label again and deactivates the card.
    /// </summary>
    public void Reset()
    {
        if (TransWaitLabel != null)
        {
            TransWaitLabel.localScale = Vector3.one;
        }
        NGUITools.SetActive(gameObject, false);
    }
    
    MijingTeamHeroItem _getHeroItem(int index, Transform tOuter)
    {
        // Gets the item for this index from listHeroItem through the helper, under the given slot.
        // Its click handler, rotation and active state are reset on every call.
        var mijingTeamHeroItem = UnityHelper.CreateComponent<MijingTeamHeroItem>(listHeroItem, index,
                                                                                 "UI/Components/MiJing/MijingTeamHeroItem", tOuter);
        mijingTeamHeroItem.OnHeroClickEvent = OnHeroChooseHandler;
        mijingTeamHeroItem.transform.localRotation = Quaternion.Euler(Vector3.zero);
        if (!mijingTeamHeroItem.isActiveAndEnabled)
        {
            NGUITools.SetActive(mijingTeamHeroItem.gameObject, true);
        }
        return mijingTeamHeroItem;
    }
}
