/*
 * Shows one defending hero's name, level and star count, and makes the whole sprite fully
 * transparent when the slot is empty.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class ArenaDefenseHeroInfo : MonoBehaviour //竞技场防守角色信息
{
    public UILabel HeroNameLabel;       //角色名
    public UILabel LevelLabel;          //角色等级
    public Transform StarListRoot;      //星级显示跟节点
    public UISprite BasicRoleSprite;    //基础色块(用于加载失败时的显示)

    UISprite This;

    void Awake()
    {
        // Cached once so SetData can change its alpha; the object must carry a UISprite.
        This = GetComponent<UISprite>();
    }

    //设置角色数据
    public void SetData(BattleHeroInfo hero)
    {
        if (hero == null)
        {
            This.color = new Color(1, 1, 1, 0f);
            return;
        }

        var data = SourceCache<HeroSource>.GetSource(hero.HeroID);
        HeroNameLabel.text = data.Name; //角色名
        LevelLabel.text = "" + TranslationHelper.Translate("Msg_DJ") + " " + hero.Level + ""; //角色等级
        //设置星级
        for (int i = 0, count = StarListRoot.childCount; i < count; i++)
        {
            // Children past the hero's Star count are hidden; for example, Star 3 with five
            // children shows the first three, and the table is then repositioned.
            var trans = StarListRoot.GetChild(i);
            NGUITools.SetActive(trans.gameObject, i < hero.Star);
        }
        UnityHelper.RepositionUITable(StarListRoot.gameObject);

        This.color = new Color(1, 1, 1, 0.999f); //Alpha=0.999
    }
}
