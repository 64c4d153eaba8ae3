/*
 * Fills a skill tooltip from an Ability_UI, a RoleAbility or a raw AbilitySource, then lays out
 * the labels and background. Awake must run first, because it finds the child labels, background
 * sprite and triangle by path. Each setter writes the name, description, level and extra text,
 * then calls Reposition. Reposition stacks the labels below the name and sizes the background to
 * fit.
 */
using System.Linq;
using UnityEngine;
using Destiny.Game;

public class HeroAbilityTip : MonoBehaviour
{
    private UILabel TipName;//技能名称
    private UILabel TipDescription;//技能描述
    private UILabel TipExtraDescription;//技能释放描述
    private UILabel TipLevel;//技能等级
    private GameObject Triangle;//三角形
    private UISprite BG;//背景

    void Awake()
    {
        // The child paths must match the prefab hierarchy. If a child is missing, Find returns
        // null and the GetComponent call then throws.
        TipName = transform.Find("TipName").GetComponent<UILabel>();
        TipDescription = transform.Find("TipDescription").GetComponent<UILabel>();
        TipExtraDescription = transform.Find("TipExtraDes").GetComponent<UILabel>();
        TipLevel = transform.Find("TipLevel").GetComponent<UILabel>();
        Triangle = transform.Find("BG/triangle").gameObject;
        BG = transform.Find("BG").GetComponent<UISprite>();
    }

    public void SetData(Destiny.Game.Ability_UI data)
    {
        Ability ability = data.Ability;
        RoleAbility roleAbility = data.RoleAbility;
        // The source is looked up by the RoleAbility's ID, so RoleAbility must be set even when an
        // Ability is present.
        AbilitySource source = Destiny.Framework.SourceCache<AbilitySource>.GetSource(roleAbility.AbilityID);
        TipName.text = source.Name;
        TipDescription.text = source.Description;
        // A non-null Ability means the skill is owned, so the level is shown and the description
        // is rendered for that level. Otherwise the level line is emptied and the extra line gets
        // release text built from the RoleAbility.
        if (ability != null)
        {
            TipLevel.text = string.Format("Lv.{0}", ability.Level);
            TipDescription.text = UIHelper.GetAbilityDescription(source.Description, ability.Level, false);

            TipExtraDescription.text = string.Empty + TranslationHelper.Translate("Msg_EWSH") + "20%";
        }
        else
        {
            string text = HeroUIHelper.GetAbilityReleaseText(roleAbility);
            TipLevel.text = string.Empty;
            TipExtraDescription.text = text;
        }
        Reposition();
    }

    public void SetData(RoleAbility data)
    {
        AbilitySource source = Destiny.Framework.SourceCache<AbilitySource>.GetSource(data.AbilityID);
        TipName.text = source.Name;
        // With no owned Ability, the description is rendered at level 1.
        TipDescription.text = UIHelper.GetAbilityDescription(source.Description, 1, false);
        string text = HeroUIHelper.GetAbilityReleaseText(data);
        TipLevel.text = string.Empty;
        TipExtraDescription.text = text;
        Reposition();
    }

    /// <summary>
    /// The source text is shown as it is, with no level formatting. Level and extra lines are
    /// cleared so Reposition gives them no height.
    /// </summary>
    public void SetAbilitySource(AbilitySource abilitySource)
    {
        TipName.text = abilitySource.Name;
        TipDescription.text = abilitySource.Description;
        TipLevel.text = string.Empty;
        TipExtraDescription.text = string.Empty;
        Reposition();
	}

    public void HideBG()
    {
        NGUITools.SetActive(BG.gameObject, false);
    }

    public void ShowBG()
    {
        NGUITools.SetActive(BG.gameObject, true);
    }

    /// <summary>
    /// Worked example: name at y=0 with height 20, description height 40, extra height 30. This
    /// gives Des_ypos=-31, Ex_ypos=-82, BG.height=max(82+30,20)+30=142 and triangle y=-153.
    /// </summary>
    private void Reposition()
    {
        float Name_ypos = TipName.transform.localPosition.y;
        int Name_height = TipName.GetComponent<UIWidget>().height;
        // An empty label counts as zero height, so it takes no vertical space.
        int Des_height = (TipDescription.text == string.Empty) ? 0 : TipDescription.GetComponent<UIWidget>().height;
        int Ex_height = (TipExtraDescription.text == string.Empty) ? 0 : TipExtraDescription.GetComponent<UIWidget>().height;
        float Name_xpos = TipName.transform.localPosition.x;

        // An empty description stays on the name's row. The 11-unit gap is added only below a
        // label that has text.
        float Des_ypos = (Des_height == 0) ? Name_ypos : Name_ypos - Name_height - 11;
        TipDescription.transform.localPosition = new Vector3(Name_xpos, Des_ypos, 0);
        float Ex_ypos = (Ex_height == 0) ? Des_ypos - Des_height : Des_ypos - Des_height - 11;
        TipExtraDescription.transform.localPosition = new Vector3(Name_xpos, Ex_ypos, 0);

        BG.height = (int)Mathf.Max(Name_ypos - Ex_ypos + Ex_height, Name_height) + 30;
        Vector3 tri;
        tri = Triangle.transform.localPosition;
        Triangle.transform.localPosition = new Vector3(tri.x, -BG.height - 11, 0);
    }
}
