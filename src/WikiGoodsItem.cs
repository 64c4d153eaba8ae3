/*
 * Shows a recipe icon in the wiki, dimmed by an overlay when the player lacks the recipe, and
 * reports clicks with the recipe ID.
 */
using Destiny;
using Destiny.Game;
using UnityEngine;
using System;

public class WikiGoodsItem : MonoBehaviour
{
    public UISprite ItemIcon;
    public UISprite CommonSprite;
    public UISprite FrameSprite;
    public UILabel NumLabel;
    public GameObject GoldObj;
    public GameObject UnActiveObj;

    public Action<int> ItemClickEvent;
    private RecipeSource RecipeData;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    public void SetData(RecipeSource data)
    {
        RecipeData = data;
        ItemUIHelper.SetItemIcon(ItemIcon, data.Icon);
        var active = WikiUIHelper.HasRecipeWiki(data.RecipeID);
        NGUITools.SetActive(UnActiveObj, !active);
    }

    /// <summary>
    /// SetData must run before any click, because the handler reads the recipe ID from RecipeData.
    /// </summary>
    private void OnItemClick(GameObject go)
    {
        if (ItemClickEvent != null)
        {
            ItemClickEvent(RecipeData.RecipeID);
        }
    }
}
