/*
 * Lobby for challenging a monster. RenewChallengeGamer records the monster tag and checks whether
 * the local gamer is first in the challenge list: only that gamer sees the confirm button, and the
 * others see tips instead. It then fills one team slot per challenger. Join, Leave and
 * RenewFormation apply incoming changes only when they concern the current monster or when no
 * monster is selected. Formation heroes fill the listTransHeroOuter slots, and each team item is
 * given the index of every formation hero. Hero clicks in either list send set-formation requests,
 * and disabling the panel notifies the operation controller.
 */
using Destiny.Core;
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Mijing;
using Destiny.Game;

public class MijingTeamContent : EffectAnimator
{
    #region Controls Property

    public List<Transform> listTransHeroOuter;

    public List<Transform> listTransGamerOuter;

    public GameObject BtnConfirm;

    public Transform transTips;

    public GameObject BtnClose;

    #endregion

    #region Local Cache

    /// <summary>
    /// 秘境怪物队伍预览英雄Item
    /// </summary>
    private List<MijingFormationHeroItem> list_heroItems;
    /// <summary>
    /// 秘境怪物队伍预览玩家Item
    /// </summary>
    private List<MijingTeamItem> list_teamItems;

    /// <summary>
    /// The list from the last RenewFormation, held by reference and edited directly by the click
    /// handlers.
    /// </summary>
    private List<MiJingChallengeHero> listFormationGamerHero;

    /// <summary>
    /// 当前选择的怪物tag
    /// </summary>
    private string curMonsterTag = string.Empty;

    /// <summary>
    /// True only when the local gamer is first in the challenge list; it is passed to each team
    /// slot and chooses between the button and the tips.
    /// </summary>
    private bool isFirst = false;

    #endregion

    #region Mono

    void Start()
    {
        UIEventListener.Get(BtnConfirm).onClick = OnConfirmClick;
        UIEventListener.Get(BtnClose).onClick = OnCloseClick;
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
    }

    #endregion

    #region Method

    /// <summary>
    /// 选择怪物后初始化布阵数据
    /// </summary>
    /// <param name="monster"></param>
    public void RenewChallengeGamer(MiJingMonster monster)
    {
        // Activates the panel before any slot is filled.
        if (!isActiveAndEnabled) { NGUITools.SetActive(gameObject, true); }
        curMonsterTag = monster.Tag;

        MiJingChallangeGamer first = CollectionHelper.Get(monster.ChallengeList, 0);
        isFirst = first != null && first.GamerID.ToString() == LocalCache.Gamer.GamerID;

        BtnConfirm.transform.localScale = isFirst ? Vector3.one : Vector3.zero;
        transTips.localScale = isFirst ? Vector3.zero : Vector3.one;

        // Hides every slot first, so slots left from a larger earlier list do not stay visible.
        if (list_teamItems != null)
            for (int jj = 0; jj < list_teamItems.Count; jj++)
                NGUITools.SetActive(CollectionHelper.Get(list_teamItems, jj).gameObject, false);

        // Each challenger's slot index is its position in the challenge list.
        for (int i = 0, length = monster.ChallengeList.Count; i < length; i++)
            renewData(CollectionHelper.Get(monster.ChallengeList, i), i);
    }

    /// <summary>
    /// 有玩家加入
    /// </summary>
    /// <param name="gamer"></param>
    /// <param name="index"></param>
    public void Join(string monsterTag, MiJingChallangeGamer gamer, int index)
    {
        // An empty tag means no monster is selected, so any update is accepted.
        if (curMonsterTag != string.Empty && curMonsterTag != monsterTag) { return; }

        renewData(gamer, index);
    }
    /// <summary>
    /// 有玩家离开
    /// </summary>
    /// <param name="monsterTag"></param>
    /// <param name="gamerID"></param>
    public void Leave(string monsterTag, string gamerID)
    {
        if (curMonsterTag != string.Empty && curMonsterTag != monsterTag) { return; }

        // list_teamItems is only created once a gamer slot is built, so there is nothing to
        // reset before RenewChallengeGamer or Join has run.
        if (list_teamItems == null) { return; }
        // A gamer with no matching slot is ignored.
        MijingTeamItem item = list_teamItems.Find(t => t.GamerID == gamerID);
        if (item != null) item.Reset();
    }

    /// <summary>
    /// 刷新玩家布阵队伍
    /// </summary>
    public void RenewFormation(string monsterTag, List<MiJingChallengeHero> listHero)
    {
        if (curMonsterTag != string.Empty && curMonsterTag != monsterTag) return;

        listFormationGamerHero = listHero;

        if (list_heroItems != null)
        {
            for (int i = 0; i < list_heroItems.Count; i++)
                NGUITools.SetActive(CollectionHelper.Get(list_heroItems, i).gameObject, false);
        }

        if (list_teamItems != null)
        {
            // Clears the hero indexes on all team items before the loop below assigns them again.
            list_teamItems.ForEach(t => t.ResetHeroIndex());
        }

        for (int i = 0; i < listHero.Count; i++)
        {
            MiJingChallengeHero chHero = CollectionHelper.Get(listHero, i);
            MijingFormationHeroItem item = _getHeroItem(i, CollectionHelper.Get(listTransHeroOuter, i));
            item.SetData(chHero);

            if (list_teamItems != null)
            {
                // Each team item is given every formation hero together with its formation
                // position i.
                list_teamItems.ForEach(t => t.SetHeroIndex(chHero, i));
            }
        }
    }

