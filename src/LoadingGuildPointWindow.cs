/*
 * Loading screen for a guild point battle that fills in attacker and defender panels from the
 * cached battle info and shows a percentage progress bar. Start registers the window with
 * ClientNotifier and OnDestroy removes it, so it can receive calls such as SetProgress while
 * alive. PlayIn shows the window and starts the loading a frame later. PlayOut destroys the whole
 * guild point root.
 */
using UnityEngine;
using System.Collections;
using Destiny.Game;
using Destiny.Framework;
using System.Collections.Generic;

public class LoadingGuildPointWindow : MonoBehaviour
{
    public UILabel txtDefenseName;
    public UILabel txtDefenseGuildName;
    public UILabel txtDefenseDominance;
    public UISprite spDefenseGuildIcon;
    public List<HeroItem> defenseHeros;

    public UILabel txtAttackName;
    public UILabel txtAttackGuildName;
    public UILabel txtAttackDominance;
    public UISprite spAttackGuildIcon;
    public List<HeroItem> attackHeros;

    public ProgressBar LoadingProgress;

    private int currentProgress;

    public UILabel lblAttackGroupName;
    public UILabel lblDefendGroupName;

    void Start()
    {
        ClientNotifier.GetInstance().Bind<LoadingGuildPointWindow>(this);
        LoadingProgress.SetText("0%", 0f);
        SetBattleInfo();
    }
    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<LoadingGuildPointWindow>(this);
    }


    public void SetProgress(int progress)
    {
        // Progress only moves forward: after 40, a call with 30 is ignored, while 55 sets the
        // label to "55%" and the bar to 0.55.
        if (progress <= currentProgress)
        {
            return;
        }
        currentProgress = progress;
        LoadingProgress.SetText(string.Format("{0}%", progress), progress / 100f);
    }

    /// <summary>
    /// 释放资源需要等一帧
    /// </summary>
    public void PlayIn(bool loadAddition = true)
    {
        NGUITools.SetActive(gameObject, true);
        if (loadAddition)
        {
            // When loadAddition is false the window is only shown and no loading starts.
            StartCoroutine(yieldToIn());
        }
    }
    IEnumerator yieldToIn()
    {
        yield return 0;
        LoadManager.ExecuteLoading();
    }

	public void PlayOut()
	{
		Destroy(LoadManager.GuildPointRoot.gameObject);
	}

    IEnumerator yieldToOut()
    {
        yield return 0;
        LoadManager.DestroyLoading();
    }


    #region 根据战报消息，进行头像的设置

    private void SetBattleInfo()
    {
        BattleInfo info = BattleCache.GetInstance().BattleInfo;
        if (info == null)
        { 
            // With no cached battle info the labels keep their prefab values.
            return; 
        }

        List<BattleGroupInfo> list = info.GroupList;
        list.ForEach(t =>
        {
            SetGroupData(t);
        });      
    }

    private void SetGroupData(BattleGroupInfo data)
    {
        if (data == null)
        {
            return;
        }

        // Group 1 fills the attack panel; any other group value fills the defence panel.
        if (data.Group == 1)//进攻组
        {
            this.txtAttackName.text = TranslationHelper.Translate("Msg_JGWJ") + "：" + data.ControllerName;
            this.txtAttackGuildName.text = data.GuildName;
            // The badge sprite name is "GuildBadge_" plus the guild's icon id, and "GuildBadge_0"
            // is passed as the second name.
            UIHelper.SetIcon(this.spAttackGuildIcon, "GuildBadge_" + data.GuildIcon, "GuildBadge_0", 0, 0);
            // A ratio of 0.4567 shows as "45.67%".
            this.txtAttackDominance.text = (data.ReputationRatio * 100).ToString("f2") + "%";

            // Each UI slot takes the hero at the same index, so the slot count caps how many
            // heroes show. When CollectionHelper.Get yields null for an index, that slot is
            // hidden.
            for (int index = 0; index < attackHeros.Count; index++)
            {
                HeroItem hi = CollectionHelper.Get(attackHeros, index);
                BattleHeroInfo bHeroInfo = CollectionHelper.Get<BattleHeroInfo>(data.HeroInfoList, index);
                if (bHeroInfo != null)
                {
                    hi.SetData(new Hero_UI(bHeroInfo, HeroUIType.ItemUse));
                }
                else
                {
                    UnityHelper.SetGOActive(hi, false);
                }
            }
            UIHelper.SetFormationGroupInfo(lblAttackGroupName, data.FormationGroupID, data.FormationGroupLevel);
        }
        else//防守组
        {
            // Same steps as the attack branch, applied to the defence labels, icon, hero slots and
            // group label.
            this.txtDefenseName.text = TranslationHelper.Translate("Msg_FSWJ") + "：" + data.ControllerName;
            this.txtDefenseGuildName.text = data.GuildName;
            UIHelper.SetIcon(this.spDefenseGuildIcon, "GuildBadge_" + data.GuildIcon, "GuildBadge_0", 0, 0);
            this.txtDefenseDominance.text = (data.ReputationRatio * 100).ToString("f2") + "%";

            for (int index = 0; index < defenseHeros.Count; index++)
            {
                HeroItem hi = CollectionHelper.Get(defenseHeros, index);
                BattleHeroInfo bHeroInfo = CollectionHelper.Get<BattleHeroInfo>(data.HeroInfoList, index);
                if (bHeroInfo != null)
                {
                    hi.SetData(new Hero_UI(bHeroInfo, HeroUIType.ItemUse));
                }
                else
                {
                    UnityHelper.SetGOActive(hi, false);
                }
            }
            UIHelper.SetFormationGroupInfo(lblDefendGroupName, data.FormationGroupID, data.FormationGroupLevel);
        }
    }
    #endregion
}
