/*
 * Generic loading screen. On Start it clears the texture cache, picks a background, and sets the
 * tip text from LoadManager. Whether txtName is wired selects the mode: unassigned uses the
 * current LoadImg/ image, while assigned uses the current hero's portrait or fashion image and
 * shows the hero's name. Each mode falls back to a fixed texture when loading returns null.
 * Progress is forward-only, and PlayIn and PlayOut defer LoadManager's loading and teardown calls
 * by one frame.
 */
using System.Collections;
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using UnityEngine;

public class LoadingWindow : MonoBehaviour
{
    public UITexture BGTexture;
    public UILabel txtName;

    public UILabel TipsTxt;

    public ProgressBar LoadingProgress;
    private int currentProgress;
    /// <summary>
    /// Sounds in this list are stopped by unique key after teardown.
    /// </summary>
    private List<string> mobVoiceList;

    private void Start()
    {
        TextureLoadManager.ClearCache();
        LoadingProgress.SetText("0%", 0f);
        string imgName = string.Empty;

        Texture2D tex = null;
        if (txtName == null) // 默认的loading 界面
        {
            imgName = "LoadImg/" + LoadManager.GetCurrentLoadingImg() ;
            tex = TextureLoadManager.GetTexture(imgName, false);
            if (tex == null)
            {
                 // Used when the named image cannot be loaded.
                 tex = TextureLoadManager.GetTexture("LoadImg/Load_1", false);
            }
        }
        else // 武将外形loading界面
        {
            // When hero is null, the portrait falls back as needed and the name label keeps its
            // prefab text.
            var hero = LoadManager.GetCurrentLoadingHeroData();
            imgName = LoadManager.GetLoadingHeroOrFashionImg(hero);
            tex = TextureLoadManager.GetTexture(imgName, false);
            if (tex == null)
            {
                tex = TextureLoadManager.GetTexture("WikiImg/U_H_1_Wiki", false);
            }
            // 名字
            if (hero != null)
            {
                // Without a fashion the label reads Title·Name, so Title "A" and Name "B" give
                // "A·B"; with a fashion, only the fashion's name is shown.
                txtName.text = (hero.FashionData == null)
                    ? string.Format("{0}·{1}", hero.HeroData.Title, hero.HeroData.Name)
                    : hero.FashionData.Name;
            }
        }
        BGTexture.mainTexture = tex;
        TipsTxt.text = LoadManager.GetCurrentLoadingTip();
    }

    /// <summary>
    /// 设置进度
    /// </summary>
    /// <param name="progress">0~100</param>
    public void SetProgress(int progress)
    {
        // Same forward-only rule: a value no greater than the last one shown is ignored.
        if (progress <= currentProgress)
        {
            return ;
        }
        currentProgress = progress;
        LoadingProgress.SetText(string.Format("{0}%", progress), (float)progress / 100f);
    }

    public void PlayIn(bool loadAddition = true)
    {
        NGUITools.SetActive(gameObject, true);
        
        if (loadAddition)
        {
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
        StartCoroutine(yieldToOut());
    }

    IEnumerator yieldToOut()
    {
        yield return 0;
        LoadManager.DestroyLoading();
        // Voices are stopped only after LoadManager.DestroyLoading has returned.
        if (mobVoiceList != null)
        {
            for (int i = 0; i < mobVoiceList.Count; i++)
            {
                SoundManager.Instance.StopSoundByUnique(mobVoiceList.Get(i), true);
            }
        }
        
    }
}
