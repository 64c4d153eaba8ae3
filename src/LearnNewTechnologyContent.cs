using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The pop-up of a technology learned: its name and level.
/// </summary>
public class LearnNewTechnologyContent : EffectAnimator
{
    public UILabel TxtName;
    public UILabel TxtLevel;

    public void RenewData(Technology tech)
    {
        TechnologySource source = SourceCache<TechnologySource>.GetSource(tech.TechnologyID);
        TxtName.text = source != null ? source.Name : string.Empty;
        TxtLevel.text = source != null ? source.Level.ToString() : string.Empty;
    }
}
