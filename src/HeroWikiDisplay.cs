/*
 * Shows a hero's wiki artwork on a texture and lets a share button share either the hero or one of
 * its fashions. ShowWiki and RenewData store the hero and fashion ids plus a mode in type, and
 * OnShareBtnClick reads them later, so a share reflects whichever of the two was called last. Each
 * texture lookup falls back to another path when the preferred image is not found.
 */
using UnityEngine;
using Destiny;
using Destiny.Game;
using Destiny.Framework;

public class HeroWikiDisplay : MonoBehaviour
{
    public UITexture WikiTexture;
    public GameObject shareBtn;
    void Start()
    {
        if (shareBtn != null)
        {
            UIEventListener.Get(shareBtn).onClick = OnShareBtnClick;
        }
    }
    /// <summary>
    /// 0 shares the hero (set by ShowWiki); 1 shares a fashion (set by RenewData with a non-zero
    /// fashion id).
    /// </summary>
    private int type = 0;
    private int heroId;
    private int fashionId;
    void OnShareBtnClick(GameObject go)
    {
        if (type == 0)
        {
            ShareManager.Instance.Share(ShareType.GainHero, heroId);
        }
        else if (type == 1)
        {
            ShareManager.Instance.Share(ShareType.Fashion, heroId, fashionId);
        }
    }

    public void ShowWiki(int heroID)
    {
        heroId = heroID;
        type = 0;
        if (!isActiveAndEnabled)
            NGUITools.SetActive(gameObject, true);

        HeroSource heroSource = SourceCache<HeroSource>.GetSource(heroID);
        // The ids and mode are already stored, so sharing still works even when the texture is
        // left unchanged here.
        if (heroSource == null) return;

        Texture2D newTexture = TextureLoadManager.GetTexture("WikiImg/" + heroSource.MobData.Icon + "_Wiki");
        // If the hero has no wiki image of its own, a fixed default image is used instead.
        if (newTexture == null)
            newTexture = TextureLoadManager.GetTexture("WikiImg/U_H_1_Wiki");

        WikiTexture.mainTexture = newTexture;
    }
    public void RenewData(int heroID,int fashionID)
    {
        heroId = heroID;
        fashionId = fashionID;
        type = 1;
        // A fashion id of 0 hands off to ShowWiki, which resets type to 0, so sharing then uses
        // the hero share.
        if (fashionID == 0)
        {
            ShowWiki(heroID);
            return;
        }

        HeroSource heroSource = SourceCache<HeroSource>.GetSource(heroID);
        if (heroSource == null) return;

        FashionSource fashionSource = SourceCache<FashionSource>.GetSource(fashionID);
        if (fashionSource == null) return;

        // Fashion image first, then the hero's own image; unlike ShowWiki, there is no fixed
        // default after these two.
        Texture2D newTexture = TextureLoadManager.GetTexture("WikiImg/Fashion/" + fashionSource.Img + "_Wiki");
        if (newTexture == null)
            newTexture = TextureLoadManager.GetTexture("WikiImg/" + heroSource.MobData.Icon + "_Wiki");
        WikiTexture.mainTexture = newTexture;
    }
}
