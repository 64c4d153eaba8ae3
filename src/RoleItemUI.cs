/*
 * Drives one NGUI slider bar above a unit: it sets the fill, layers its child sprites by a depth
 * taken from camera distance, shows a role-type icon for attacking units and passes statuses
 * flagged to show an icon to a buff item. Awake caches the slider and sprite on the same object,
 * so the other methods need Awake to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class RoleItemUI : MonoBehaviour {
    private UISprite bar;
    private UISlider slider;
    public UISprite bg;
    public UISprite fore;
    public UISprite shield;
    public UISprite power;
    public UISprite bossicon;
    public UILabel bossname;
    public BattleUIBuffItem BuffItem;
    public UISprite CaptainIcon;
	// Use this for initialization
	void Awake () {
        slider = this.GetComponent<UISlider>();
        bar = GetComponent<UISprite>();
	}

    public void ChangeValue(float hpPercent)
    {
        slider.value = hpPercent;
        
    }

    public void SetCaptainIcon(MobController mob)
    {
        if (CaptainIcon == null)
        {
            return;
        }
        if (mob == null)
        {
            UIHelper.SetIcon(CaptainIcon, string.Empty, string.Empty);
            return;
        }
        if (mob.HeroRole == BattleHeroRole.Attack && !SystemLockHelper.IsSystemLock(SystemType.BattleCaptainAbility, false))
        {
            BasicRoleSource roleSource = SourceCache<BasicRoleSource>.GetSource(mob.MobModel.BasicRoleID);
            // The icon name is RoleType plus one, e.g. RoleType 0 gives formationHeroType_1, which
            // is also passed as the third argument.
            UIHelper.SetIcon(CaptainIcon, "formationHeroType_" + (int)(roleSource.RoleType + 1), "formationHeroType_1");
        }
        else
        {
            UIHelper.SetIcon(CaptainIcon, string.Empty, string.Empty);
        }
    }

    void OnEnable()
    {
        StartCoroutine(ForceUpdateNextFrame());
    }

    /// <summary>
    /// Refreshes the slider now and once more a frame after enabling.
    /// </summary>
    IEnumerator ForceUpdateNextFrame()
    {
        slider.ForceUpdate();
        yield return null;//wait next frame
        slider.ForceUpdate();
    }

    public void ChangeDepth(float depth) {
        // The fractional depth is scaled by 1000 and truncated, e.g. -5.5 gives -5500 for the bar;
        // children sit above it at +2, +4, +6 and +8.
        depth = depth * 1000;
        bar.depth = (int)depth;
        if (bg != null && bg.depth != (int)(depth + 2f))
        {
            bg.depth = (int)(depth + 2f);
        }
        if (fore != null && fore.depth != (int)(depth + 6f))
        {
            fore.depth = (int)(depth + 6f);
        }
        if (shield != null && shield.depth != (int)(depth + 4f))
        {
            shield.depth = (int)(depth + 4f);
        }
        if (power != null && power.depth != (int)(depth + 6f))
        {
            power.depth = (int)(depth + 6f);
        }
        if (bossicon != null && bossicon.depth != (int)(depth + 8f))
        {
            bossicon.depth = (int)(depth + 8f);
        }
        if (bossname != null && bossname.depth != (int)(depth + 8f))
        {
            bossname.depth = (int)(depth + 8f);
        }
    }

    public void ShowBuff(MobController mob) {
        // Each flagged status is passed in turn to the single BuffItem, highest index first.
        for (int i = mob.StatusList.Count - 1; i >= 0; i--)
        {
            if (mob.StatusList[i].Data.IsShowIcon == true) {
                BuffItem.SetData(mob.StatusList[i]);
            }
        }
    }
}
