using Destiny.Game;
using UnityEngine;

/// <summary>
/// Shows a hero the gamer does not own yet: its name and the fragments held against those needed.
/// </summary>
public class HeroLockedInfo : MonoBehaviour
{
    public UILabel TxtName;
    public UILabel TxtFragment;

    public void RenewHeroInfo(Hero_UI hero)
    {
        if (hero == null || hero.Data == null) return;
        TxtName.text = hero.Data.Name;
        TxtFragment.text = hero.HasFragmentNumber + "/" + hero.Data.FragmentItemNumber;
    }
}
