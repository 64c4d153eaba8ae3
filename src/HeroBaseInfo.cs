/*
 * Shows one hero's portrait, name, title and star row, and spawns a draggable 3D model under a
 * parent transform; clicks on the model play voice lines. Awake caches the shaders the two
 * textures start with, so each refresh can put them back after the textures are swapped.
 * RenewHeroData redraws everything and rebuilds the model, while RenewHeroBaseInfo only redraws
 * the stars. Both store the hero that RenewModel and model clicks reuse later. The model is torn
 * down before each rebuild and when the object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Destiny;
using Destiny.Game;

public class HeroBaseInfo : MonoBehaviour
{
    public Transform HeroModelParent;
    public ModelDragRoll HeroModelDrag;
    public UITexture txtHeroModel;
    public UILabel NameLabel;
    public UILabel TitleLabel;
    public UITexture BigTexture;
    public List<UISprite> ListStar;
    public Transform StarRoot;
    public GameObject LevelupEffect;
    HeroWindowController _controller;
    Hero displayHero;
    bool isClick;
    Shader bgShader, modelShader;
    int shortVoiceTimes;
    void Awake()
    {
        // Cached before any refresh, so RenewHeroData and ShowHeroModel can reapply the starting
        // shader after the textures change.
        bgShader = BigTexture.shader;
        modelShader = txtHeroModel.shader;
    }
    // Use this for initialization
    void Start()
    {
        _controller = FindObjectOfType<HeroWindowController>();
        UIEventListener.Get(HeroModelDrag.gameObject).onClick = OnModelClick;
    }

    void OnDisable()
    {
        // The level-up effect is hidden here so it is not left showing when the panel is enabled
        // again.
        isClick = false;

        if (LevelupEffect != null)
        {
            LevelupEffect.SetActive(false);
        }
    }

    void OnDestroy()
    {
        HideHeroModel();
    }

    public void RenewModel()
    {
        // Rebuilds from the last hero passed to RenewHeroData or RenewHeroBaseInfo, and does
        // nothing before either of them has run.
        if (displayHero != null)
        {
            RenewHeroData(displayHero);
        }
    }

    public void RenewHeroData(Hero hero, HeroUIType uiType = HeroUIType.Normal)
    {
        isClick = false;
        displayHero = hero;
        // Restarting the count means a newly shown hero again plays four short voice lines before
        // the first long one.
        shortVoiceTimes = 0;
        //角色大图
        Texture2D texHero = TextureLoadManager.GetTexture("HeadImg/" + hero.Mob.Icon + "_Img");
        BigTexture.mainTexture = texHero;
        if (bgShader != null)
        {
            BigTexture.shader = bgShader;
        }

        NameLabel.text = hero.Data.Name;
        TitleLabel.text = hero.Data.Title;
        //样式
        int num = ListStar.Count;
        // A star level of zero falls back to the initial star level. For example, StarLevel 0 with
        // InitialStarLevel 3 lights stars 0, 1 and 2 and hides the rest. Star levels above
        // ListStar.Count show every star and no more.
        int heroStar = hero.StarLevel == 0 ? hero.Data.InitialStarLevel : hero.StarLevel;
        for (int i = 0; i < num; i++)
        {
            NGUITools.SetActive(ListStar[i].gameObject, i < heroStar);
        }
        // Lays the table out again after the toggling, so the visible stars close up.
        UnityHelper.RepositionUITable(StarRoot.gameObject);
        ShowHeroModel(hero);
    }

    public void RenewHeroBaseInfo(Hero hero, HeroUIType uiType = HeroUIType.Normal)
    {
        isClick = false;
        displayHero = hero;
        //样式
        int num = ListStar.Count;
        int heroStar = hero.StarLevel == 0 ? hero.Data.InitialStarLevel : hero.StarLevel;
        for (int i = 0; i < num; i++)
        {
            NGUITools.SetActive(ListStar[i].gameObject, i < heroStar);
        }
        UnityHelper.RepositionUITable(StarRoot.gameObject);
    }

    /// <summary>
    ///实例化英雄模型
    /// </summary>
    /// <param name="hero"></param>
    void ShowHeroModel(Hero hero)
    {
        // Clears the previous model first, so only one model sits under HeroModelParent.
        HideHeroModel();
        GameObject modelGo = ModelHelper.CreateModel(hero.Mob.MobID, Vector3.zero, HeroModelParent, Layer.HeroSkill, hero.FashionID);
        ModelHelper.SetModelOutline(modelGo, false);

        List<string> anims = HeroHelper.GetAnimateNameList(hero.HeroID);
        HeroModelDrag.SetAnimate(anims);

        HeroModelDrag.Reset();

        if (modelShader != null)
        {
            txtHeroModel.shader = modelShader;
        }
    }
    /// <summary>
    /// 隐藏英雄模型
    /// </summary>
    void HideHeroModel()
    {
        try
        {
            if (HeroModelParent == null) return;
            // The child count is read once. Unity's Destroy takes effect at the end of the frame,
            // so the children keep their indices while this loop runs.
            for (int i = 0, icount = HeroModelParent.childCount; i < icount; i++)
            {
                if (HeroModelParent.GetChild(i) != null)
                {
                    Destroy(HeroModelParent.GetChild(i).gameObject);
                }
            }
            if (HeroModelParent != null)
            {
                // Zeroes the parent's rotation, so the next model starts unrotated.
                HeroModelParent.localEulerAngles = Vector3.zero;
            }

        }
        catch (Exception e)
        {
            // Exceptions are logged and swallowed, so teardown from OnDestroy does not throw.
            Logger.Log(e.ToString());
        }
    }

    void OnModelClick(GameObject go)
    {
        if (displayHero != null)
        {
            playRandomVoice();
        }
    }

    void playRandomVoice()
    {
        // With the counter starting at 0, clicks 1 to 4 pass "0" and raise the count to 4. Click 5
        // passes "1" and resets the count, so every fifth click sends "1".
        if (shortVoiceTimes >= 4)
        {
            MobHelper.TriggerUniqueVoice(displayHero.Mob, VoiceTriggerType.Voice_Leisure, 70f, "1", "Hero_Detail");
            shortVoiceTimes = 0;
        }
        else
        {
            MobHelper.TriggerUniqueVoice(displayHero.Mob, VoiceTriggerType.Voice_Leisure, 70f, "0", "Hero_Detail");
            shortVoiceTimes++;
        }
    }
}
