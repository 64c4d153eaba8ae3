using Destiny.Game;
using UnityEngine;

/// <summary>
/// Shows a hero's title and story.
/// </summary>
public class HeroStoryBoard : MonoBehaviour
{
    public UILabel TxtTitle;
    public UILabel TxtStory;

    public void RenewHeroStory(Hero hero)
    {
        if (hero == null || hero.Data == null) return;
        TxtTitle.text = hero.Data.Title;
        TxtStory.text = hero.Data.Description;
    }
}
