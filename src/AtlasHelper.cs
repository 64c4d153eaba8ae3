/*
 * Extension methods that point a sprite at a named icon and swap in the atlas that holds it. Each
 * call reloads the sprite-to-atlas index and resolves the icon's atlas name, using a fixed
 * fallback name when the lookup returns empty. It loads that atlas from AssetBundleLoader under
 * the PartIcons/ prefix only if the sprite's current atlas has a different name, then sets the
 * sprite name. If the atlas lacks the icon, the same steps run again for the default icon. The two
 * methods differ only in their default icon and fallback atlas name.
 */
using UnityEngine;
using Destiny.Framework;

public static class AtlasHelper 
{
    public static void SetAbilityIcon(this UISprite sp, string icon, string defaultIcon = "skillNone") {
        AtlasAssetFileManager.LoadFile();
        if (string.IsNullOrEmpty(icon))
        {
            icon = defaultIcon;
        }
        string atlasName = AtlasAssetFileManager.GetAtlasBySprite(icon);
        if (atlasName == string.Empty)
        {
            atlasName = "AblityIcon";
        }
        // The load is skipped when the sprite already uses an atlas with this name, so repeated
        // calls for icons in the same atlas do not reload it.
        if (sp.atlas == null || sp.atlas.name != atlasName)
        {
            UIAtlas abilityAtlas = ((GameObject)AssetBundleLoader.getInstance().GetLoadGameObject("PartIcons/" + atlasName, typeof(GameObject))).GetComponent<UIAtlas>();
            sp.atlas = abilityAtlas;
        }
        // This checks the atlas the sprite now holds, which is the icon's resolved atlas after the
        // step above.
        bool haveSprite = sp.atlas.GetSprite(icon) != null;
        if (haveSprite)
        {
            sp.spriteName = icon;
        }
        else
        {
            // The default icon can live in a different atlas from the requested one, so its atlas
            // is resolved and swapped in separately.
            string _defaultAtlas = AtlasAssetFileManager.GetAtlasBySprite(defaultIcon);
            if (_defaultAtlas == string.Empty)
            {
                _defaultAtlas = "AblityIcon";
            }
            if (sp.atlas.name != _defaultAtlas)
            {
                UIAtlas abilityAtlas = ((GameObject)AssetBundleLoader.getInstance().GetLoadGameObject("PartIcons/" + _defaultAtlas, typeof(GameObject))).GetComponent<UIAtlas>();
                sp.atlas = abilityAtlas;
            }
            sp.spriteName = defaultIcon;
        }
    }

    public static void SetEnemyMobIcon(this UISprite sp, string icon, string defaultIcon = "toud")
    {
        AtlasAssetFileManager.LoadFile();
        if (string.IsNullOrEmpty(icon))
        {
            icon = defaultIcon;
        }
        string atlasName = AtlasAssetFileManager.GetAtlasBySprite(icon);
        if (atlasName == string.Empty)
        {
            atlasName = "MobIcon";
        }
        if (sp.atlas == null || sp.atlas.name != atlasName)
        {
            UIAtlas abilityAtlas = ((GameObject)AssetBundleLoader.getInstance().GetLoadGameObject("PartIcons/" + atlasName, typeof(GameObject))).GetComponent<UIAtlas>();
            sp.atlas = abilityAtlas;
        }
        bool haveSprite = sp.atlas.GetSprite(icon) != null;
        if (haveSprite)
        {
            sp.spriteName = icon;
        }
        else
        {
            string _defaultAtlas = AtlasAssetFileManager.GetAtlasBySprite(defaultIcon);
            if (_defaultAtlas == string.Empty)
            {
                _defaultAtlas = "MobIcon";
            }
            if (sp.atlas.name != _defaultAtlas)
            {
                UIAtlas abilityAtlas = ((GameObject)AssetBundleLoader.getInstance().GetLoadGameObject("PartIcons/" + _defaultAtlas, typeof(GameObject))).GetComponent<UIAtlas>();
                sp.atlas = abilityAtlas;
            }
            sp.spriteName = defaultIcon;
        }
    }
}