    /// <summary>
    /// 刷新其它玩家布阵队伍
    /// </summary>
    private void renewData(MiJingChallangeGamer challangeGamer, int index)
    {
        // A negative index or a gamer missing from the cache leaves the slots unchanged.
        if (index < 0) { return; }

        MiJingGamer gamer = CollectionHelper.Get(MijingCache.Instance.DictGamerIDToData, challangeGamer.GamerID.ToString());
        if (gamer == null) { return; }

        MijingTeamItem teamItem = _getTeamItem(index, CollectionHelper.Get(listTransGamerOuter, index));
        teamItem.SetData(gamer, isFirst, 0);
    }

    /// <summary>
    /// 点击确认，开始战斗
    /// </summary>
    /// <param name="go"></param>
    void OnConfirmClick(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.MiJingEnterMonsterBattle, MijingCache.Instance.MijingInfo.UniqueID, curMonsterTag);
    }

    public void OnCloseClick(GameObject go)
    {
        Confirm.Show(TranslationHelper.Translate("Msg_TCTS") + "", TranslationHelper.Translate("Msg_QRTCDW") + "？", () =>
        {
            // The leave request is sent before the tag is cleared, so it still carries the
            // monster's tag. Afterwards, updates for any monster are accepted again.
            Close(null);
            ClientHelper.SendRequest(this, GameRequestType.MiJingLeaveBattleGamer, MijingCache.Instance.MijingInfo.UniqueID, curMonsterTag);
            curMonsterTag = string.Empty;
        });
    }

    /// <summary>
    /// 点击我的队伍里的英雄
    /// </summary>
    /// <param name="challengeHero"></param>
    private void OnMijingHeroClickHandler(MiJingChallengeHero challengeHero)
    {
        if (listFormationGamerHero == null) { listFormationGamerHero = new List<MiJingChallengeHero>(); }

        // Toggles the hero: if present, every matching entry is removed and false is sent; if
        // absent, it is added and true is sent. The local list changes at once, before any
        // RenewFormation arrives.
        bool isContains = CollectionHelper.Has(listFormationGamerHero, t => t.GamerID == challengeHero.GamerID && t.HeroID == challengeHero.HeroID);
        if (isContains)
        {
            listFormationGamerHero.RemoveAll(h => h.HeroID == challengeHero.HeroID && h.GamerID == challengeHero.GamerID);
            ClientHelper.SendRequest(this, GameRequestType.MiJingSetBattleFormation, MijingCache.Instance.MijingInfo.UniqueID, curMonsterTag, challengeHero.GamerID.ToString(), challengeHero.HeroID, false);
        }
        else
        {
            listFormationGamerHero.Add(challengeHero);
            ClientHelper.SendRequest(this, GameRequestType.MiJingSetBattleFormation, MijingCache.Instance.MijingInfo.UniqueID, curMonsterTag, challengeHero.GamerID.ToString(), challengeHero.HeroID, true);
        }
    }

    /// <summary>
    /// 点击布阵界面的英雄
    /// </summary>
    /// <param name="hero"></param>
    private void OnFormationHeroClickHandler(MiJingChallengeHero hero)
    {
        bool isContains = CollectionHelper.Has(listFormationGamerHero, t => t.GamerID == hero.GamerID && t.HeroID == hero.HeroID);
        if (isContains) { listFormationGamerHero.Remove(hero); }

        // A removal request (false) is sent whether or not the hero was found in the local list.
        ClientHelper.SendRequest(this, GameRequestType.MiJingSetBattleFormation, MijingCache.Instance.MijingInfo.UniqueID, curMonsterTag, hero.GamerID.ToString(), hero.HeroID, false);
    }

    #endregion

    #region Private

    /// <summary>
    /// 获取秘境怪物队伍预览英雄Item
    /// </summary>
    /// <returns></returns>
    private MijingFormationHeroItem _getHeroItem(int index, Transform tOuter)
    {
        if (list_heroItems == null) { list_heroItems = new List<MijingFormationHeroItem>(); }

        // The item is taken or created at this index in list_heroItems, parented under the slot's
        // outer transform.
        var item = UnityHelper.CreateComponent<MijingFormationHeroItem>(list_heroItems, index, "UI/Components/MiJing/MijingFormationHeroItem", tOuter);
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        item.OnHeroClickEvent = OnFormationHeroClickHandler;
        if (!item.isActiveAndEnabled) NGUITools.SetActive(item.gameObject, true);   // 初始非激活

        return item;
    }

    /// <summary>
    /// 获取秘境怪物队伍预览玩家Item
    /// </summary>
    /// <returns></returns>
    private MijingTeamItem _getTeamItem(int index, Transform tOuter)
    {
        if (list_teamItems == null) { list_teamItems = new List<MijingTeamItem>(); }

        var item = UnityHelper.CreateComponent<MijingTeamItem>(list_teamItems, index, "UI/Components/MiJing/MijingTeamItem", tOuter);
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // The waiting label sits under the slot's outer transform, not under the item.
        item.TransWaitLabel = tOuter.FindChild("Label_Wait");
        item.OnMijingHeroChoose = OnMijingHeroClickHandler;

        if (!item.isActiveAndEnabled) NGUITools.SetActive(item.gameObject, true);   // 初始非激活

        return item;
    }

    #endregion

}
