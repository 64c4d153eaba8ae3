/*
 * Shows a recipe's name, description, the heroes who favour it, and where it can be obtained.
 * RefreshDisplay activates the panel and lets ReShow fill the pooled list_item with one
 * WikiHeroFoodItem per hero id, using _getWikiHeroFoodItem to create missing items. It then builds
 * the source line from translated redirection types.
 */
using UnityEngine;
using Destiny;
using System;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;

//存档图鉴：资料
public class WikiFoodContent : MonoBehaviour
{
    public ItemIcon FoodItem;
    public UILabel NameLabel;
    public UILabel DescLabel;
    public UILabel FromLabel;
    public UIGrid HeroListParent;
    private List<WikiHeroFoodItem> list_item = new List<WikiHeroFoodItem>();
    void Start()
    {

    }

    public void RefreshDisplay(int recipeID)
    {
        NGUITools.SetActive(gameObject, true);

        RecipeSource food = SourceCache<RecipeSource>.GetSource(recipeID);
        NameLabel.text = food.Name;
        DescLabel.text = food.Description;

        List<int> list = food.FavourateHeroList;
        // The list_item pool persists between calls, so items from earlier recipes are reused
        // rather than recreated.
        UnityHelper.ReShow<WikiHeroFoodItem, int>(list_item, list, _getWikiHeroFoodItem);
        HeroListParent.Reposition();

        List<Redirection> redList = food.RedirectionList;
        // With two redirections the text is the translated prefix, a colon, then two translated
        // type names, each followed by a space.
        string strFrom = string.Empty + TranslationHelper.Translate("Msg_HDTJ") + "：";
        for (int i = 0; i < redList.Count; i++)
        {
            strFrom += TranslationHelper.Translate("RedirectionType_" + UnityHelper.EnumToString(redList[i].Type)) + " ";
        }

        FromLabel.text = strFrom;
    }

    private WikiHeroFoodItem _getWikiHeroFoodItem(int index)
    {
        WikiHeroFoodItem item = UnityHelper.GetOrCreateNewComponent<WikiHeroFoodItem>(list_item, index, () =>
        {
            GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Wiki/WikiHeroFoodItem");
            // New items are parented under the grid with unit scale and zero position, which
            // leaves their layout to the Reposition call.
            obj.transform.parent = HeroListParent.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            return obj.GetComponent<WikiHeroFoodItem>();
        });

        return item;
    }

}
