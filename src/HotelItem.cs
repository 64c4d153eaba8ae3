/*
 * Fills one available-quest card with its level, name and difficulty sprite. It shows one marker
 * per required hero by toggling the children of PeopleRoot, then lays them out again.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class HotelItem : MonoBehaviour
{
    public UISprite DifficultySprite;
    public UILabel LevelLabel;
    public UILabel NameLabel;
    public Transform PeopleRoot;
    public ItemIcon RewardIcon;

    [HideInInspector]
    public AdventureQuest Quest;

    public void SetData(AdventureQuest quest)
    {
        Quest = quest;
        LevelLabel.text = "Lv." + quest.Data.QuestLevel;
        NameLabel.text = quest.Data.Name;
        DifficultySprite.spriteName = HotelUIHelper.GetDifficultySpriteName(quest.Data.QuestDifficulty);
        var heroNum = quest.Data.CompleteRequirement.RequireHeroNumber;
        for (int i = 0, iMax = PeopleRoot.childCount; i < iMax; i++)
        {
            // Child i is active only when i is below the required hero count. With 4 children and
            // 2 required heroes, the first two show. A requirement above the child count shows all
            // of them.
            NGUITools.SetActive(PeopleRoot.GetChild(i).gameObject, i < heroNum);
        }
        UnityHelper.RepositionUITable(PeopleRoot.gameObject);
    }
}
